/*
 * Declares the delegate signatures the game uses for notifications, plus a static field of each
 * kind that acts as a global event hub: one part of the code adds a handler to a field, and
 * another invokes it when the state changes. The fields are plain static delegates rather than
 * events, so any code can invoke them or overwrite them with =, which drops every handler added
 * before. Nothing here invokes them; an invoker must check for null first, since calling a field
 * that has no handlers throws NullReferenceException.
 */
using UnityEngine;

public class Delegates : MonoBehaviour {

	public delegate void BoolDelegate(bool val);
	public delegate void FloatDelegate(float val);
	public delegate void StringDelegate(string val);
	public delegate void WithoutParameterDelegate();
	public delegate void CollisionDelegate(Collision collision);
	public delegate void LimitChangeDelegate(float oldValue, float newValue);
	public delegate void LevelStateDelegate( LevelState state);
	public delegate void LapTriggerDelegate(int playerLaps, int levelLaps);
	/// <summary>
	/// The optional parameters let an invoker pass only isLoading, and the rest take these
	/// defaults, so OnSomethingLoading(true) reaches handlers as (true, "", "", 1f, true, 5f).
	/// </summary>
	public delegate void LoadingDelegate(bool isLoading, string localizeKey = "", string replacement = "", float panelAlpha = 1f, bool autoHide = true, float hideTime = 5f);
	public delegate void RecordingStateDelegate(RecordingState state);
	public delegate void ReplayDelegate(ReplayState state);
	public delegate void ReplayTimelineValueChanged(ReplayState state,int recordingIndex);
	public delegate void FinanceDelegate(PriceType financeType);
	public delegate void AchievementCompleteDelegate(Achievement achievement);
	public delegate void PurchaseDelegate(PurchaseState state);
	public delegate void ServiceLoginDelegate(SocialMediaName media, bool success);
	public delegate void GSDelegate(bool success);
	public delegate void OyunlarimizDelegate(VOOyun oyun);


	/// <summary>
	/// Being static, these fields and their handlers live as long as the program and are shared
	/// across scenes; a destroyed subscriber that does not remove its handler stays reachable and
	/// keeps being called.
	/// </summary>
	public static LevelStateDelegate OnLevelStateChanged;
	public static LapTriggerDelegate OnLapTriggered;
	public static BoolDelegate GarageStatusChangedEvent;
	public static BoolDelegate OnGamePaused;
	public static BoolDelegate OnSoundtrackStateChanged;
	public static BoolDelegate OnSoundFxStateChanged;
	public static BoolDelegate OnUISoundStateChanged;
	public static BoolDelegate OnCameraColorChanged;
	public static BoolDelegate OnCameraDOFChanged;
	public static BoolDelegate OnCameraBloomChanged;
	public static BoolDelegate OnCameraChanged;
	public static LoadingDelegate OnSomethingLoading;
	public static RecordingStateDelegate OnRecordingStateChanged;
	public static WithoutParameterDelegate OnCarRefresh;
	public static WithoutParameterDelegate OnLevelSetted;
	public static WithoutParameterDelegate OnUIChildRecenter;
	public static WithoutParameterDelegate OnSyncCompleted;
	public static WithoutParameterDelegate OnChallengeStarted;
	public static WithoutParameterDelegate OnServerSyncCompleted;
	public static WithoutParameterDelegate OnResolutionChanged;
	public static FloatDelegate OnVolumeChanged;
	public static StringDelegate OnMenuTitleChanged;
	public static ReplayDelegate OnReplayStateChanged;
	public static ReplayTimelineValueChanged OnReplayTimelineValueChanged;
	public static FinanceDelegate OnFinanceChanged;
	public static BoolDelegate OnMenuButtonClicked;
	public static BoolDelegate OnLeaderboardLoaded;
	public static BoolDelegate OnPlayerScoreLoaded;
	public static BoolDelegate OnGameServicesReady;
	public static AchievementCompleteDelegate OnAchievementCompleted;
	public static PurchaseDelegate OnPurchaseFinished;
	public static BoolDelegate OnLoggedIn;
	public static ServiceLoginDelegate OnServiceLoggedIn;
	public static WithoutParameterDelegate PlayerWillFinishLevel;
	public static WithoutParameterDelegate OnAdWillDisplay;
	public static WithoutParameterDelegate OnFreeProductsRefreshed;
	public static OyunlarimizDelegate OyunlarimizButonGoster;
	public static OyunlarimizDelegate OyunlarimizBannerGoster;
}
