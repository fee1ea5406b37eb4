using UnityEngine;

public partial class LevelManager
{
    // Called again every frame by TryAgainCounter until the time-up window closes, so only the first call ends the game.
    public void GameFinished()
    {
        if (levelState == LevelState.GameOver)
            return;

        playerInfo.GameOver();
        CalculateGameResults();
        ChangeLevelState(LevelState.GameOver);
    }

    private void OnGamePaused(bool paused)
    {
        Time.timeScale = paused ? 0f : 1f;
    }
}
