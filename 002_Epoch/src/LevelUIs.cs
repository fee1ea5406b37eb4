/*
 * Shows and hides the race scene's windows as LevelManager and the buttons call it. While enabled
 * it listens to OnLevelStateChanged, so a new round or the game over clears what the last round
 * left open. A round goes from the start messages to the counter, then to the in-game HUD, with
 * the bonus HUD only in a bonus stage, and ends in the time-up window or the results.
 */
using UnityEngine;

public class LevelUIs : MonoBehaviour
{
	public static LevelUIs Instance;

	public BonusScoreTextUI dubaTextUI;

	[SerializeField] private Intro intro;
	[SerializeField] private GameObject ingameUI;
	[SerializeField] private BonusHUD bonusHUD;
	[SerializeField] private GameObject wrongWay;
	[SerializeField] private StartMessagesUI startMessages;
	[SerializeField] private NewRoundContainter newRound;
	[SerializeField] private OvertakedWindow overtakedWindow;
	[SerializeField] private ExtendedTimeWindow extendedTimeWindow;
	[SerializeField] private TimeUpWindowUI timeUpWindow;
	[SerializeField] private GameObject resultsWindow;
	[SerializeField] private GameObject gameOverWindow;
	[SerializeField] private OnPauseUI pauseWindow;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Subscribed only while enabled and removed in OnDisable, so a disabled UI gets no state
	/// changes.
	/// </summary>
	void OnEnable()
	{
		Delegates.OnLevelStateChanged += OnLevelStateChanged;
	}

	void OnDisable()
	{
		Delegates.OnLevelStateChanged -= OnLevelStateChanged;
	}

	// A new round and the game over close every window of the round before.
	void OnLevelStateChanged(LevelState state)
	{
		if (state == LevelState.Initialize || state == LevelState.GameOver)
		{
			HideIngameUI();
			newRound.gameObject.SetActive(false);
			timeUpWindow.gameObject.SetActive(false);
			resultsWindow.SetActive(false);
			// Shown on GameOver and hidden on Initialize.
			gameOverWindow.SetActive(state == LevelState.GameOver);
		}
	}

	public void LevelSetted()
	{
		intro.OnLevelSetted();
	}

	public void OnRoundWillStart()
	{
		startMessages.Show();
	}

	public void OnGetReady()
	{
		ShowCounter();
	}

	// NewRoundContainter shows the start lights (CounterUI) a second after it is enabled.
	public void ShowCounter()
	{
		timeUpWindow.gameObject.SetActive(false);
		newRound.gameObject.SetActive(true);
	}

	public void GameStarted()
	{
		startMessages.Hide();
		newRound.gameObject.SetActive(false);
		ingameUI.SetActive(true);
		// The bonus HUD follows LevelManager.isBonusStage each time a round starts.
		bonusHUD.gameObject.SetActive(LevelManager.Instance.isBonusStage);
	}

	public void HideIngameUI()
	{
		ingameUI.SetActive(false);
		bonusHUD.gameObject.SetActive(false);
		wrongWay.SetActive(false);
	}

	public void WrongWay(bool show)
	{
		wrongWay.SetActive(show);
	}

	public void PassCheckpoint(float extraTime)
	{
		// Each of these windows is activated before its FadeIn is called.
		extendedTimeWindow.gameObject.SetActive(true);
		extendedTimeWindow.FadeIn(extraTime);
	}

	public void Overtaked(int overtakeCombos, int score)
	{
		overtakedWindow.gameObject.SetActive(true);
		overtakedWindow.FadeIn(overtakeCombos, score);
	}

	public void OvertakeWillFinished()
	{
		overtakedWindow.WillFinished();
	}

	public void OvertakeFinished()
	{
		overtakedWindow.FadeOut();
	}

	public void TimeUp()
	{
		// The HUD goes away before the time-up window opens.
		HideIngameUI();
		timeUpWindow.gameObject.SetActive(true);
	}

	// The time-up window's other offer: continue for money instead of a video.
	public void SwitchToPayment()
	{
		LevelManager.Instance.SwitchContinueToPayable();
	}

	public void ChangeTryAgainPurchaseMode()
	{
		timeUpWindow.ChangeToPurchaseMode();
	}

	public void RoundFinished()
	{
		resultsWindow.SetActive(true);
	}

	public void BonusStageFinished()
	{
		// Unlike RoundFinished, a bonus stage also hides the HUD here.
		HideIngameUI();
		resultsWindow.SetActive(true);
	}

	// The pause button stops the race (LevelManager, audio) and opens the pause window; its resume button (after OnPauseUI.TapToPlayClicked) goes on.
	public void Pause()
	{
		Delegates.OnGamePaused(true);
		pauseWindow.gameObject.SetActive(true);
	}

	public void Resume()
	{
		// Only raises the event; the pause window is not closed here.
		Delegates.OnGamePaused(false);
	}
}
