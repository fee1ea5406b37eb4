// The game's own enums, shared by both parts. Values saved or cast as numbers keep their order:
// PriceType 0 is the money row, CamMode is cycled with ++, RacerType and VehiclePaintStyle are saved as ints.

public enum ReplayState { Initialize, Ready, Playback, Pause, FastForward, Rewind, Stop, PlaybackFinished, Aborted }

/// <summary>
/// GameFinished treats GameOver as already ended, AdManager readies an interstitial only after
/// RoundFinished or BonusRoundFinished, and LevelUIs clears the round's windows on Initialize and
/// GameOver.
/// </summary>
public enum LevelState { None, Initializing, Initialize, Initialized, Ready, Started, Timeout, RoundFinished, BonusRoundFinished, GameOver }

public enum MissionType { Default, Classic, Distance, Drift, Overtake, Position, Survival, TimeTrial }

public enum ScoreType { Distance, Drift, Overtake, TimeTrial }

public enum VehiclePaintStyle { Color, Sticker }

/// <summary>
/// UpdateMoney changes gold only for Gold; every other value goes to money.
/// </summary>
public enum PriceType { Money, Gold }

public enum CupType { Gold, Silver, Bronz }

public enum RecordingState { Stopped, WillStartRecording, Started, WillPauseRecording, Paused, WillStopRecording, WillShareRecording }

public enum AchievementCheckTime { Runtime, RoundFinish, GameOver }

public enum CamMode { SmoothFollow, FrontView, AutoReplayView }

public enum Parameter { Cups, GoldCup, SilverCup, BronzeCup, TotalDrift, FinishedRounds, Revive, CurrentRound, ExtendedTime, Distance, RuntimeDistance, RuntimeDrift, Overtake, Speed, Crash }

public enum TopMsgType { Normal, Info, Error }

/// <summary>
/// ChangeControlType maps ControlType.Tilt to TiltAuto and Easy to SemiAuto.
/// </summary>
public enum Control { SemiAuto, TiltAuto }

public enum ControlType { Easy, Tilt }

public enum RacerType { Player, AI }

public enum SocialMediaName { GameServices }

public enum SocialPlatform { Both }

public enum Resolutions { R4_3, R3_2, R16_10, R5_3, R16_9 }

/// <summary>
/// OptionsController scales the saved screen size by (index + 1) / count, so HIGH is the full size.
/// </summary>
public enum ScreenResolution { LOW, MEDIUM, HIGH }

/// <summary>
/// Sub makes UpdateMoney negate the amount before adding it.
/// </summary>
public enum Operation { Add, Sub }

/// <summary>
/// The index is passed to QualitySettings.SetQualityLevel.
/// </summary>
public enum GraphicQuality { LOW, NORMAL }

public enum PurchaseState { Succeeded, Failed, Cancelled, Queued }

public enum CustomOperator { Esit, Buyuk, BuyukEsit, Kucuk, KucukEsit }

public enum FreeOperation { Video, Rate, Invite }

public enum UrunTipi { }

public enum TrackWeather { }

public enum AchievementScoreType { }

public enum BodyPart { }
