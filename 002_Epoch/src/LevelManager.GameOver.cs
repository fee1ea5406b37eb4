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
        // The race is kept as the replay at once, however soon the scene is left; again when the player's recorder stops 5 s later.
        KeepReplay();
        Invoke("KeepReplay", 5f);
    }

    void KeepReplay()
    {
        ReplayObject player = CachedComponents.Instance.playerRecorder.GetReplayData();
        if (player != null)
            GameManager.Instance.SaveReplay(new ReplayData { player = player });
    }

    private void OnGamePaused(bool paused)
    {
        Time.timeScale = paused ? 0f : 1f;
    }
}
