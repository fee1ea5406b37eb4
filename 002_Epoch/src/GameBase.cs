/*
 * Holds the one active game mode, builds it from a career event, a replay, a demo setup or a
 * track, and answers gameplay questions about it. The career, demo and regular creators replace
 * the mode field and set isGameReady, and Reset swaps in an empty Mode and clears the flag. The
 * level shortcuts read through mode.levelValues and fall back to zero, an empty array or null when
 * nothing is loaded. CreateNewRegularGame reads the ModeCore of the mode already in place, so a
 * mode carrying a core must be set first. The server helpers sort a web reply into connection
 * errors, empty replies and known server errors, then parse it and check its token and bundle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using UnityEngine.Networking;

public class GameBase : GameSettings
{
    /// <summary>
    /// The single active mode, replaced as a whole by every Create method and by Reset. Most
    /// shortcuts below read through it, and several do so without a null check.
    /// </summary>
    [HideInInspector]
    public Mode mode;

    public void OnGameBaseAwake()
    {
    }

    #region Kısayol Property's

    /// <summary>
    /// Runtime class of the mode object, for example Rally when CreateNewRegularGame takes that
    /// branch.
    /// </summary>
    public Type currentGameMode { get { return mode.GetType(); } }
    public ModeCore currentModeCore { get { return mode.modeCore; } }
    /// <summary>
    /// Null when there is no mode or it has no level values. The getters below turn that null into
    /// 0.
    /// </summary>
    public LevelValues levelValues { get { if (mode != null && mode.levelValues != null) return mode.levelValues; else return null; } }
    public int levelLaps { get { if (levelValues == null) return 0; return levelValues.laps; } }
    public int levelAiCount { get { if (levelValues == null) return 0; return levelValues.aiCount; } }
    public float levelCountDownTimer { get { if (levelValues == null) return 0; return levelValues.countDownTimer; } }
    public float bonusStageTimer { get { if (levelValues == null) return 0; return levelValues.bonusStageTimer; } }
    /// <summary>
    /// Returns an empty array instead of null, so the mission scans below run zero times and return
    /// false.
    /// </summary>
    public Mission[] missions { get { if (mode != null && mode.missions != null) return mode.missions; else return new Mission[0]; } }
    #endregion

    bool _isGameReady = false;
    public bool isGameReady { get { return _isGameReady; } set { _isGameReady = value; } }


    /// <summary>
    /// Looks up levelValues.track in tracksByName. The result is null when no level is loaded or
    /// the name is not a key. The demo sets the track to the active scene name, so it resolves only
    /// if a track is keyed by that name.
    /// </summary>
    public Track currentTrack { get { return (levelValues == null ? null : (tracksByName.ContainsKey(levelValues.track) ? tracksByName[levelValues.track] : null)); } }
    public bool isLoopTrack { get { Track track = currentTrack; return levelValues != null && track != null && track.isLoop; } }
    public bool trackHasTunnel { get { Track track = currentTrack; return levelValues != null && track != null && track.hasTunnel; } }
    public string levelScoreText { get { return mode.levelScore; } }
    public string levelTrackName { get { return levelValues == null ? string.Empty : levelValues.track; } }
    public ReplayData currentReplayData { get { return mode.replayData; } set { mode.replayData = value; } }

    #region Create Niceties

    public void CreateCareerGame(CareerEvent m_event)
    {
        // Clears levelScore when the career mode is built, so no score text from an earlier mode
        // carries over.
        mode = new Career(m_event);
        mode.levelScore = string.Empty;
        isGameReady = true;
        Utils.logObject(mode);
    }

    public void CreateDemoGame()
    {
        LevelValues lvVal = new LevelValues();
        // The demo runs on whatever scene is loaded and names its level after that scene.
        lvVal.track = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        lvVal.aiCount = 0;
        // No AI cars. A 700 second countdown makes HasCountDownTimer return true.
        lvVal.countDownTimer = 700f;

        // These are the same five missions the regular game builds. Index 0, Distance, is what
        // MainMission and hasTargetScore read.
        Mission[] ms = new Mission[5];
        ms[0] = new Mission();
        ms[0].id = "regular1";
        ms[0].missionType = MissionType.Distance;

        ms[1] = new Mission();
        ms[1].id = "regular2";
        ms[1].missionType = MissionType.Survival;

        ms[2] = new Mission();
        ms[2].id = "regular3";
        ms[2].missionType = MissionType.Overtake;
        ms[2].targetScore = 100;

        ms[3] = new Mission();
        ms[3].id = "regular4";
        ms[3].missionType = MissionType.Classic;

        ms[4] = new Mission();
        ms[4].id = "regular5";
        ms[4].missionType = MissionType.TimeTrial;

        mode = new Demo(lvVal, ms);
        // The demo gets a fresh ModeCore typed as Rally, so currentModeCore and its modeType are
        // non-null without a database entry.
        mode.modeCore = new ModeCore();
        mode.modeCore.modeType = typeof(Rally);
        isGameReady = true;
    }

    public void CreateReplayGame(ReplayData _repData)
    {
        // Unlike the other creators, this does not touch isGameReady, so the flag keeps its
        // previous value.
        mode = new Replay(_repData);
    }

    public void CreateNewRegularGame(Track m_track)
    {
        // A null track info means the current core does not list this track. Returning here leaves
        // mode and isGameReady unchanged.
        ModeTrackInfo m_trackInfo = currentModeCore.FindTrackInfo(m_track);
        if (m_trackInfo == null)
            return;
        LevelValues lvVal = new LevelValues();
        lvVal.track = m_track.sceneName;
        lvVal.laps = m_trackInfo.laps;
        // The track's startTime becomes the level countdown.
        lvVal.countDownTimer = m_trackInfo.startTime;
        lvVal.bonusStageTimer = m_trackInfo.bonusStageTimer;

        Mission[] ms = new Mission[5];
        ms[0] = new Mission();
        ms[0].id = "regular1";
        ms[0].missionType = MissionType.Distance;

        ms[1] = new Mission();
        ms[1].id = "regular2";
        ms[1].missionType = MissionType.Survival;

        ms[2] = new Mission();
        ms[2].id = "regular3";
        ms[2].missionType = MissionType.Overtake;
        ms[2].targetScore = 100;

        ms[3] = new Mission();
        ms[3].id = "regular4";
        ms[3].missionType = MissionType.Classic;

        ms[4] = new Mission();
        ms[4].id = "regular5";
        ms[4].missionType = MissionType.TimeTrial;

        // Chooses the concrete mode class from the core's modeType. If none of the three types
        // matches, mode stays as it was, yet isGameReady is still set to true below.
        if (currentModeCore.modeType.Type.Equals(typeof(Offroad)))
        {
            mode = new Offroad(lvVal, ms, currentModeCore);
        }
        else if (currentModeCore.modeType.Type.Equals(typeof(Asphalt)))
        {
            mode = new Asphalt(lvVal, ms, currentModeCore);
        }
        else if (currentModeCore.modeType.Type.Equals(typeof(Rally)))
        {
            mode = new Rally(lvVal, ms, currentModeCore);
        }
        isGameReady = true;
        // The analytics report runs after the game is marked ready. Its empty catch means a
        // missing manager or vehicle cannot stop game creation.
        try
        {
            UserVehicle m_vehicle = GameManager.Instance.GetUserCurrentVehicle();
            FirebaseManager.Instance.NewGameStarted(currentModeCore.modeType.Type.ToString(), m_track.trackName, m_vehicle.vehicleId, m_vehicle.currentLevel);
        }
        catch
        {
        }
    }

    public void CreateMode(ModeCore _modeCore)
    {
        mode = new Mode(_modeCore);
    }

    /// <summary>
    /// Leaves a non-null Mode with null core and level values, so levelValues is null and the level
    /// shortcuts return 0 or empty.
    /// </summary>
    public void Reset()
    {
        mode = new Mode();
        mode.modeCore = null;
        mode.levelValues = null;
        isGameReady = false;
    }
    #endregion

    #region Oyun Modlarının İstediği Shorthands

    public Mission MainMission() { return missions[0]; }

    public bool HasOvertakeMission()
    {
        // Skips null slots and returns on the first Overtake mission.
        for (int i = 0; i < missions.Length; i++)
        {
            if (missions[i] != null && missions[i].missionType.Equals(MissionType.Overtake))
                return true;
        }
        return false;
    }

    public bool HasCountDownTimer()
    {
        // True only for a positive countdown. With no level values this is 0, so it returns false.
        return levelCountDownTimer > 0;
    }
    public bool hasTargetScore
    {
        get
        {
            return missions[0].targetScore > 0;
        }
    }

    public bool HasSurvivalMission()
    {
        for (int i = 0; i < missions.Length; i++)
        {
            if (missions[i] != null && missions[i].missionType.Equals(MissionType.Survival))
                return true;
        }
        return false;
    }

    public UIAtlas FindAtlasOfSprite(string spritename)
    {
        // Linear scan. The first atlas whose sprite list holds the name wins, and null is returned
        // when no atlas matches or none exist.
        if (atlases == null || atlases.Length == 0)
            return null;
        for (int i = 0; i < atlases.Length; i++)
        {
            UIAtlas atlas = atlases[i];
            if (atlas.GetListOfSprites().Contains(spritename))
                return atlas;
        }

        return null;
    }

    /// <summary>
    /// Returns true when the request should be treated as failed. The checks run in order: a
    /// transport error, then an empty body, then an optional match against known server error
    /// bodies. For example, a body equal to a listed server error returns true when
    /// includeServerError is true and false when it is false.
    /// </summary>
    public bool CheckWWError(UnityWebRequest www, Custom.DebugType _debugType, bool showMsg = true, bool includeServerError = true)
    {
        if (www.isError)
        {
            if (showMsg && TopMsgUI.Instance != null)
                TopMsgUI.Instance.Message(TopMsgType.Error, "CONNECTION ERROR", "Please check your internet connection.");
            Custom.DebugLog("SUNUCUYA ERISIM YOK: " + www.error, _debugType);
            return true;
        }
        else
        {
            // An empty reply counts as a failure but is only logged and not shown to the user.
            if (string.IsNullOrEmpty(www.downloadHandler.text))
            {
                Custom.DebugLog("SUNUCUDAN BOS CEVAP GELDI!!!", _debugType);
                return true;
            }
            else
            {
                if (includeServerError)
                {
                    return CheckServerError(www.downloadHandler.text, _debugType, showMsg);
                }
                else
                    return false;
            }
        }
    }

    public bool CheckServerError(string text, Custom.DebugType _debugType, bool showErrMsg = false)
    {
        // The whole body must equal an entry in Strings.serverErrors. The popup appears only when
        // it is requested and a non-empty message maps to that body, but the error is still logged
        // and true returned.
        if (Strings.serverErrors.Contains(text))
        {
            string errMsg = Strings.GetServerErrorMsg(text);
            if (showErrMsg && !string.IsNullOrEmpty(errMsg))
            {
                if (TopMsgUI.Instance != null)
                    TopMsgUI.Instance.Message(TopMsgType.Error, "ERROR", errMsg);

            }
            Custom.DebugLog(text, _debugType);
            return true;
        }
        return false;
    }

    public ServerResponse GetServerResponseObj(string text)
    {
        try
        {
            // A reply that does not decode to an object leaves json null, and the next call throws
            // into the catch below. Callers therefore receive null.
            var json = Json.decode(text) as Dictionary<string, object>;
            ServerResponse response = new ServerResponse();
            object tmp = null;
            // A missing data or token key leaves that field at its default.
            if (json.TryGetValue("data", out tmp))
                response.data = tmp as Dictionary<string, object>;

            if (json.TryGetValue("token", out tmp))
                response.token = tmp as string;

            return response;
        }
        catch (System.Exception ex)
        {
            Custom.DebugLog("SUNUCU CEVABINI ALIRKEN HATA OLUŞTU: " + ex, Custom.DebugType.None);
            return null;
        }
    }

    /// <summary>
    /// Two checks in order: the token must match serverSignature, then data must hold a bundle
    /// string equal to this.bundle, which OnGameSettingsAwake sets from Application.identifier. A
    /// missing bundle key also fails.
    /// </summary>
    public bool CheckServerHandshake(ref ServerResponse _serverResponse, Custom.DebugType _debugType)
    {
        if (!_serverResponse.CheckToken(serverSignature))
        {
            Custom.DebugLog("HATALI TOKEN GELDİ", _debugType);
            return false;
        }
        else
        {
            Dictionary<string, object> serverObj = _serverResponse.data;
            object tmp = null;
            if (serverObj.TryGetValue("bundle", out tmp))
            {
                string tmpStr = tmp as string;
                if (tmpStr != this.bundle)
                {
                    Custom.DebugLog("BUNDLE HATALI", _debugType);
                    return false;
                }
            }
            else
            {
                Custom.DebugLog("BUNDLE BOŞ", _debugType);
                return false;
            }
            return true;
        }
    }

    #endregion

    public void SetDemoMode()
    {
    }
}
