/*
 * Tracks one car's race progress every frame: horizontal distance driven, waypoint and lap
 * indices, lap time, the countdown timer, drift grading, overtake combos and wrong-way detection.
 * Awake sorts the car into player or AI by tag, resets state and caches components. For the
 * player, level state events rebuild the missions and pick the countdown multiplier. Update runs
 * the full set of checks only while the level is Started, and on timeout it only adds distance.
 * Scores live in ReferenceContainer<float> holders that missions are bound to by
 * ChooseMissionScoreRef, while waypoint, lap, checkpoint and overtake events arrive through the
 * public methods and change LevelManager's state.
 */
using UnityEngine;

// simple class used to tell us how many waypoints this car has passed
[RequireComponent(typeof(RefreshCar))]
public class TrackingCarInfo : MonoBehaviour
{
    /// <summary>
    /// Set to this GameObject in CacheComponents, which skips its work when the component is
    /// disabled.
    /// </summary>
    [HideInInspector] public GameObject self;
    [HideInInspector] public string trackerName;

    /// <summary>
    /// Filled from the GameObject tag in DetectPlayer; every isPlayer check reads it.
    /// </summary>
    public RacerType racer;

    Transform myTransform;
    string carId;
    Collider myCollider;
    /// <summary>
    /// Holds the layer number of the first child collider's GameObject, taken in CacheComponents,
    /// not a bit mask.
    /// </summary>
    int orgLayerMask;

    Transform radarObj;
    Rigidbody m_rigidbody;
    VehicleController vehicleController;
    VehicleAIControl aiController;
    RefreshCar refreshBehaviour;

    /// <summary>
    /// Scales how fast CountDown drains the timer; GetTimerMultiplier sets it for the player.
    /// </summary>
    [SerializeField]
    float counterMultiplier = 1;

    /// <summary>
    /// AI cars add one on every lap trigger; for the player RoundTriggered adds laps only when
    /// canRoundTrigger allows it.
    /// </summary>
    public int laps;

    /// <summary>
    /// Sum of earlier rounds' distances, added by SetRoundScores when a round ends.
    /// </summary>
    public float totalDistance;
    /// <summary>
    /// Round results that Update copies from the live scores while roundBitti is set and zeroes
    /// otherwise.
    /// </summary>
    public int roundExtendedTime, roundDrift, roundOvertakeScore, roundOvertakePts, roundPosition;

    BoxCollider lapTriggerCollider;

    [SerializeField]
    private int crashes;
    public int revives;

    // Values for progress calculation:
    public int latestWaypointInd, currentWaypointInd, nextPointInd;
    /// <summary>
    /// Unrounded running total; distanceRef gets the rounded copy.
    /// </summary>
    float distanceTravelled;     // Used for calculating race position / progress
    Vector3 lastPosition;        // ^
    /// <summary>
    /// Squared distance, set by CalculatePosition.
    /// </summary>
    [HideInInspector] public float distanceToNextPoint;

    /// <summary>
    /// Set when a round ends: last lap passed, bonus round finished, or bonus timeout.
    /// </summary>
    public bool roundBitti;
    [HideInInspector] public int perfect, outstanding, excellent;
    /// <summary>
    /// Drift points gathered during the current drift, cleared by DriftEnded.
    /// </summary>
    [HideInInspector] public float hits;
    public int roundFinished, bonusFinished;
    public int bonusScore;

    /// <summary>
    /// Shared holders that missions point at, so a mission reads live values without copying them.
    /// </summary>
    public ReferenceContainer<float> countDownTimerRef = new ReferenceContainer<float>(0);
    public ReferenceContainer<float> lapTimerRef = new ReferenceContainer<float>(0);
    public ReferenceContainer<float> driftPointRef = new ReferenceContainer<float>(0);
    public ReferenceContainer<float> overtakeRef = new ReferenceContainer<float>(0);
    public ReferenceContainer<float> bestLapTimeRef = new ReferenceContainer<float>(0);
    public ReferenceContainer<float> distanceRef = new ReferenceContainer<float>(0);
    public ReferenceContainer<float> posRef = new ReferenceContainer<float>(0);

    // Overtaking variables
    bool hasOvertakeMission;

    int overtakePts;
    int overtakeCombos;
    float overtakeTimer;
    bool isInOvertakeCombo;
    /// <summary>
    /// Makes the "combo ending" UI warning fire only once per combo.
    /// </summary>
    bool willFinishedEffectOk;

    public bool raceFinishedForPlayer;

    /// <summary>
    /// Timer uses the countdown alone, Lap uses no countdown, and Both (survival) uses the
    /// countdown with laps.
    /// </summary>
    enum MissionCompleteType { Timer, Lap, Both }
    [SerializeField]
    MissionCompleteType missionCompleteType;

    public PlayerMission mainMission = new PlayerMission();
    public PlayerMission[] playerMissions;
    float levelDriftPoint;

    // Wrong way variables
    float wrongWayTimer;
    bool isWrongWay;
    public bool goingToWrongWay;

    /// <summary>
    /// Blocks a second lap count from one crossing; SetWaypoint arms it again.
    /// </summary>
    public bool canRoundTrigger = true;

    /// <summary>
    /// Acts only after the round ends: adds this round's distance to the total and keeps the
    /// leftover countdown rounded up, e.g. 12.3 s gives 13.
    /// </summary>
    void SetRoundScores()
    {
        if (roundBitti)
        {
            roundFinished++;
            totalDistance += distance;
            roundExtendedTime = Mathf.CeilToInt(countDownTimer);
        }
    }

    #region References

    public float countDownTimer
    {
        get { return countDownTimerRef.Value; }
    }

    public float lapTimer
    {
        get { return lapTimerRef.Value; }
    }

    public float driftPoint
    {
        get { return driftPointRef.Value; }
    }

    float overtakes
    {
        get { return overtakeRef.Value; }
    }

    public float bestLapTime
    {
        get { return bestLapTimeRef.Value; }
    }

    public float distance
    {
        get { return distanceRef.Value; }
    }

    float pos
    {
        get { return posRef.Value; }
    }

    float waitForOvertakeComboTime
    {
        get { return LevelManager.Instance.waitForOvertakeComboTime; }
    }

    #endregion References

    bool raceStartedForPlayer
    {
        get { return LevelManager.Instance.levelState.Equals(LevelState.Started); }
    }

    LevelState levelState
    {
        get { return LevelManager.Instance.levelState; }
    }

    /// <summary>
    /// DetectPlayer must run first, because Reset reads isPlayer and ends by putting the player
    /// last in position.
    /// </summary>
    void Awake()
    {
        DetectPlayer();
        Reset();
        NewGameStarted();
        CacheComponents();
    }

    void NewGameStarted()
    {
        totalDistance = 0;
        roundExtendedTime = roundDrift = roundOvertakeScore = roundOvertakePts = roundPosition = 0;
        roundBitti = false;
        totalDistance = 0;
        roundFinished = 0;
        bonusFinished = 0;
        bonusScore = 0;
    }

    /// <summary>
    /// Without a LevelManager nearly every method would fail, so the component turns itself off;
    /// only the player listens to level state events.
    /// </summary>
    void OnEnable()
    {
        if (LevelManager.Instance == null)
        {
            this.enabled = false;
            return;
        }

        if (isPlayer)
        {
            Delegates.OnLevelStateChanged += OnLevelStateChanged;
        }
    }

    /// <summary>
    /// Mirrors OnEnable so the handler does not stay registered after the component is disabled.
    /// </summary>
    void OnDisable()
    {
        if (isPlayer)
        {
            Delegates.OnLevelStateChanged -= OnLevelStateChanged;
        }
    }

    /// <summary>
    /// Initialize rebuilds missions and timers; Ready and BonusRoundFinished re-read the countdown
    /// multiplier.
    /// </summary>
    void OnLevelStateChanged(LevelState _state)
    {
        switch (_state)
        {
            case LevelState.Initialize:

                OnLevelInit();
                break;

            case LevelState.Ready:

                GetTimerMultiplier();
                break;

            case LevelState.BonusRoundFinished:

                GetTimerMultiplier();
                break;
        }
    }

    /// <summary>
    /// Bonus stages always drain at 1; otherwise the vehicle spec's value is used only when
    /// positive, and the previous value stays in place. A multiplier of 1.5 takes 1.5 s off per
    /// real second.
    /// </summary>
    void GetTimerMultiplier()
    {
        if (isPlayer)
        {
            if (LevelManager.Instance.isBonusStage)
            {
                counterMultiplier = 1;
            }
            else if (vehicleController.vehicleLevelSpec.timerMultiplier > 0)
            {
                counterMultiplier = vehicleController.vehicleLevelSpec.timerMultiplier;
            }
        }
    }

    void OnLevelInit()
    {
        // Reset runs before ModeSettings because it replaces the score holders that ModeSettings
        // then binds missions to.
        Reset();
        ModeSettings();

        hasOvertakeMission = GameManager.Instance.HasOvertakeMission();
    }

    public void SetVehicleSpec(VehicleLevelSpec spec)
    {
        levelDriftPoint = spec.driftPoint;
    }

    void CacheComponents()
    {
        if (!enabled) return;

        m_rigidbody = GetComponent<Rigidbody>();
        self = this.gameObject;
        myTransform = transform;
        myCollider = GetComponentInChildren<Collider>();
        orgLayerMask = myCollider.gameObject.layer;
    }

    /// <summary>
    /// Replaces every ReferenceContainer with a fresh one, so missions bound earlier keep pointing
    /// at the old holders until ChooseMissionScoreRef runs again.
    /// </summary>
    void Reset()
    {
        roundBitti = false;
        bonusScore = 0;
        revives = 0;
        crashes = 0;
        hits = 0;
        perfect = excellent = outstanding = 0;
        // AI lap counts survive a reset; only the player's are zeroed.
        if (isPlayer) laps = 0;
        lastPosition = transform.position;
        distanceTravelled = 0;
        distanceToNextPoint = 0;

        overtakeCombos = 0;
        overtakePts = 0;
        overtakeTimer = 0;
        isInOvertakeCombo = false;
        willFinishedEffectOk = false;

        canRoundTrigger = true;

        distanceRef = new ReferenceContainer<float>(0);
        countDownTimerRef = new ReferenceContainer<float>(0);
        lapTimerRef = new ReferenceContainer<float>(0);
        driftPointRef = new ReferenceContainer<float>(0);
        overtakeRef = new ReferenceContainer<float>(0);
        bestLapTimeRef = new ReferenceContainer<float>(0);
        posRef = new ReferenceContainer<float>(0);

        if (isPlayer && AIManager.Instance != null)
        {
            // The player starts behind every AI car: with toplamAISayisi 5 the position is 6.
            posRef.Value = AIManager.Instance.toplamAISayisi + 1;
        }
    }

    /// <summary>
    /// Types not listed keep whatever playerScore they already had.
    /// </summary>
    PlayerMission ChooseMissionScoreRef(PlayerMission _mission)
    {
        if (_mission.missionType == MissionType.Overtake)
        {
            _mission.playerScore = overtakeRef;
        }
        else if (_mission.missionType == MissionType.Drift)
        {
            _mission.playerScore = driftPointRef;
        }
        else if (_mission.missionType == MissionType.Distance)
        {
            _mission.playerScore = distanceRef;
        }
        else if (_mission.missionType == MissionType.TimeTrial)
        {
            _mission.playerScore = bestLapTimeRef;
        }
        else if (_mission.missionType == MissionType.Position)
        {
            _mission.playerScore = posRef;
        }

        return _mission;
    }

    /// <summary>
    /// An object with neither tag keeps the default racer value and caches no controller.
    /// </summary>
    void DetectPlayer()
    {
        if (tag == "Player")
        {
            racer = RacerType.Player;
            vehicleController = GetComponent<VehicleController>();
        }
        else if (tag == "AI")
        {
            aiController = GetComponent<VehicleAIControl>();
            racer = RacerType.AI;
        }

        refreshBehaviour = GetComponent<RefreshCar>();
    }

    void ModeSettings()
    {
        // Each level mission is copied, so progress is kept per car and the level's own missions
        // stay unchanged.
        playerMissions = new PlayerMission[LevelManager.Instance.missions.Length];
        for (int i = 0; i < LevelManager.Instance.missions.Length; i++)
        {
            playerMissions[i] = new PlayerMission();
            playerMissions[i].CopyMission(LevelManager.Instance.missions[i]);

            playerMissions[i] = ChooseMissionScoreRef(playerMissions[i]);
        }

        if (playerMissions.Length > 0)
        {
            // The main mission is the same object as the first entry, so it shares that entry's
            // bound score.
            mainMission = playerMissions[0];
        }
        else
        {
            mainMission = new PlayerMission();
        }

        // Survival needs both timer and laps; a plain countdown needs only the timer; otherwise
        // the timer is zeroed and laps decide.
        if (GameManager.Instance.HasSurvivalMission())
        {
            missionCompleteType = MissionCompleteType.Both;
            countDownTimerRef.Value = LevelManager.Instance.countDownTimer;
        }
        else if (GameManager.Instance.HasCountDownTimer())
        {
            missionCompleteType = MissionCompleteType.Timer;
            countDownTimerRef.Value = LevelManager.Instance.countDownTimer;
        }
        else
        {
            missionCompleteType = MissionCompleteType.Lap;
            countDownTimerRef.Value = 0;
        }
    }

    void CalculateDistance()
    {
        #region Karakter değiştirenlerin sp'de 0 gözükmesi bug'ı için
        // For the player, lastPosition is moved along while refreshing, outside play or in a bonus
        // stage, so those moves add no distance.
        if (isPlayer)
        {
            if (isPlayerRefreshing || !LevelManager.Instance.isPlayingState || LevelManager.Instance.isBonusStage)
            {
                lastPosition = myTransform.position;
            }
        }
        #endregion

        // Height is dropped so only ground-plane movement counts: moving from (0,5,0) to (3,9,4)
        // adds 5.
        Vector3 position = new Vector3(myTransform.position.x, 0, myTransform.position.z);
        Vector3 lastPos = new Vector3(lastPosition.x, 0, lastPosition.z);
        float stepLength = (position - lastPos).sqrMagnitude;
        stepLength = Mathf.Sqrt(stepLength);

        distanceTravelled += stepLength;
        lastPosition = myTransform.position;

        // Stored rounded and capped at 1e8 so the shown and reported value stays bounded.
        distanceRef.Value = Mathf.Round(distanceTravelled);
        if (distanceRef.Value > 1e8f)
        {
            distanceRef.Value = 1e8f;
        }

        // Achievements see this round's distance plus earlier rounds'.
        LevelManager.Instance.CheckAchievement(AchievementCheckTime.Runtime, Parameter.Distance, GetRoundDistanceScore());
    }

    void CalculateTotalTime()
    {
        if (raceFinishedForPlayer)
        {
            return;
        }

        lapTimerRef.Value += Time.deltaTime;
    }

    void CalculatePosition()
    {
        // Wraps past the last waypoint: with 10 waypoints, current 9 gives next 0.
        nextPointInd = currentWaypointInd + 1;
        if (nextPointInd >= CachedComponents.Instance.waypoints.Length)
        {
            nextPointInd = 0;
        }

        Transform nextWp = CachedComponents.Instance.waypoints[nextPointInd];
        // The waypoint is moved into the car's local space and its squared length is kept, so no
        // square root is taken.
        Vector3 nextPoint = myTransform.InverseTransformPoint(nextWp.position);
        distanceToNextPoint = nextPoint.sqrMagnitude;
    }

    bool shouldCheckCountDownTimer
    {
        get { return missionCompleteType.Equals(MissionCompleteType.Timer) || missionCompleteType.Equals(MissionCompleteType.Both); }
    }

    /// <summary>
    /// Runs only in Timer or Both mode and never lets the timer go below zero.
    /// </summary>
    void CountDown()
    {
        if (shouldCheckCountDownTimer)
        {
            countDownTimerRef.Value -= Time.deltaTime * counterMultiplier;

            if (countDownTimer < 0)
            {
                countDownTimerRef.Value = 0;
            }
        }
    }

    void CheckIfTimeUp()
    {
        if (isPlayer && shouldCheckCountDownTimer)
        {
            if (countDownTimer <= 0)
            {
                AudioController.Instance.TimeAlert(false);
                // The state guard lets the timeout switch happen once, not on every later frame at
                // zero.
                if (!levelState.Equals(LevelState.Timeout)
                    && !levelState.Equals(LevelState.GameOver)
                    && !levelState.Equals(LevelState.RoundFinished))
                {
                    LevelUIs.Instance.WrongWay(false);

                    if (!LevelManager.Instance.isBonusStage)
                    {
                        // Outside bonus stages the open overtake combo timer is advanced once
                        // more; in a bonus stage timing out ends the round.
                        CheckOvertakes();
                    }
                    else
                    {
                        roundBitti = true;
                    }

                    LevelManager.Instance.ChangeLevelState(LevelState.Timeout);
                }
            }
            else
            {
                // The alert sound plays only in the last four seconds.
                if (countDownTimer < 4f)
                {
                    AudioController.Instance.TimeAlert(true);
                }
                else
                {
                    AudioController.Instance.TimeAlert(false);
                }
            }
        }
    }

    public void GameOver()
    {
        // Works only once per race: later calls find raceFinishedForPlayer already set.
        if (isPlayer && !raceFinishedForPlayer)
        {
            LevelUIs.Instance.WrongWay(false);
            raceFinishedForPlayer = true;

            Custom.DebugLog("### TrackingCarInfo GameOver() ###");
        }
    }

    /// <summary>
    /// The main mission is also in playerMissions, so it is checked twice per frame.
    /// </summary>
    void CheckMissions()
    {
        if (isPlayer)
        {
            mainMission.CheckIsCompleted();
            for (int i = 0; i < playerMissions.Length; i++)
            {
                playerMissions[i].CheckIsCompleted();
            }
        }
    }

    void CheckWrongWay()
    {
        // After the round ends the warning is hidden and no wrong-way check runs.
        if (levelState.Equals(LevelState.RoundFinished)
           || levelState.Equals(LevelState.GameOver)
           || levelState.Equals(LevelState.Timeout))
        {
            if (isPlayer) LevelUIs.Instance.WrongWay(false);
            return;
        }

        // This holds the angle in degrees between the car and the waypoint's direction.
        float angle = Vector3.Angle(myTransform.forward, CachedComponents.Instance.GetWaypoint(currentWaypointInd).forward);

        // Wrong way means moving faster than 2 units/s (squared speed above 4) while facing more
        // than 100 degrees away from the current waypoint's direction.
        isWrongWay = (m_rigidbody.velocity.sqrMagnitude > 4) && (angle > 100);

        if (!isWrongWay)
        {
            goingToWrongWay = false;
            if (isPlayer) LevelUIs.Instance.WrongWay(false);
            wrongWayTimer = 0;
        }
        else
        {
            wrongWayTimer += Time.deltaTime;

            // After 2 s the player is warned and any overtake combo is closed.
            if (wrongWayTimer >= 2 && isPlayer)
            {
                OvertakeComboFinished();

                goingToWrongWay = true;

                LevelUIs.Instance.WrongWay(true);
            }

            // After 2.5 s any car, AI included, is refreshed onto the track and the timer starts
            // over.
            if (wrongWayTimer > 2.5f)
            {
                if (isPlayer) LevelUIs.Instance.WrongWay(true);
                goingToWrongWay = false;
                refreshBehaviour.RefreshVehicle();

                isWrongWay = false;
                wrongWayTimer = 0;
            }
        }
    }

    void CheckOvertakes()
    {
        if (isPlayer && isInOvertakeCombo)
        {
            // Halfway through the combo wait the warning shows once; at the full wait the combo
            // closes and its points are added.
            overtakeTimer += Time.deltaTime;
            if (overtakeTimer >= waitForOvertakeComboTime)
            {
                OvertakeComboFinished();
            }
            else if (!willFinishedEffectOk
                     && overtakeTimer >= waitForOvertakeComboTime * 0.5f)
            {
                willFinishedEffectOk = true;
                LevelUIs.Instance.OvertakeWillFinished();
            }
        }
    }

    public bool isPlayer
    {
        get { return racer == RacerType.Player; }
    }

    bool isTimeUp
    {
        get { return isPlayer && levelState.Equals(LevelState.Timeout); }
    }

    bool onInitMode
    {
        get { return levelState.Equals(LevelState.Initialize); }
    }

    /// <summary>
    /// The round snapshot is taken before the state checks so it updates even when the later steps
    /// return early.
    /// </summary>
    void Update()
    {
        if (isPlayer && !LevelManager.Instance.isPlayingState)
        {
            lastPosition = myTransform.position;
        }

        raceFinishedForPlayer = false;

        if (!enabled)
        {
            return;
        }

        if (roundBitti)
        {
            roundPosition = Custom.ToInt32(pos);
            roundDrift = Custom.ToInt32(driftPoint);
            roundOvertakePts = overtakePts;
            roundOvertakeScore = Custom.ToInt32(overtakes);
        }
        else
        {
            roundPosition = roundDrift = roundOvertakePts = roundOvertakeScore = 0;
        }

        // During Initialize only lastPosition follows the car, so the first counted step starts
        // from where the race begins.
        if (onInitMode)
        {
            lastPosition = myTransform.position;
            return;
        }

        if (isTimeUp)
        {
            CalculateDistance();
            return;
        }

        if (!raceStartedForPlayer)
        {
            return;
        }

        if (raceFinishedForPlayer)
        {
            return;
        }

        CheckWrongWay();

        CheckMissions();

        CheckIfTimeUp();

        CalculateTotalTime();

        CountDown();

        // Bonus stages skip distance, waypoint position, overtakes and runtime achievements.
        if (!LevelManager.Instance.isBonusStage)
        {
            CalculateDistance();

            CalculatePosition();

            CheckOvertakes();

            CheckRuntimeAchievements();
        }
    }

    /// <summary>
    /// Each call adds the level's drift value given by SetVehicleSpec.
    /// </summary>
    public void Drifting()
    {
        hits += levelDriftPoint;
    }

    public void DriftEnded(bool failed) // Called at the end of drifts
    {
        // A failed drift throws away its points without grading.
        if (failed)
        {
            hits = 0;
            return;
        }

        // Thresholds are checked from highest to lowest, so each drift earns at most one grade.
        if (hits >= GameManager.Instance.outstandingLimit)
        {
            outstanding++;
        }
        else if (hits >= GameManager.Instance.excelentLimit)
        {
            excellent++;
        }
        else if (hits >= GameManager.Instance.perfectLimit)
        {
            perfect++;
        }

        driftPointRef.Value += hits;

        if (isPlayer && LevelManager.Instance.isPlayingState)
        {
            LevelManager.Instance.CheckAchievement(AchievementCheckTime.Runtime, Parameter.RuntimeDrift, hits);
            LevelManager.Instance.CheckAchievement(AchievementCheckTime.Runtime, Parameter.TotalDrift, driftPointRef.Value);
        }

        hits = 0;
    }

    public void Crashed()
    {
        crashes++;
    }

    // This is used by the waypoint script to tell us which waypoint we most recently passed when we enter its collider
    public void SetWaypoint(int currentInd, int prevInd)
    {
        // latestWaypointInd moves only when the car comes from the expected previous waypoint, so
        // skipping or reversing leaves it in place.
        currentWaypointInd = currentInd;
        if (latestWaypointInd == prevInd)
        {
            latestWaypointInd = currentInd;
        }

        // The lap trigger is armed again in Ready or when the car reaches the middle waypoint,
        // e.g. index 10 of 20.
        if (!canRoundTrigger)
        {
            canRoundTrigger = (levelState == LevelState.Ready)
                              || (latestWaypointInd == CachedComponents.Instance.waypoints.Length / 2);
        }
    }

    public void BonusRoundStarted()
    {
        // Starts the race on the first trigger in Ready and disarms it until a waypoint arms it
        // again.
        if (!canRoundTrigger)
        {
            return;
        }

        if (levelState == LevelState.Ready)
        {
            LevelManager.Instance.ChangeLevelState(LevelState.Started);

            canRoundTrigger = false;
        }
    }

    // This is a simple method, that gets called by the lapTrigger script, to tell us that we've done a full lap
    public void RoundTriggered()
    {
        if (!isPlayer)
        {
            laps++;
            return;
        }

        if (!canRoundTrigger)
        {
            return;
        }

        canRoundTrigger = false;

        // The first crossing in Ready starts the race and counts lap 1 without timing it.
        if (laps == 0 && levelState == LevelState.Ready)
        {
            LevelManager.Instance.ChangeLevelState(LevelState.Started);

            laps++;
            AIManager.Instance.SetLap(laps);
            Delegates.OnLapTriggered?.Invoke(laps, LevelManager.Instance.lapCount);

            return;
        }

        laps++;

        CachedComponents.Instance.ResetCheckpoints();

        // A best time of 0 means none recorded yet, so the first timed lap is taken as it is.
        if (bestLapTime > 0)
        {
            bestLapTimeRef.Value = Mathf.Min(bestLapTime, lapTimer);
        }
        else
        {
            bestLapTimeRef.Value = lapTimer;
        }

        // With lapCount 3, the start crossing sets laps to 1 and the crossing that makes 4
        // finishes the race.
        if (laps > LevelManager.Instance.lapCount)
        {
            roundBitti = true;
            raceFinishedForPlayer = true;

            if (LevelManager.Instance.isBonusStage)
            {
                BonusRoundFinished();
            }
            else
            {
                lapTimerRef.Value = 0;
                OvertakeComboFinished();
                SetRoundScores();

                LevelManager.Instance.ChangeLevelState(LevelState.RoundFinished);
            }
        }
        else
        {
            AIManager.Instance.SetLap(laps);
            Delegates.OnLapTriggered?.Invoke(laps, LevelManager.Instance.lapCount);
        }
    }

    public void BonusRoundFinished()
    {
        Debug.Log("+++ TrackingCarInfo.BonusRoundFinished() : Void");
        roundBitti = true;
        lapTimerRef.Value = 0;
        raceFinishedForPlayer = true;
        LevelManager.Instance.ChangeLevelState(LevelState.BonusRoundFinished);
    }

    public void PassCheckpoint(float _time)
    {
        if (!enabled) return;

        if (!isPlayer) return;

        if (levelState.Equals(LevelState.GameOver)) return;

        // Added time during a timeout brings the race back to Started.
        if (isTimeUp)
        {
            countDownTimerRef.Value += _time;
            LevelManager.Instance.ChangeLevelState(LevelState.Started);
        }
        else
        {
            countDownTimerRef.Value += _time;
        }
    }

    public void Overtaked()
    {
        if (isPlayer)
        {
            // Position improves by one per overtake but never goes below 1.
            if (pos > 1)
            {
                posRef.Value -= 1;
            }

            overtakeTimer = 0;
            isInOvertakeCombo = true;
            willFinishedEffectOk = false;

            // Points for this overtake grow with the combo: with min 100 and inc 50 the third
            // overtake is 100 + 50*2 = 200.
            int _score = Mathf.RoundToInt(GameManager.Instance.overtakeMinPts
                                        + GameManager.Instance.overtakeIncPts * overtakeCombos);

            overtakeCombos++;

            overtakeRef.Value += 1;
            LevelUIs.Instance.Overtaked(overtakeCombos, _score);

            AudioController.Instance.Overtaked(true);

            LevelManager.Instance.CheckAchievement(AchievementCheckTime.Runtime, Parameter.Overtake, overtakeRef.Value);
        }
    }

    public void OvertakeComboFinished()
    {
        if (!isInOvertakeCombo)
        {
            return;
        }

        willFinishedEffectOk = false;
        overtakeTimer = 0;

        LevelUIs.Instance.OvertakeFinished();
        isInOvertakeCombo = false;

        // Adds n*(min + inc*(n-1)) for n overtakes: with n 3, min 100 and inc 50 it adds 3*200 =
        // 600.
        overtakePts += Mathf.RoundToInt(overtakeCombos * (GameManager.Instance.overtakeMinPts + GameManager.Instance.overtakeIncPts * (overtakeCombos - 1)));
        overtakeCombos = 0;
    }

    public float timer
    {
        get { return lapTimer; }
    }

    public string score
    {
        get
        {
            // Binds each mission to the current score holders again before formatting, in case
            // Reset replaced them.
            for (int i = 0; i < LevelManager.Instance.missions.Length; i++)
            {
                playerMissions[i] = ChooseMissionScoreRef(playerMissions[i]);
            }

            return mainMission.toString(true);
        }
    }

    public void SetPos(int _pos)
    {
        posRef.Value = _pos;
    }

    public float GetPosScore()
    {
        return pos;
    }

    public int GetOvertakePts()
    {
        return overtakePts;
    }

    public string GetCurrentRound()
    {
        // Shows the round in progress in two digits: 0 finished gives "01".
        return (roundFinished + 1).ToString("00");
    }

    public int GetFinishedRounds()
    {
        return roundFinished;
    }

    public long GetOvertakeScore()
    {
        return Custom.ToUInt32(overtakes);
    }

    public long GetDriftScore()
    {
        return Custom.ToUInt32(driftPoint);
    }

    public long GetBestTimeScore()
    {
        return Custom.Time2Long(bestLapTime);
    }

    public long GetRoundDistanceScore()
    {
        // Earlier rounds' total plus the current round's distance.
        return Custom.ToUInt32(totalDistance + distance);
    }

    public long GetTotalDistanceScore()
    {
        return Custom.ToUInt32(totalDistance);
    }

    /// <summary>
    /// True only while on the final lap, not after the race has finished.
    /// </summary>
    public bool isLastLap()
    {
        return laps == LevelManager.Instance.lapCount;
    }

    public void Revive(float _time)
    {
        // Each revive buys countdown time and is counted.
        countDownTimerRef.Value += _time;
        ++revives;
    }

    public bool isPlayerRefreshing;
    /// <summary>
    /// Read by CalculateDistance so moves made while refreshing add no distance.
    /// </summary>
    public void PlayerWillRefresh(bool _isPlayerRefreshing)
    {
        isPlayerRefreshing = _isPlayerRefreshing;
    }

    public void BonusPlus()
    {
        ++bonusScore;
    }

    public void IncreaseBonusRound()
    {
        ++bonusFinished;
    }

    void CheckRuntimeAchievements()
    {
        if (isPlayer)
        {
            // Player only, since vehicleController is cached only for the player tag.
            float speed = vehicleController.visualSpeed;
            LevelManager.Instance.CheckAchievement(AchievementCheckTime.Runtime, Parameter.Speed, speed);

            LevelManager.Instance.CheckAchievement(AchievementCheckTime.Runtime, Parameter.Crash, crashes);
        }
    }
}
