/*
 * Runs one racing level as a singleton MonoBehaviour: Awake spawns and styles the player car, then
 * after a short delay enters the Initialize state that sets up each round. ChangeLevelState is the
 * central state machine; each state triggers ad requests, audio changes and CachedComponents
 * callbacks, then stores the new state and broadcasts it through Delegates.OnLevelStateChanged.
 * FixedUpdate turns the vehicle controller's raw drift flag into delayed drift start and drift end
 * events for the player's TrackingCarInfo. When a round or bonus stage ends, coroutines slow time,
 * compute the round's LevelResults, fold them into gameOverResults, check achievements and report
 * to FirebaseManager. The CustomUpdate coroutine watches for a timeout and either offers a
 * continue, which grants extra time based on the distance to the next checkpoint, or ends the
 * game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public partial class LevelManager : MonoBehaviour
{
    [SerializeField]
    private string bonusScene;

    #region Variables

    /// <summary>
    /// Assigned in Awake, so it points at the most recently awoken LevelManager.
    /// </summary>
    public static LevelManager Instance;

    /// <summary>
    /// ChangeLevelState assigns this only after running the branch for the new state, so inside
    /// those branches it still holds the previous state, which several branches compare against.
    /// </summary>
    public LevelState levelState;

    /// <summary>
    /// Delayed drift flag: it only turns true after the controller has reported drifting for longer
    /// than startDriftDuration, unlike the raw IsDrifting property below.
    /// </summary>
    [HideInInspector] public bool isDrifting;
    [HideInInspector] public bool driftWillCompleted;
    /// <summary>
    /// Time.time of the last FixedUpdate tick in which an already started drift was still going;
    /// drift end is timed from here.
    /// </summary>
    private float lastDriftTime = 0;
    private bool driftStarted = false;
    /// <summary>
    /// Accumulates drifting time before a drift counts as started; DriftFailed sets it to -1, so
    /// the next drift needs 1.5 seconds instead of 0.5 before it starts.
    /// </summary>
    private float driftStartCounter = 0;
    /// <summary>
    /// Cleared at the top of every playing FixedUpdate tick, so it is true for just the one tick in
    /// which a drift ends.
    /// </summary>
    public bool driftCompleted = false;

    private GameObject player;

    /// <summary>
    /// These proxies read GameManager.Instance on every access and cache nothing.
    /// </summary>
    public System.Type gameMode { get { return GameManager.Instance.currentGameMode; } }
    public Mission[] missions { get { return GameManager.Instance.missions; } }
    public int lapCount { get { return GameManager.Instance.levelLaps; } }
    public float waitForOvertakeComboTime = 5f;
    public bool isBonusStage;
    /// <summary>
    /// A bonus stage runs on its own timer; every other round uses the level countdown.
    /// </summary>
    public float countDownTimer
    {
        get
        {
            return isBonusStage ? GameManager.Instance.bonusStageTimer : GameManager.Instance.levelCountDownTimer;
        }
    }
    [HideInInspector] public MissionType mainMissionType { get { return CachedComponents.Instance.playerTrackingInfo.mainMission.missionType; } }
    [HideInInspector] public TrackingCarInfo playerInfo { get { return CachedComponents.Instance.playerTrackingInfo; } }
    /// <summary>
    /// Seconds allowed per waypoint, indexed by finished rounds; CalculateSurvivalExtraTime uses
    /// the last entry once rounds run past the list.
    /// </summary>
    [SerializeField] public List<float> maxTimePerWaypoint = new List<float>();
    [SerializeField] public float maxAccelTime = 2f;

    /// <summary>
    /// Results of the current round only; the result methods rebuild its node list each time.
    /// </summary>
    public LevelResults results = new LevelResults();
    /// <summary>
    /// Sums the rounds of the whole game; the round branches add into it and
    /// CalculateRoundResults(false) turns it into the final report.
    /// </summary>
    public LevelResults gameOverResults = new LevelResults();

    /// <summary>
    /// Raw drift state from the vehicle controller, which FixedUpdate delays into the public
    /// isDrifting field.
    /// </summary>
    private bool IsDrifting { get { return CachedComponents.Instance.vehicleController.isDrifting; } }
    public bool driftFailed { get { return CachedComponents.Instance.vehicleController.driftFailed; } }


    [HideInInspector]
    public Vehicle playerCarData = new Vehicle();
    [HideInInspector]
    public UserVehicle playerCar = new UserVehicle();
    [HideInInspector]
    public List<TrackingCarInfo> orderedTrackList = new List<TrackingCarInfo>();

    public float endDriftDuration = 1.8f;
    private float startDriftDuration = 0.5f;
    /// <summary>
    /// PrepareAchievements sorts the unfinished achievements into these three lists by when they
    /// must be checked.
    /// </summary>
    private List<Achievement> runtimeAchievements = new List<Achievement>();
    private List<Achievement> gameOverAchievements = new List<Achievement>();
    private List<Achievement> roundFinishedAchievements = new List<Achievement>();

    /// <summary>
    /// Timeout counts as playing, so drift tracking keeps running while the car coasts to a stop
    /// after time runs out.
    /// </summary>
    public bool isPlayingState { get { return levelState.Equals(LevelState.Started) || levelState.Equals(LevelState.Timeout); } }

    public  int bonusStageCount = 3;
    /// <summary>
    /// Example: with bonusStageCount 3, two bonus stages done and 4 finished rounds, a normal round
    /// evaluates to true. It needs !isBonusStage, so right after a bonus stage it is false and two
    /// bonus stages never run back to back.
    /// </summary>
    public bool shouldStartBonusStage { get { return !isBonusStage && playerInfo.bonusFinished < bonusStageCount && playerInfo.GetFinishedRounds() > 0 && playerInfo.GetFinishedRounds() % 2 == 0; } }


    #endregion

    /// <summary>
    /// Only counts pickups during a running bonus stage; the delayed coroutine does the scoring.
    /// </summary>
    public void BonusPlus()
    {
        if (isBonusStage && levelState == LevelState.Started)
            StartCoroutine(BonusPlusCo());
    }
    /// <summary>
    /// Waits 0.3 seconds before playing the sound, adding to the bonus score and updating the text
    /// UI.
    /// </summary>
    IEnumerator BonusPlusCo()
    {
        yield return Yielders.Get(0.3f);

        AudioController.Instance.PlayDuba(true);

        playerInfo.BonusPlus();
        LevelUIs.Instance.dubaTextUI.BonusPlus(playerInfo.bonusScore);
        

    }
    /// <summary>
    /// Replaces all three lists, so calling it again drops achievements that became completed
    /// meanwhile.
    /// </summary>
    private void PrepareAchievements()
    {
        runtimeAchievements = new List<Achievement>();
        gameOverAchievements = new List<Achievement>();
        roundFinishedAchievements = new List<Achievement>();
        for (int ach = 0; ach < GameManager.Instance.achievements.Count; ach++)
        {
            Achievement achievement = GameManager.Instance.achievements[ach];
            if (achievement.completed) continue;

            // A null mode type matches every game mode; otherwise the achievement only applies to
            // the current mode.
            if (achievement.mode.Type != null && achievement.mode.Type != GameManager.Instance.currentGameMode) continue;

            // The first condition whose checkTime is Runtime, GameOver or RoundFinish decides the
            // single list the whole achievement joins; later conditions with another check time
            // are not looked at.
            for (int con = 0; con < achievement.conditions.Count; con++)
            {
                AchieveCondition condition = achievement.conditions[con];
                if (condition.checkTime == AchievementCheckTime.Runtime)
                {
                    runtimeAchievements.Add(achievement);
                    break;
                }
                if (condition.checkTime == AchievementCheckTime.GameOver)
                {
                    gameOverAchievements.Add(achievement);
                    break;
                }
                if (condition.checkTime == AchievementCheckTime.RoundFinish)
                {
                    roundFinishedAchievements.Add(achievement);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Advances each pending achievement of the chosen list whose conditions track m_param, and
    /// completes the achievement once all its conditions are completed. An unknown checkTime leaves
    /// the list empty.
    /// </summary>
    public void CheckAchievement(AchievementCheckTime checkTime, Parameter m_param, float m_score)
    {
        // Nothing done during a bonus stage counts toward achievements.
        if (isBonusStage)
            return;

        List<Achievement> achievements = new List<Achievement>();

        if (checkTime == AchievementCheckTime.Runtime)
        {
            achievements = runtimeAchievements;
        }
        else if (checkTime == AchievementCheckTime.RoundFinish)
        {
            achievements = roundFinishedAchievements;
        }
        else if (checkTime == AchievementCheckTime.GameOver)
        {
            achievements = gameOverAchievements;
        }

        for (int ach = 0; ach < achievements.Count; ach++)
        {
            Achievement achievement = achievements[ach];
            // Achievements already completed in this session are skipped.
            if (achievement.completed) continue;

            int completedCondCount = 0;
            // Completed conditions are counted without being evaluated again, so a condition met
            // in an earlier call still counts when a later call is for another parameter.
            for (int con = 0; con < achievement.conditions.Count; con++)
            {
                AchieveCondition condition = achievement.conditions[con];
                if (condition.completed)
                {
                    completedCondCount++;
                }
                else if (condition.param == m_param)
                {
                    bool canComplete = CompareAchievementCondition(condition.score, m_score, condition.comparing);

                    // A condition with a duration must stay satisfied across consecutive calls
                    // until its timer runs out.
                    bool hasDur = condition.duration > 0;
                    if (hasDur)
                    {
                        if (canComplete)
                        {
                            // Example: duration 2 with calls every 0.02 seconds needs the timer to
                            // drain to zero while canComplete stays true; a single false call
                            // resets it to the full duration.
                            condition.m_timer -= Time.deltaTime;
                            if (condition.m_timer <= 0)
                            {
                                condition.completed = true;
                                // The timer is reloaded so that the full duration applies again if
                                // the condition is ever evaluated again.
                                condition.m_timer = condition.duration;
                            }
                        }
                        else
                            condition.m_timer = condition.duration;
                    }
                    else
                    {
                        // Without a duration the condition completes at once when the comparison
                        // passes.
                        condition.completed = canComplete;
                    }

                    if (condition.completed)
                    {
                        completedCondCount++;
                    }
                }
            }

            // Example: three conditions where two were completed earlier and the third passes now
            // gives 3 of 3, so the achievement is reported to GameManager.
            if (completedCondCount == achievement.conditions.Count)
            {
                achievement.completed = true;

                Debug.Log("KAZANDIN: " + achievement.title);
                GameManager.Instance.CompleteAchievement(achievement.achievementId);
            }
        }
    }

    /// <summary>
    /// Compares the user score (left side) with the achievement threshold (right side); Buyuk is
    /// strict greater than, BuyukEsit greater or equal, Kucuk strict less than, KucukEsit less or
    /// equal, Esit exact float equality. Any other operator value returns false.
    /// </summary>
    public bool CompareAchievementCondition(float m_achievementScore, float m_userScore, CustomOperator comparer)
    {
        bool canComplete = false;
        switch (comparer)
        {
            case CustomOperator.Buyuk:
                canComplete = m_userScore > m_achievementScore;
                break;
            case CustomOperator.BuyukEsit:
                canComplete = m_userScore >= m_achievementScore;
                break;
            case CustomOperator.Kucuk:
                canComplete = m_userScore < m_achievementScore;
                break;
            case CustomOperator.KucukEsit:
                canComplete = m_userScore <= m_achievementScore;
                break;
            case CustomOperator.Esit:
                canComplete = m_userScore == m_achievementScore;
                break;
        }

        return canComplete;
    }
    #region Core
    /// <summary>
    /// Sets the singleton and starts the level: the player car is spawned here, and GameReady
    /// follows 0.4 seconds later.
    /// </summary>
    void Awake()
    {
        Instance = this;

        levelState = LevelState.Initialize;

        // The round finish coroutines slow time to 0.6, so it is reset to normal speed whenever a
        // level loads.
        Time.timeScale = 1;

        isBonusStage = false;

        PrepareGame();
    }
    private string gameReadyFunc = "GameReady";
    private bool firstInit = true;
    /// <summary>
    /// Achievement lists are built in Start, after Awake has spawned the player.
    /// </summary>
    void Start()
    {
        

        PrepareAchievements();
    }
    private void OnEnable()
    {
        // Broadcasts are only subscribed to while the component is enabled; OnDisable removes them
        // again.
        if (!enabled) return;

        levelState = LevelState.Initialize;
        Delegates.OnLevelStateChanged += OnLevelStateChanged;
        Delegates.OnGamePaused += OnGamePaused;
    }
    private void OnDisable()
    {
        Delegates.OnLevelStateChanged -= OnLevelStateChanged;
        Delegates.OnGamePaused -= OnGamePaused;
    }
    /// <summary>
    /// Turns the controller's drift flag into drift start, continue and end events. A drift starts
    /// after more than startDriftDuration of drifting and ends once the car has not drifted for
    /// endDriftDuration seconds.
    /// </summary>
    void FixedUpdate()
    {
        if (!enabled) return;

        // Outside Started and Timeout, any drift is reported as ended on every tick.
        if (levelState != LevelState.Started 
            && levelState != LevelState.Timeout)
        {
            CachedComponents.Instance.playerTrackingInfo.DriftEnded(driftFailed);
            return;
        }

        // A failed drift resets the start counter to -1 and reports the drift as ended.
        if (driftFailed)
        {
            DriftFailed();
        }
        driftCompleted = false;

        if (IsDrifting)
        {
            AudioController.Instance.Drifting(false);

            driftWillCompleted = false;
            // Example: drifting in 0.02 second ticks from a counter of 0 crosses 0.5 on the 26th
            // tick, and only then does isDrifting become true.
            if (!driftStarted)
            {
                driftStartCounter += Time.deltaTime;
                if (driftStartCounter > startDriftDuration)
                {
                    isDrifting = true;
                    driftStarted = true;
                    driftStartCounter = 0;
                }
                else
                {
                    isDrifting = false;
                    driftStarted = false;
                }
            }
            else
            {

                // Once started, each drifting tick moves lastDriftTime forward, which delays the
                // drift end.
                driftStarted = true;
                lastDriftTime = Time.time;
                isDrifting = true;
            }
        }
        else
        {
            isDrifting = false;

            // Example with endDriftDuration 1.8: after 0.5 seconds without drifting
            // driftWillCompleted goes up, and after 1.8 seconds the drift completes and is
            // reported. Drifting again before that keeps driftStarted, so it counts as the same
            // drift with no new start delay.
            if (driftStarted && lastDriftTime + 0.5f < Time.time)
            {
                driftWillCompleted = true;
                if (lastDriftTime + endDriftDuration < Time.time)
                {
                    driftStarted = false;
                    driftCompleted = true;
                    driftWillCompleted = false;
                    CachedComponents.Instance.playerTrackingInfo.DriftEnded(driftFailed);
                    driftStartCounter = 0;
                }
            }


        }
        // Drifting is reported for each tick in which isDrifting is true after the logic above.
        if (isDrifting)
        {
            CachedComponents.Instance.playerTrackingInfo.Drifting();
        }

    }

    /// <summary>
    /// Cancels the current drift and puts the start counter at -1, so the next drift needs one
    /// extra second before it starts.
    /// </summary>
    private void DriftFailed()
    {
        driftStartCounter = -1;
        driftStarted = false;
        isDrifting = false;
        CachedComponents.Instance.playerTrackingInfo.DriftEnded(driftFailed);
    }

    #endregion

    #region State
    /// <summary>
    /// Keeps the local state in step with state changes raised elsewhere; ChangeLevelState's own
    /// broadcast also lands here.
    /// </summary>
    private void OnLevelStateChanged(LevelState _state)
    {
        levelState = _state;
    }
    #endregion

    #region Preparing
    /// <summary>
    /// Order matters: the vehicle data must be loaded before the prefab can be spawned, and
    /// GameReady is called by name through Invoke after 0.4 seconds.
    /// </summary>
    private void PrepareGame()
    {
        FindPlayer();
        SpawnPlayer();
        Invoke(gameReadyFunc, 0.4f);
    }

    /// <summary>
    /// Sets up the AIs before entering Initialize, since that state starts the first round.
    /// </summary>
    private void GameReady()
    {
        AIManager.Instance.FirstInitialization();
        ChangeLevelState(LevelState.Initialize);
        GameManager.Instance.IncreaseGameCount();

        LevelUIs.Instance.LevelSetted();
    }

    private void FindPlayer()
    {
        playerCar = GameManager.Instance.GetUserCurrentVehicle();
        playerCarData = GameManager.Instance.GetUserCurrentVehicleDetails();
    }

    /// <summary>
    /// Instantiates the vehicle prefab, places it on the spawn point, caches its components and
    /// then applies the chosen paint or sticker. Without a SetVehicleStyle component the car keeps
    /// its prefab look.
    /// </summary>
    private void SpawnPlayer()
    {
        player = Custom.CreateObject(playerCarData.playerPrefab);

        RepositionPlayer();
        CachedComponents.Instance.CacheVehicleComponenets(player, playerCarData, GameManager.Instance.autoStart);

        SetVehicleStyle setStyle = player.GetComponent<SetVehicleStyle>();

        if (setStyle != null)
        {
            if (playerCar.currentPaintStyle == VehiclePaintStyle.Color)
            {
                // If any material is missing, the method returns and no color is applied.
                if (GameManager.Instance == null) return;

                if (playerCarData.defaultMaterial == null) return;

                if (playerCarData.lowMaterial == null) return;

                Material _mat;
                // NORMAL graphic quality uses the default material; every other setting uses the
                // low material.
                _mat = GameManager.Instance.options.graphicQuality == GraphicQuality.NORMAL ? playerCarData.defaultMaterial : playerCarData.lowMaterial;

                // currentStyleId indexes the colors array in Color mode and the stickers array
                // otherwise.
                setStyle.SetColor(playerCarData.colors[playerCar.currentStyleId].color, _mat);
            }
            else
            {
                if (GameManager.Instance == null) return;

                if (playerCarData.stickers[playerCar.currentStyleId].mat == null) return;

                if (playerCarData.stickers[playerCar.currentStyleId].lowMat == null) return;
                Material _mat;
                _mat = GameManager.Instance.options.graphicQuality == GraphicQuality.NORMAL ? playerCarData.stickers[playerCar.currentStyleId].mat : playerCarData.stickers[playerCar.currentStyleId].lowMat;
                setStyle.SetStyle(_mat);
            }
        }
    }

    /// <summary>
    /// Moves the car to the spawn point and sets its waypoint progress to match. It runs on spawn
    /// and on every Initialize after the first.
    /// </summary>
    private void RepositionPlayer()
    {
        Transform _spawnpoint = CachedComponents.Instance.playerSpawnpoint;
        player.transform.position = _spawnpoint.position;
        player.transform.rotation = _spawnpoint.rotation;

        playerCarData.sceneObj = player;
        playerCarData.cameraSettings.Init(player.transform);

        // When the spawn point is also a waypoint trigger, tracking starts at that waypoint's
        // index; otherwise it starts at waypoint 0.
        WaypointTrigger _firstWayPoint = _spawnpoint.GetComponent<WaypointTrigger>();

        TrackingCarInfo _trackingInfo = player.GetComponent<TrackingCarInfo>();

        if (_firstWayPoint != null)
        {
            _trackingInfo.latestWaypointInd = _firstWayPoint.index;
            _trackingInfo.currentWaypointInd = _firstWayPoint.index;
        }
        else
        {
            _trackingInfo.latestWaypointInd = 0;
            _trackingInfo.currentWaypointInd = 0;
        }
    }
    #endregion

    void Test()
    {
        playerInfo.roundFinished = 2;
        ChangeLevelState(LevelState.RoundFinished);
    }

    public void Crashed()
    {
        playerInfo.Crashed();
    }

    #region State Change
    /// <summary>
    /// Runs the side effects of the new state, then stores and broadcasts it. Initialize recurses:
    /// the broadcasts arrive as Initializing, Initialize, Initialized, None.
    /// </summary>
    public void ChangeLevelState(LevelState _state)
    {
        if (_state.Equals(LevelState.Initialize))
        {
            // The nested call falls through every branch and just stores and broadcasts
            // Initializing before the round is set up.
            ChangeLevelState(LevelState.Initializing);
            isDrifting = false;
            // Evaluated while isBonusStage still holds the previous round's value, which keeps two
            // bonus stages from running one after the other.
            isBonusStage = shouldStartBonusStage;
            // Each ad request is wrapped on its own, so a failure only logs a message and the
            // round setup goes on.
            try
            {
                AdManager.Instance.RequestRewardedVideo();
            }
            catch (Exception ex)
            {
                Custom.DebugLog(string.Format("Level Manager => state = {0}, AdManager.Instance.RequestRewardedVideo () çalışmadı. \n Sebep: {1}", _state, ex.Message));
            }

            try
            {
                AdManager.Instance.RequestInterstitial(_state);
            }
            catch (Exception ex)
            {
                Custom.DebugLog(string.Format("Level Manager => AdManager.Instance.RequestInterstitial ({0}) çalışmadı. \n Sebep: {1}", _state, ex.Message));
            }


            // Every round-end sound is turned off, each in its own empty catch so one failing call
            // does not stop the rest.
            try { AudioController.Instance.CrowdClamping(false); } catch { }
            try { AudioController.Instance.DecreaseLevelSoundtrackVolume(false); } catch { }
            try { AudioController.Instance.Counter(false); } catch { }
            try { AudioController.Instance.TimeUpCounter(false); } catch { }
            try { AudioController.Instance.GameOverRow(false); } catch { }
            try { AudioController.Instance.TimeAlert(false); } catch { }
            try { AudioController.Instance.TotalEarnings(false); } catch { }

            // The first Initialize skips this because SpawnPlayer has just placed the car.
            if (!firstInit)
                RepositionPlayer();

            firstInit = false;
            CachedComponents.Instance.OnRoundInit();
            // Started by name so that StopCoroutine("CustomUpdate") can stop it later.
            StartCoroutine("CustomUpdate");
        }
        else if (_state.Equals(LevelState.Ready))
        {
            AudioController.Instance.CrowdClamping(false);
            // Tells the components whether the round resumes after a timeout, judging by the
            // previous state.
            CachedComponents.Instance.OnRoundReady(levelState == LevelState.Timeout);
        }
        else if (_state.Equals(LevelState.Started))
        {
            AudioController.Instance.DecreaseLevelSoundtrackVolume(false);

            // The start UI is skipped when the previous state was Timeout.
            if (levelState != LevelState.Timeout)
                LevelUIs.Instance.GameStarted();

            CachedComponents.Instance.OnRoundStarted();
        }
        else if (_state.Equals(LevelState.Timeout))
        {
            // A repeated Timeout is ignored, so ads and OnTimeOut fire once per timeout.
            if (levelState == LevelState.Timeout)
                return;

            try
            {
                AdManager.Instance.RequestInterstitial(_state);
            }
            catch (Exception ex)
            {
                Custom.DebugLog(string.Format("Level Manager => AdManager.Instance.RequestInterstitial ({0}) çalışmadı. \n Sebep: {1}", _state, ex.Message));
            }

            try
            {
                AdManager.Instance.RequestRewardedVideo();
            }
            catch (Exception ex)
            {
                Custom.DebugLog(string.Format("Level Manager => state = {0}, AdManager.Instance.RequestRewardedVideo () çalışmadı. \n Sebep: {1}", _state, ex.Message));
            }

            CachedComponents.Instance.OnTimeOut();
        }
        else if (_state.Equals(LevelState.RoundFinished))
        {
            // A repeated RoundFinished is ignored, so results are not computed twice.
            if (levelState == LevelState.RoundFinished)
                return;


            try
            {
                AdManager.Instance.RequestInterstitial(_state);
            }
            catch (Exception ex)
            {
                Custom.DebugLog(string.Format("Level Manager => AdManager.Instance.RequestInterstitial ({0}) çalışmadı. \n Sebep: {1}", _state, ex.Message));
            }

            try { AudioController.Instance.RoundFinished(); } catch { }
            try { AudioController.Instance.DecreaseLevelSoundtrackVolume(true); } catch { }
            try { AudioController.Instance.CrowdClamping(true); } catch { }
            CachedComponents.Instance.OnRoundFinished();
            // The timeout watcher is stopped before the result sequence starts.
            StopCoroutine("CustomUpdate");
            StartCoroutine(RoundFinished());
        }
        else if (_state.Equals(LevelState.BonusRoundFinished))
        {
            try
            {
                AdManager.Instance.RequestInterstitial(_state);
            }
            catch (Exception ex)
            {
                Custom.DebugLog(string.Format("Level Manager => AdManager.Instance.RequestInterstitial ({0}) çalışmadı. \n Sebep: {1}", _state, ex.Message));
            }


            StopCoroutine("CustomUpdate");

            // A bonus stage that ended normally gets the slow-motion result sequence; one that
            // ended by timeout shows the results at once with the time-up sound.
            if (levelState != LevelState.Timeout)
            {
                try { AudioController.Instance.RoundFinished(true); } catch { }
                try { AudioController.Instance.DecreaseLevelSoundtrackVolume(true); } catch { }
                try { AudioController.Instance.CrowdClamping(true); } catch { }
                CachedComponents.Instance.OnBonusRoundFinished();
                StartCoroutine(BonusRoundFinished());
            }
            else
            {
                try { AudioController.Instance.TimeUp(true); } catch { }
                CachedComponents.Instance.ActivateBonusObj();
                playerInfo.IncreaseBonusRound();
                CalculateBonusResults();
                LevelUIs.Instance.BonusStageFinished();
            }
        }

        // Stored only here, after the branches above have read the previous state.
        this.levelState = _state;
        Delegates.OnLevelStateChanged(_state);

        // The round is set: the AIs are reset (Initialized), then the car drives to the round and get-ready triggers (None).
        if (_state.Equals(LevelState.Initialize))
        {
            ChangeLevelState(LevelState.Initialized);
            ChangeLevelState(LevelState.None);
        }
    }
    /// <summary>
    /// Slows time to 0.6 for 2 seconds, restores it, brakes the car, records the bonus round and
    /// its results, then waits 0.9 seconds before the bonus objects and results UI appear.
    /// </summary>
    IEnumerator BonusRoundFinished()
    {
        Time.timeScale = 0.6f;

        yield return StartCoroutine(Yielders.WaitForRealSeconds(2));

        Time.timeScale = 1f;

        // Brakes the player car; the third argument is 45.
        CachedComponents.Instance.vehicleController.SlowDownCar(true, true, 45);

        playerInfo.IncreaseBonusRound();

        CalculateBonusResults();

        yield return StartCoroutine(Yielders.WaitForRealSeconds(0.9f));

        CachedComponents.Instance.ActivateBonusObj();
        LevelUIs.Instance.BonusStageFinished();
    }

    /// <summary>
    /// Same slow-motion sequence as the bonus version, but closes the overtake combo, computes
    /// round results and checks cups before the round UI is shown.
    /// </summary>
    IEnumerator RoundFinished()
    {
        LevelUIs.Instance.HideIngameUI();
        Time.timeScale = 0.6f;

        yield return StartCoroutine(Yielders.WaitForRealSeconds(2));

        Time.timeScale = 1f;

        CachedComponents.Instance.vehicleController.SlowDownCar(true, true, 45);

        // Called before CalculateRoundResults reads the round's overtake score and points.
        CachedComponents.Instance.playerTrackingInfo.OvertakeComboFinished();
        CalculateRoundResults();
        CachedComponents.Instance.CheckWonCup();

        yield return StartCoroutine(Yielders.WaitForRealSeconds(0.9f));

        LevelUIs.Instance.RoundFinished();
    }

    /// <summary>
    /// Does nothing once the bonus round is already marked finished.
    /// </summary>
    void BonusRoundTimeout()
    {
        if (levelState == LevelState.BonusRoundFinished)
            return;
        playerInfo.BonusRoundFinished();
    }

    /// <summary>
    /// Fills results with the bonus stage's cone, missed cone and drift scores and adds their total
    /// points to gameOverResults.
    /// </summary>
    private void CalculateBonusResults()
    {
        Debug.Log("+++ LevelManager.CalculateBonusResults() : Void");
        this.results.nodes = new List<ResultNode>();

        results.isHiScore = false;

        this.results.playedBonusLevels = playerInfo.bonusFinished;

        #region Bonus Score
        results.CalculatePts(ref results.bonusScore, ref results.bonusScorePts, playerInfo.bonusScore, GameManager.Instance.ptsPerBonusObj, "TRAFFIC CONES", Custom.ToStringFormat);
        // Missed cones are the cached dub count minus cones collected; example: 20 cones and 14
        // collected gives 6 missed.
        results.CalculatePts(ref results.bonusMissedScore, ref results.bonusMissedScorePts, CachedComponents.Instance.dubCount - playerInfo.bonusScore, GameManager.Instance.ptsPerMissedBonus, "MISSED TRAFFIC CONES", Custom.ToStringFormat);
        #endregion

        #region Drift Score
        results.CalculatePts(ref results.driftScore, ref results.driftPts, Custom.ToInt32(playerInfo.GetDriftScore()), GameManager.Instance.ptsPerDrift, "DRIFT", Custom.ToDriftScore);
        #endregion

        // totalBonusPts is the sum of the three point values computed above.
        results.totalBonusPts = results.driftPts + results.bonusScorePts + results.bonusMissedScorePts;

        this.gameOverResults.playedBonusLevels = this.results.playedBonusLevels;
        // Bonus points add up over every bonus stage of the game, while the played count is
        // overwritten with the latest value.
        this.gameOverResults.totalBonusPts += results.totalBonusPts;

        // The analytics call sits in an empty catch so a reporting failure cannot stop the bonus
        // results.
        try
        {
            FirebaseManager.Instance.BonusRoundFinished(
            GameManager.Instance.currentGameMode.ToString(),
            GameManager.Instance.currentTrack.trackName,
            this.playerCar.vehicleId,
            this.gameOverResults.playedBonusLevels,
            (playerInfo.bonusScore + this.results.bonusMissedScore + this.results.driftScore),
            this.playerCar.currentLevel,
            this.results.totalBonusPts);
        }
        catch { }

    }

    /// <summary>
    /// With roundFinished true it scores one round into results and folds each value into
    /// gameOverResults; with false (called from CalculateGameResults) it builds the game-over
    /// report nodes from gameOverResults and pays out money.
    /// </summary>
    private void CalculateRoundResults(bool roundFinished = true)
    {
        bool isGameOver = !roundFinished;

        // Both node lists are rebuilt on every call so old rows are not shown twice.
        this.results.nodes = new List<ResultNode>();
        this.gameOverResults.nodes = new List<ResultNode>();

        results.isHiScore = false;

        #region Revive
        // Revives accumulate in results on each call.
        results.revives += playerInfo.revives;
        #endregion

        #region ExtendedTime
        ResultNode node = results.CalculatePts(ref results.extendedTimeScore, ref results.extendedTimePts, playerInfo.roundExtendedTime, GameManager.Instance.ptsPerExtendedTime, "EXTENDED TIME", Custom.ToExtendedTimeScore);
        if (roundFinished)
            gameOverResults.GameOverScore(ref gameOverResults.extendedTimeScore, ref gameOverResults.extendedTimePts, results.extendedTimeScore, results.extendedTimePts, node, Custom.ToExtendedTimeScore);
        else
            gameOverResults.AddNode(ref gameOverResults.extendedTimeScore, ref gameOverResults.extendedTimePts, "EXTENDED TIME", Custom.ToExtendedTimeScore);
        #endregion

        #region Drift
        // Drift does not score in a bonus stage, but a game-over report still gets its DRIFT row.
        if (!isBonusStage)
        {
            ResultNode driftNode = results.CalculatePts(ref results.driftScore, ref results.driftPts, playerInfo.roundDrift, GameManager.Instance.ptsPerDrift, "DRIFT", Custom.ToDriftScore);

            if (roundFinished)
                gameOverResults.GameOverScore(ref gameOverResults.driftScore, ref gameOverResults.driftPts, results.driftScore, results.driftPts, driftNode, Custom.ToDriftScore);
            else
                gameOverResults.AddNode(ref gameOverResults.driftScore, ref gameOverResults.driftPts, "DRIFT", Custom.ToDriftScore);
        }
        else if (isGameOver)
        {
            gameOverResults.AddNode(ref gameOverResults.driftScore, ref gameOverResults.driftPts, "DRIFT", Custom.ToDriftScore);
        }
        #endregion

        #region Distance
        // Distance is not summed per round; both results take the player's running total.
        results.distanceScore = playerInfo.GetTotalDistanceScore();
        gameOverResults.distanceScore = playerInfo.GetTotalDistanceScore();
        #endregion

        #region Overtake
        results.overtakeScore = playerInfo.roundOvertakeScore;
        results.overtakePts = playerInfo.roundOvertakePts;
        // Overtake values come straight from the tracking info before the node is added.
        ResultNode overTakeNode = results.AddNode(ref results.overtakeScore, ref results.overtakePts, "OVERTAKE", Custom.ToStringFormat);
        if (roundFinished)
            gameOverResults.GameOverScore(ref gameOverResults.overtakeScore, ref gameOverResults.overtakePts, results.overtakeScore, results.overtakePts, overTakeNode, Custom.ToStringFormat);
        else
            gameOverResults.AddNode(ref gameOverResults.overtakeScore, ref gameOverResults.overtakePts, "OVERTAKE", Custom.ToStringFormat);
        #endregion

        #region Position
        // positionScore keeps the raw position, so a position of 0 earns no cup below.
        int pos = playerInfo.roundPosition;
        results.positionScore = pos;



        if (roundFinished)
        {
            // A position of 0 is scored as last place, one behind all AIs (toplamAISayisi + 1).
            if (pos == 0)
            {
                pos = AIManager.Instance.toplamAISayisi + 1;
            }
            // Points fall with position; example: 1000 points for first place and position 3 gives
            // 333.
            int score = Mathf.RoundToInt(GameManager.Instance.ptsForFirstPosition / pos);
            results.positionPts = score;
            results.AddNode(ref results.positionScore, ref results.positionPts, "POSITION", Custom.ToPosScore);
            gameOverResults.SetBestPosition(pos);
            gameOverResults.positionPts += score;
        }
        else if (gameOverResults.positionScore == 0)
        {
            // On game over with no recorded position yet, it falls back to the tracking info's
            // position score.
            gameOverResults.positionScore = Custom.ToInt32(playerInfo.GetPosScore());
        }

        if (isGameOver)
        {
            gameOverResults.AddNode(ref gameOverResults.positionScore, ref gameOverResults.positionPts, "POSITION", Custom.ToPosScore);
        }

        #endregion


        #region Round
        if (roundFinished)
        {
            // The row is scored as one round, then its displayed score is replaced by the count of
            // finished rounds.
            ResultNode roundNode = results.CalculatePts(ref results.rounds, ref results.roundsPts, 1, GameManager.Instance.ptsPerRoundFinished, "ROUND BONUS", Custom.ToStringFormat);
            roundNode.score = playerInfo.GetFinishedRounds().ToString();
            gameOverResults.roundsPts += results.roundsPts;
        }
        else
        {
            // At game over the report shows the total number of finished rounds.
            gameOverResults.rounds = playerInfo.GetFinishedRounds();

            gameOverResults.AddNode(ref gameOverResults.rounds, ref gameOverResults.roundsPts, "ROUNDS", Custom.ToStringFormat);
        }
        #endregion

        if (roundFinished)
        {
            #region Cup
            this.results.wonCup = false;
            // Positions 1, 2 and 3 add a gold, silver or bronze cup to both the round and game cup
            // lists.
            if (results.positionScore == 1)
            {
                results.cups.Add(CupType.Gold);
                gameOverResults.cups.Add(CupType.Gold);
                results.wonCup = true;
            }
            else if (results.positionScore == 2)
            {
                results.cups.Add(CupType.Silver);
                gameOverResults.cups.Add(CupType.Silver);
                results.wonCup = true;
            }
            else if (results.positionScore == 3)
            {
                results.cups.Add(CupType.Bronz);
                gameOverResults.cups.Add(CupType.Bronz);
                results.wonCup = true;
            }
            #endregion

            // Totals are computed before the round achievements read the cup counts.
            results.TotalPts();
            CheckAchievement(AchievementCheckTime.RoundFinish, Parameter.Cups, results.totalCups);
            CheckAchievement(AchievementCheckTime.RoundFinish, Parameter.GoldCup, results.totalGoldCups);
            CheckAchievement(AchievementCheckTime.RoundFinish, Parameter.SilverCup, results.totalSilverCups);
            CheckAchievement(AchievementCheckTime.RoundFinish, Parameter.BronzeCup, results.totalBronzeCups);
            CheckAchievement(AchievementCheckTime.RoundFinish, Parameter.TotalDrift, results.driftScore);
            // FinishedRounds gets rounds + 1 and CurrentRound gets rounds.
            CheckAchievement(AchievementCheckTime.RoundFinish, Parameter.FinishedRounds, results.rounds + 1);
            CheckAchievement(AchievementCheckTime.RoundFinish, Parameter.Revive, results.revives);
            CheckAchievement(AchievementCheckTime.RoundFinish, Parameter.CurrentRound, results.rounds);
            CheckAchievement(AchievementCheckTime.RoundFinish, Parameter.ExtendedTime, results.extendedTimeScore);
            CheckAchievement(AchievementCheckTime.RoundFinish, Parameter.Distance, results.distanceScore);
        }

        if (isGameOver)
        {

            // The bonus rounds row takes the points that CalculateBonusResults added up.
            gameOverResults.playedBonusLevels = playerInfo.bonusFinished;

            gameOverResults.AddNode(ref gameOverResults.playedBonusLevels, ref gameOverResults.totalBonusPts, "BONUS ROUNDS", Custom.ToStringFormat);

            gameOverResults.TotalPts();
            gameOverResults.Pts2Money(GameManager.Instance.moneyPerPts);

            // Points are converted to money with moneyPerPts and credited before the hi scores are
            // saved.
            GameManager.Instance.UpdateMoney(gameOverResults.totalMoney, PriceType.Money, Operation.Add);


            gameOverResults.isHiScore = CalculateHiScores();

            // results is replaced by a new LevelResults built from gameOverResults, so later
            // readers of results get the game totals.
            results = new LevelResults(gameOverResults);

            // Statistics are updated before the GameOver achievement checks read totals from
            // GameManager.Instance.statics.
            GameManager.Instance.UpdateStatics(GameManager.Instance.currentGameMode, GameManager.Instance.currentTrack.sceneName, results);
            CheckAchievement(AchievementCheckTime.GameOver, Parameter.Cups, GameManager.Instance.statics.GetTotalCups(GameManager.Instance.currentGameMode, string.Empty));
            CheckAchievement(AchievementCheckTime.GameOver, Parameter.Distance, GameManager.Instance.statics.GetTotalDistance(GameManager.Instance.currentGameMode, string.Empty));
            CheckAchievement(AchievementCheckTime.GameOver, Parameter.RuntimeDistance, playerInfo.distance);
            CheckAchievement(AchievementCheckTime.GameOver, Parameter.Overtake, GameManager.Instance.statics.GetTotalOvertake(GameManager.Instance.currentGameMode, string.Empty));
            try
            {
                FirebaseManager.Instance.GameOver(
                GameManager.Instance.currentGameMode.ToString(),
                GameManager.Instance.currentTrack.trackName,
                this.playerCar.vehicleId,
                gameOverResults.rounds,
                gameOverResults.distanceScore,
                this.playerCar.currentLevel,
                gameOverResults.totalMoney);
            }
            catch { }
        }
        else
        {

            #region Event log
            // Round analytics go in an empty catch, the same as the other analytics calls.
            try
            {
                FirebaseManager.Instance.RoundFinished(
                GameManager.Instance.currentGameMode.ToString(),
                GameManager.Instance.currentTrack.trackName,
                this.playerCar.vehicleId,
                results.rounds,
                results.distanceScore,
                this.playerCar.currentLevel,
                results.totalPts);
            }
            catch { }
            #endregion
        }
    }

    /// <summary>
    /// Builds the final game-over results through the game-over path of CalculateRoundResults.
    /// </summary>
    void CalculateGameResults()
    {
        CalculateRoundResults(false);
    }

    /// <summary>
    /// Maps a score type to the game total that is compared with hi scores; any other type gives 0.
    /// </summary>
    long GetScoreTypeResult(ScoreType m_scoreType)
    {
        switch (m_scoreType)
        {
            case ScoreType.Distance:
                return gameOverResults.distanceScore;
            case ScoreType.Drift:
                return gameOverResults.driftScore;
            case ScoreType.Overtake:
                return gameOverResults.overtakeScore;
            case ScoreType.TimeTrial:
                return gameOverResults.timeScore;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Compares each score type's game total with the stored hi score for this track, saves the
    /// ones that improved and returns whether the main type (Distance) improved. Only that type is
    /// submitted to a leaderboard.
    /// </summary>
    bool CalculateHiScores()
    {
        // Default missions keep no hi scores and save nothing.
        if (playerInfo.mainMission.missionType == MissionType.Default)
            return false;

        ScoreType mainType = ScoreType.Distance;
        bool isAnyHiScore = false;

        // Goes through every ScoreType value in declaration order.
        for (int sc = 0; sc < System.Enum.GetNames(typeof(ScoreType)).Length; sc++)
        {
            ScoreType type = (ScoreType)System.Enum.GetValues(typeof(ScoreType)).GetValue(sc);
            bool hiScored = false;

            UserHiScore hiScore = GameManager.Instance.GetUserHiScore(GameManager.Instance.levelTrackName, type);

            long userScore = GetScoreTypeResult(type);
            if (hiScore == null)
            {
                // With no stored score, any positive score becomes the first hi score.
                hiScored = userScore > 0;
                if (hiScored)
                    GameManager.Instance.AddHiScore(GameManager.Instance.levelTrackName, type, userScore);
            }
            else
            {
                // Time trial is better when lower: a stored 90 is beaten by 75 but not by 0; all
                // other types need a higher score.
                if (type.Equals(ScoreType.TimeTrial))
                    hiScored = userScore > 0 && userScore < hiScore.score;
                else
                    hiScored = userScore > hiScore.score;


                if (hiScored)
                {
                    hiScore.score = userScore;
                    GameManager.Instance.UpdateHiScore(hiScore);
                }
            }


            // mainType is set to Distance above and never changed, so only a Distance hi score
            // sets the return value and goes to a leaderboard.
            if (type == mainType)
            {
                if (hiScored)
                {
                    isAnyHiScore = true;
                    System.Type mode = null;
                    string trackName = string.Empty;
                    if (!type.Equals(ScoreType.Overtake) || !type.Equals(ScoreType.Drift))
                    {
                        mode = GameManager.Instance.currentGameMode;
                        trackName = GameManager.Instance.levelTrackName;
                    }

                    // If no matching leaderboard is found, nothing is submitted.
                    Leaderboard leaderboard = GameManager.Instance.SelectLeaderboard(mode, type, trackName);
                    if (leaderboard != null)
                    {
                        GameManager.Instance.gameServices.SubmitScore(userScore, leaderboard.leaderboardId, false);
                    }

                }
            }
        }

        // Saved once after the loop, covering every score type that changed.
        GameManager.Instance.SaveLocalHiScores();

        return isAnyHiScore;
    }

    /// <summary>
    /// Reports the game's distance total, converted with Custom.ToUInt32.
    /// </summary>
    public long GetLevelScore()
    {
        return Custom.ToUInt32( gameOverResults.distanceScore);
    }
    #endregion

    /// <summary>
    /// The player can continue when a rewarded video can be shown or when they can pay the
    /// try-again price.
    /// </summary>
    bool canContinuePlaying
    {
        get
        {
            if (AdManager.Instance != null && AdManager.Instance.willShowRewardedVideo)
            {
                return true;
            }
            else
            {
                PriceGroup p = CalculateTryAgainPrice();
                return GameManager.Instance.finance.HasAmount(p.type, p.amount);
            }
        }
    }
    /// <summary>
    /// Watches the level after a 1 second delay. In Timeout it waits for the car to go below speed
    /// 1, locks input, stops the car and then ends the bonus stage, offers a continue or finishes
    /// the game; in GameOver it just exits.
    /// </summary>
    IEnumerator CustomUpdate()
    {
        yield return Yielders.Get(1f);
        bool canWait = false;
        while (!canWait)
        {
            if (levelState == LevelState.Timeout)
            {
                // Speed must drop below 1 before anything happens, so the car is never frozen at
                // speed.
                if (CachedComponents.Instance.vehicleController.currentVelocityMagnitude < 1f)
                {
                    canWait = true;
                    // Input is locked first, and the car is stopped completely one second later.
                    CachedComponents.Instance.vehicleController.LockInputs(true);

                    yield return Yielders.Get(1f);

                    CachedComponents.Instance.vehicleController.StopVehicle(true);

                    CachedComponents.Instance.playerTrackingInfo.OvertakeComboFinished();

                    // A bonus stage timeout never offers a continue.
                    if (isBonusStage)
                    {
                        BonusRoundTimeout();
                        StopCoroutine("CustomUpdate");
                        yield break;
                    }
                    // Only survival missions can continue; the time-up UI is shown only if
                    // canContinuePlaying allows it.
                    if (GameManager.Instance.HasSurvivalMission())
                    {
                        if (canContinuePlaying)
                        {
                            LevelUIs.Instance.TimeUp();
                        }
                        else
                        {
                            GameFinished();
                        }
                    }
                    else
                    {
                        GameFinished();
                    }
                    StopCoroutine("CustomUpdate");
                    yield break;

                }
                yield return null;
            }
            else if (levelState == LevelState.GameOver)
            {
                canWait = true;
                StopCoroutine("CustomUpdate");
                yield break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Called when a free continue is not taken: a player who cannot pay the try-again price gets
    /// GameFinished, otherwise the UI switches to the paid option.
    /// </summary>
    public void SwitchContinueToPayable()
    {
        Debug.Log("SwitchContinueToPayable");
        #region Price Default
        PriceGroup p = CalculateTryAgainPrice();
        bool hasExtraTimePrice = GameManager.Instance.finance.HasAmount(p.type, p.amount);

        if (hasExtraTimePrice == false)
        {
            GameFinished();
        }
        else
        {
            LevelUIs.Instance.ChangeTryAgainPurchaseMode();
        }
        #endregion
    }
    /// <summary>
    /// Revives the player with extra time, refreshes the car and restarts the countdown, then
    /// starts the timeout watcher again.
    /// </summary>
    public void ContinueGame()
    {
        // Computed before the change to Ready while the state is still Timeout, so it uses the
        // first list entry plus maxAccelTime, the same time that priced the continue.
        float extraTime = CalculateSurvivalExtraTime();
        playerInfo.Revive(extraTime);
        CachedComponents.Instance.vehicleRefresh.PlayerRefresh();
        ChangeLevelState(LevelState.Ready);
        LevelUIs.Instance.ShowCounter();
        StartCoroutine("CustomUpdate");
    }

    /// <summary>
    /// Charges the try-again price and, for survival missions, continues the game; a player who
    /// cannot pay gets GameFinished.
    /// </summary>
    public void TryAgain()
    {
        #region Price Default
        PriceGroup p = CalculateTryAgainPrice();

        bool hasExtraTimePrice = GameManager.Instance.finance.HasAmount(p.type, p.amount);

        if (hasExtraTimePrice == false)
        {
            GameFinished();
            return;
        }

        // Money is taken before ContinueGame changes the state.
        GameManager.Instance.UpdateMoney(p.amount, p.type, Operation.Sub);
        #endregion

        if (GameManager.Instance.HasSurvivalMission())
        {
            ContinueGame();

            try
            {
                FirebaseManager.Instance.Revive(
                GameManager.Instance.currentGameMode.ToString(),
                GameManager.Instance.currentTrack.trackName.ToString(),
                this.playerCar.vehicleId,
                this.playerCar.currentLevel, p.amount, playerInfo.GetCurrentRound());
            }
            catch { }
        }
    }
    /// <summary>
    /// Adds extra time for reaching a checkpoint; showTime false skips the on-screen time display.
    /// </summary>
    public void PassCheckpoint(bool showTime = true)
    {
        Debug.Log("+++ PassCheckpoint(Boolean) : Void");
        float extraTime = CalculateSurvivalExtraTime();
        playerInfo.PassCheckpoint(extraTime);
        if (showTime)
            LevelUIs.Instance.PassCheckpoint(extraTime);
    }

    /// <summary>
    /// A price is only set during Timeout with a survival mission; otherwise the default PriceGroup
    /// is returned.
    /// </summary>
    public PriceGroup CalculateTryAgainPrice()
    {
        PriceGroup tryAgainPrice = new PriceGroup();

        // Example: 15.5 seconds of extra time at a waypointTimePrice of 10 costs 155 money,
        // rounded up.
        if (levelState.Equals(LevelState.Timeout))
        {
            if (GameManager.Instance.HasSurvivalMission())
            {
                float extraTime = CalculateSurvivalExtraTime();
                tryAgainPrice.amount = Mathf.CeilToInt(extraTime * GameManager.Instance.waypointTimePrice);
                tryAgainPrice.type = PriceType.Money;
            }
        }

        return tryAgainPrice;
    }

    /// <summary>
    /// Grants time to reach the next checkpoint: waypoints to go times seconds per waypoint, plus
    /// maxAccelTime after a timeout, and never less than 10 seconds.
    /// </summary>
    public float CalculateSurvivalExtraTime()
    {
        CheckpointTrigger currCheckpoint = CachedComponents.Instance.GetCurrentCheckpoint();
        #region Hooray
        int rounds = playerInfo.GetFinishedRounds();

        // Normally the index is the number of finished rounds, capped at the last list entry; a
        // timeout always uses entry 0.
        int maxTimePerWaypointListInd = rounds;
        if (levelState == LevelState.Timeout)
            maxTimePerWaypointListInd = 0;
        else if (maxTimePerWaypoint.Count <= rounds)
            maxTimePerWaypointListInd = maxTimePerWaypoint.Count - 1;

        // The per-waypoint time is scaled by the current checkpoint's roundSureYuzdesi; a result
        // of 0 or less becomes 1 second.
        float maxTimePerWaypointSeconds = maxTimePerWaypoint[maxTimePerWaypointListInd] * currCheckpoint.roundSureYuzdesi;
        if (maxTimePerWaypointSeconds <= 0)
        {
            maxTimePerWaypointSeconds = 1;
        }
        float maxAccelTimeSeconds = maxAccelTime; ;

        int targetWaypointInd = CachedComponents.Instance.GetNextCheckpointWaypointInd();

        int waypointCount = 0;
        // On a loop track a target index below the current one wraps past the end of the waypoint
        // array; otherwise the absolute index distance is used.
        if (GameManager.Instance.isLoopTrack)
        {
            if (targetWaypointInd < playerInfo.currentWaypointInd)
            {
                // Example: 50 waypoints, current 45, target 5 gives 49 - 45 + 5 = 9 waypoints.
                waypointCount = CachedComponents.Instance.waypoints.Length - 1 - playerInfo.currentWaypointInd + targetWaypointInd;
            }
            else
            {
                waypointCount = targetWaypointInd - playerInfo.currentWaypointInd;
            }
        }
        else
        {
            waypointCount = Mathf.Abs(targetWaypointInd - playerInfo.currentWaypointInd);
        }
        // A zero count, such as standing on the target waypoint, is treated as 2 waypoints.
        if (waypointCount <= 0)
        {
            waypointCount = 2;
        }
        // Example: 9 waypoints at 1.2 seconds gives 10.8; after a timeout with entry 1.5 it is
        // 13.5 plus 2 seconds of maxAccelTime, which makes 15.5.
        float extraTime = waypointCount * maxTimePerWaypointSeconds;

        if (levelState == LevelState.Timeout)
        {
            extraTime += maxAccelTimeSeconds;
        }

        #endregion

        // Any result under 10 seconds is raised to 10.
        if (extraTime < 10f)
        {
            extraTime = 10f;
        }
        return extraTime;
    }


    #region LevelChange
    /// <summary>
    /// Starts a new round through the full Initialize sequence of ChangeLevelState.
    /// </summary>
    public void InitializeLevelAction()
    {
        ChangeLevelState(LevelState.Initialize);
    }
    #endregion
}
