/*
 * Defines the serializable settings tree and the MonoBehaviour base class that exposes it through
 * shortcut properties. AllSettings groups the GameSetter tuning values, the default UserOptions
 * and an AssetsDB of track, vehicle, mode, achievement and leaderboard databases plus UI atlases.
 * GameSettings wraps many of these values in read-only properties, so a subclass such as GameBase
 * reads allSettings.gameSettings.X simply as X. OnGameSettingsAwake must run before the databases
 * and the moneyPerMission lookup are used. It initialises each database that is assigned, records
 * the app bundle identifier and rebuilds moneyPerMission from the serialized missionMoney array.
 */
using Prime31;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

/// <summary>
/// Root of the serialized settings. Its three parts are reached through the GameSettings shortcuts
/// rather than directly.
/// </summary>
[System.Serializable]
public class AllSettings
{
    public GameSetter gameSettings;
    public UserOptions options;
    /// <summary>
    /// The initializer keeps assets non-null, but the database references inside it may still be
    /// unassigned, which is why OnGameSettingsAwake checks each one.
    /// </summary>
    public AssetsDB assets = new AssetsDB();
}

[System.Serializable]
public class AssetsDB
{
    public VehicleDB vehicleDB;
    public LeaderboardsDB leaderboardsDB;
    public TrackDB trackDB;
    public ModeDB modeDB;
    public AchievementsDB achievementsDB;
    /// <summary>
    /// Starts as three empty slots until the atlases are assigned.
    /// </summary>
    public UIAtlas[] atlases = new UIAtlas[3];
}

/// <summary>
/// Serializable type-to-amount pair. Unity does not serialize Dictionary, so OnGameSettingsAwake
/// copies these pairs into moneyPerMission at startup.
/// </summary>
[System.Serializable]
public class MissionMoney
{
    public MissionType type;
    public int money;
}

[System.Serializable]
public class GameSetter
{
    public bool _debug;
    public string appVersion;
    /// <summary>
    /// Readonly fields are not serialized by Unity, so these values and the timing values below are
    /// fixed in code and cannot be changed from the inspector.
    /// </summary>
    public readonly string serverSignature = "YOUR_SERVER_SIGNATURE";
    public readonly string purchaseVerifyServerSignature = "YOUR_PURCHASE_VERIFY_SIGNATURE";

    [Tooltip("Skorların senkronizasyon aralığı (sn)")]
    public readonly int servicesSyncTime = 2592000;//sn -> 30 gun
    /// <summary>
    /// Given in seconds, like the other readonly intervals here. Here that is one minute.
    /// </summary>
    public readonly int checkChallengeServerTime = 60;
    public readonly int friendSyncTime = 1296000;//sn -> 15 gun
    public readonly int houseAdCheckTime = 3600;//sn -> 1 saat
    public readonly int inviteFriendTime = 2592000;//sn -> 30 gun
    /// <summary>
    /// One minute, in seconds.
    /// </summary>
    public readonly int serverSyncTime = 60;
    public int challengerGamesLimit = 10;

    [Tooltip("Sunucudaki veritabanı id.")]
    public int serverId = 7;

    /// <summary>
    /// Has no initializer, so it is 0 unless serialized data sets it.
    /// </summary>
    public int defaultGold;
    public string analyticsProfileId = "YOUR_ANALYTICS_PROFILE_ID";
    public string analyticsAppName = "Rally Racer Unlocked";

    public int ptsForFirstPosition;
    public MissionMoney[] missionMoney;

    public int defaultMoney = 36000;
    public string defaultVehicle = "SubaruXV";
    /// <summary>
    /// Fixed lower and upper bounds for tilt and steering sensitivity. The default values
    /// themselves come from UserOptions, not from here.
    /// </summary>
    public readonly float minTiltSens = 3, maxTiltSens = 8;
    public readonly float minSteeringSens = 0.4f, maxSteeringSens = 3f;

    public int inviteFriendCount = 5;
    public int inviteFriendMoney = 1000;

    public float overtakeMinPts = 100;
    public float overtakeIncPts = 50;

    public float ptsPerDrift = 1;
    public float ptsPerExtendedTime = 5f;
    public float ptsPerRoundFinished = 1000;
    public float ptsPerBonusObj = 10;
    public float ptsPerMissedBonus = -0.2f;

    public float moneyPerPts = 0.5f;

    [Tooltip("Her bir perfect'ten kazanacağı para")]
    public int moneyPerPerfect = 100;
    public int moneyPerExcellent = 250;
    public int moneyPerOutstanding = 400;
    public int mainMissionBonusMoney = 100;

    [Tooltip("Hit başına kazanılan para (kazanç = toplam hit * moneyPerHit)")]
    public float moneyPerDrift = 0.1f;
    public float moneyPerTime = 10f;
    public float moneyPerMeter = 0.4f;
    /// <summary>
    /// Filled only by OnGameSettingsAwake from missionMoney. The initializer just keeps it non-null
    /// before that runs.
    /// </summary>
    public Dictionary<MissionType, int> moneyPerMission = new Dictionary<MissionType, int>();

    [Tooltip("Geçtiği araba başına kazanacağı para (kazanç = toplam geçilen araba * moneyPerOvertake")]
    public int moneyPerOvertake = 250;

    [Header("_Time Trial Modu_")]
    [Tooltip("Tur başına kazanacağı para")]
    public int trialMoneyPerLap = 1000;
    [Tooltip("Time trial'da yaptığı yüksek skor için kazanacağı para")]
    public int trialHiScoreMoney = 1500;

    [Tooltip("Revive fiyatı.")]
    public int revivePrice = 6000;
    [Tooltip("Survival'da Revive olduktan sonra verilecek ek süre.")]
    public float survivalReviveTime = 40;

    [Tooltip("Arena'da Revive olduktan sonra verilecek ek süre.")]
    public float arenaReviveTime = 15;

    /// <summary>
    /// Three rising thresholds: 100, 200, 300. Each pairs with moneyPerPerfect, moneyPerExcellent
    /// and moneyPerOutstanding above.
    /// </summary>
    public int perfectLimit = 100;
    public int excellentLimit = 200;
    public int outstandingLimit = 300;

    /// <summary>
    /// The three slots hold the enum's zero value until they are set.
    /// </summary>
    public MissionType[] challengeModes = new MissionType[3];
    /// <summary>
    /// Paired with tryAgainPrice below: 5 units of the Gold price type by default.
    /// </summary>
    public PriceType tryAgainPriceType = PriceType.Gold;
    public int tryAgainPrice = 5;
    public int waypointTimePrice = 100;

    public int coinsPerInvite = 5000;
    public int rateMoney = 5000;
}

/// <summary>
/// Base component holding the serialized AllSettings. GameBase derives from it, so every shortcut
/// here is also reachable on the game object.
/// </summary>
public class GameSettings : MonoBehaviour
{
    [HideInInspector]
    public string bundle;

    [HideInInspector]
    public Resolutions resolution;

    [SerializeField]
    public AllSettings allSettings;

    /// <summary>
    /// Used only by ConnectToGoogle as a reachability probe.
    /// </summary>
    const string googleLink = "https://google.com";

    /// <summary>
    /// Readonly stops the field from being reassigned, but the list contents can still be changed.
    /// </summary>
    public readonly List<string> loginScenes = new List<string>() { "Intro", "Menu" };

    #region Databases (Ve kısayol properties)
    public TrackDB trackDB { get { return allSettings.assets.trackDB; } }
    public VehicleDB vehicleDB { get { return allSettings.assets.vehicleDB; } }
    public LeaderboardsDB leaderboardsDB { get { return allSettings.assets.leaderboardsDB; } }
    public ModeDB modeDB { get { return allSettings.assets.modeDB; } }
    public AchievementsDB achievementsDB { get { return allSettings.assets.achievementsDB; } }
    public UIAtlas[] atlases
    {
        get
        {
            return allSettings.assets.atlases;
        }
    }
    /// <summary>
    /// The dictionary GameBase.currentTrack uses to turn a level's track name into a Track.
    /// </summary>
    public Dictionary<string, Track> tracksByName { get { return trackDB.tracksByName; } }
    public Track[] tracks { get { return trackDB.tracks; } }
    /// <summary>
    /// ToArray copies the list, so each read allocates a new array and changes to it do not reach
    /// modeDB.
    /// </summary>
    public ModeCore[] modes { get { return modeDB.modes.ToArray(); } }
    public VehicleAIObj[] aiVehicles { get { return vehicleDB.aiVehicles; } }
    public VehicleAIObj[] overtakeAiVehicles { get { return vehicleDB.overtakeAiVehicles; } }
    public List<Leaderboard> leaderboards { get { return leaderboardsDB.leaderboards; } }

    #endregion

    /// <summary>
    /// The serialized default UserOptions. The defaultTiltSens, language, steering, volume, control
    /// and camera properties read from here rather than from GameSetter.
    /// </summary>
    public UserOptions defaultOptions { get { return allSettings.options; } }

    public bool _debug { get { return allSettings.gameSettings._debug; } }
    public int servicesSyncTime { get { return allSettings.gameSettings.servicesSyncTime; } }
    public int friendSyncTime { get { return allSettings.gameSettings.friendSyncTime; } }
    public int inviteFriendTime { get { return allSettings.gameSettings.inviteFriendTime; } }
    public int serverSyncTime { get { return allSettings.gameSettings.serverSyncTime; } }
    public int checkChallengeServerTime { get { return allSettings.gameSettings.checkChallengeServerTime; } }
    public int houseAdCheckTime { get { return allSettings.gameSettings.houseAdCheckTime; } }
    public string serverSignature { get { return allSettings.gameSettings.serverSignature; } }
    public string purchaseVerifyServerSignature { get { return allSettings.gameSettings.purchaseVerifyServerSignature; } }
    public string appVersion { get { return allSettings.gameSettings.appVersion; } }
    public int serverId { get { return allSettings.gameSettings.serverId; } }
    public string analyticsProfileId { get { return allSettings.gameSettings.analyticsProfileId; } }
    public string analyticsAppName { get { return allSettings.gameSettings.analyticsAppName; } }
    public int defaultMoney { get { return allSettings.gameSettings.defaultMoney; } }
    public int defaultGold { get { return allSettings.gameSettings.defaultGold; } }
    public string defaultVehicle { get { return allSettings.gameSettings.defaultVehicle; } }

    public float defaultTiltSens { get { return defaultOptions.tiltSens; } }
    public string defaultLanguage { get { return defaultOptions.language; } }//language
    public float minTiltSens { get { return allSettings.gameSettings.minTiltSens; } }
    public float maxTiltSens { get { return allSettings.gameSettings.maxTiltSens; } }

    public float defaultSteeringSens { get { return defaultOptions.steeringSens; } }
    public float minSteeringSens { get { return allSettings.gameSettings.minSteeringSens; } }
    public float maxSteeringSens { get { return allSettings.gameSettings.maxSteeringSens; } }

    public float defaultVolume { get { return defaultOptions.volume; } }
    public Control defaultControl { get { return defaultOptions.ctrl; } }
    public int defaultCamera { get { return defaultOptions.currentCamInd; } }

    public int moneyPerPerfect { get { return allSettings.gameSettings.moneyPerPerfect; } }
    public int moneyPerExcellent { get { return allSettings.gameSettings.moneyPerExcellent; } }
    public int moneyPerOutstanding { get { return allSettings.gameSettings.moneyPerOutstanding; } }
    public int trialMoneyPerLap { get { return allSettings.gameSettings.trialMoneyPerLap; } }
    public int moneyPerOvertake { get { return allSettings.gameSettings.moneyPerOvertake; } }
    public Dictionary<MissionType, int> moneyPerMission { get { return allSettings.gameSettings.moneyPerMission; } }
    public int ptsForFirstPosition { get { return allSettings.gameSettings.ptsForFirstPosition; } }
    /// <summary>
    /// Private, and read only when OnGameSettingsAwake builds moneyPerMission.
    /// </summary>
    MissionMoney[] missionMoney { get { return allSettings.gameSettings.missionMoney; } }

    public int mainMissionBonusMoney { get { return allSettings.gameSettings.mainMissionBonusMoney; } }

    public float moneyPerDrift { get { return allSettings.gameSettings.moneyPerDrift; } }
    public float moneyPerTime { get { return allSettings.gameSettings.moneyPerTime; } }
    public float moneyPerMeter { get { return allSettings.gameSettings.moneyPerMeter; } }

    public int perfectLimit { get { return allSettings.gameSettings.perfectLimit; } }
    /// <summary>
    /// Exposed as excelentLimit while the backing field is excellentLimit, so callers must use this
    /// spelling.
    /// </summary>
    public int excelentLimit { get { return allSettings.gameSettings.excellentLimit; } }
    public int outstandingLimit { get { return allSettings.gameSettings.outstandingLimit; } }

    public int inviteFriendCount { get { return allSettings.gameSettings.inviteFriendCount; } }
    public int inviteFriendMoney { get { return allSettings.gameSettings.inviteFriendMoney; } }

    public MissionType[] challengeModes { get { return allSettings.gameSettings.challengeModes; } }
    public PriceType tryAgainPriceType { get { return allSettings.gameSettings.tryAgainPriceType; } }
    public int tryAgainPrice { get { return allSettings.gameSettings.tryAgainPrice; } }
    public int waypointTimePrice { get { return allSettings.gameSettings.waypointTimePrice; } }

    public float overtakeMinPts { get { return allSettings.gameSettings.overtakeMinPts; } }
    public float overtakeIncPts { get { return allSettings.gameSettings.overtakeIncPts; } }

    public float ptsPerExtendedTime { get { return allSettings.gameSettings.ptsPerExtendedTime; } }
    public float ptsPerDrift { get { return allSettings.gameSettings.ptsPerDrift; } }
    public float moneyPerPts { get { return allSettings.gameSettings.moneyPerPts; } }
    public float ptsPerRoundFinished { get { return allSettings.gameSettings.ptsPerRoundFinished; } }
    public float ptsPerBonusObj { get { return allSettings.gameSettings.ptsPerBonusObj; } }
    public float ptsPerMissedBonus { get { return allSettings.gameSettings.ptsPerMissedBonus; } }

    public int coinsPerInvite { get { return allSettings.gameSettings.coinsPerInvite; } }
    public int rateMoney { get { return allSettings.gameSettings.rateMoney; } }

    /// <summary>
    /// Each database is initialised only if assigned. A missing one is logged and skipped, so the
    /// rest still initialise.
    /// </summary>
    public void OnGameSettingsAwake()
    {

        if (trackDB != null)
            trackDB.Init();
        else
            Debug.LogError("trackDB BULUNAMADI");
        if (vehicleDB != null)
            vehicleDB.Init();
        else
            Debug.LogError("vehicleDB BULUNAMADI");
        if (modeDB != null)
            modeDB.Init();
        else
            Debug.LogError("modeDB BULUNAMADI");
        if (achievementsDB != null)
            achievementsDB.Init();
        else
            Debug.LogError("achievementsDB BULUNAMADI");
        if (leaderboardsDB != null)
            leaderboardsDB.Init();
        else
            Debug.LogError("leaderboardsDB BULUNAMADI");

        // Stored here for CheckServerHandshake to compare with the server's reply.
        bundle = Application.identifier;
        // Builds a new dictionary on each call, so a second call does not collide with earlier
        // keys. A type listed twice in missionMoney still makes Add throw.
        allSettings.gameSettings.moneyPerMission = new Dictionary<MissionType, int>();
        for (int i = 0; i < missionMoney.Length; i++)
        {
            allSettings.gameSettings.moneyPerMission.Add(missionMoney[i].type, missionMoney[i].money);
        }
    }

    /// <summary>
    /// Coroutine that waits for the request to finish, then yields true when there was no error and
    /// false otherwise. The result is the enumerator's last yielded value, not a return value.
    /// </summary>
    IEnumerator ConnectToGoogle()
    {
        WWW www = new WWW(googleLink);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
            yield return true;
        else
            yield return false;
    }

    public List<Vehicle> GetVehicles()
    {
        // Without a vehicle database this returns an empty list instead of null.
        if (vehicleDB == null)
            return new List<Vehicle>();

        // Prepare is called before vehicleList is read.
        vehicleDB.Prepare();
        return vehicleDB.vehicleList;
    }

    public string GetLeaderboardId(ScoreType _scoreType, string _sceneName)
    {
        // Linear search. The first leaderboard matching both the score type and the scene name
        // supplies the id, and null is returned when none match.
        for (int i = 0; i < leaderboards.Count; i++)
        {
            Leaderboard _leaderboard = leaderboards[i];
            if (_leaderboard.scoreType.Equals(_scoreType) && _leaderboard.sceneName.Equals(_sceneName))
            {
                return _leaderboard.leaderboardId;
            }
        }
        return null;
    }

}
