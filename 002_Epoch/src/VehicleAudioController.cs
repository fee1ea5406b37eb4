/*
 * Drives one FMOD Studio engine event for a vehicle, feeding it RPM, tire-rolling, gear-shift,
 * crash and metal-scrape parameter values from the sibling VehicleController and from collision
 * callbacks. CacheFmod creates the event instance and looks up its parameters once, and also
 * rebuilds engineCurve so its keys line up with the controller's gear frames. Level-state events
 * drive the lifecycle: Initializing resets and starts the event, then sets readyToPlaySound after
 * a 1.5 second yield so Update begins writing parameters, while game-over and round-finished
 * states reset and stop it. The public Collision methods set crash and scrape values that Update
 * later clears.
 */
using System.Collections;
using System.Collections.Generic;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Time = UnityEngine.Time;
using Object = UnityEngine.Object;

public class VehicleAudioController : MonoBehaviour
{
    /// <summary>
    /// Values written to the Crash parameter in turn, one per qualifying impact; it needs at least
    /// one entry because CollisionEnterNum indexes it directly.
    /// </summary>
    [SerializeField] private float[] crashValues;
    /// <summary>
    /// Maps the speed fraction (current km/h over max speed) to the target RPM value; CacheFmod
    /// replaces it with a curve whose key times follow the gear frames.
    /// </summary>
    [SerializeField] private AnimationCurve engineCurve;
    /// <summary>
    /// Replaced in CacheFmod by engineCurve's keys, so at least ten keys are needed; key 0's value
    /// is the idle and braking RPM target and key 1's the braking-in-reverse target.
    /// </summary>
    [SerializeField] private Keyframe[] gearRPMLimits;

    [Header("-- MOTOR --")] public string engineSoundPath;

    #region private

    private float soundRPM;

    private Transform trans;

    private Transform m_Transform
    {
        get
        {
            if (trans == null)
                trans = transform;

            return trans;
        }
    }

    private Rigidbody rigid;

    private Rigidbody m_Rigidbody
    {
        get
        {
            if (rigid == null)
                rigid = GetComponent<Rigidbody>();

            return rigid;
        }
    }


    /// <summary>
    /// A single event instance carries engine, tire, crash, scrape and gear sounds, all steered
    /// through the parameters below.
    /// </summary>
    private EventInstance engineSound;

    /// <summary>
    /// Handles looked up by name in CacheFmod; a failed lookup only logs a message, or for
    /// Handbrake does nothing.
    /// </summary>
    private ParameterInstance motor;
    private ParameterInstance loadParam;
    private ParameterInstance tireRolling;
    private ParameterInstance crash;
    private ParameterInstance handbrake;
    private ParameterInstance gear;
    private ParameterInstance metalScrape;

    /// <summary>
    /// Smoothed RPM actually sent to FMOD; each frame it eases toward a target chosen in Update.
    /// </summary>
    private float engineSoundRPM;
    private float load;

    /// <summary>
    /// Gear number seen on the previous Update; a rise above it starts the GearUp sweep.
    /// </summary>
    private int prevGear;

    private float gearUpTime;

    private Coroutine gearUpRoutine;


    private float curveSpeed;

    /// <summary>
    /// The tire-rolling value interpolates between these by speed fraction times 1.2, e.g. half of
    /// max speed gives t = 0.6 and 0.26 + 0.6 * 0.05 = 0.29, reaching the end value at about 83% of
    /// max speed.
    /// </summary>
    [Range(0, 1f)] [SerializeField] private float tireRollingStartVal = 0.26f;
    [Range(0, 1f)] [SerializeField] private float tireRollingEndVal = 0.31f;
    /// <summary>
    /// Start/end pairs used in turn, one per upshift, as the range GearUp sweeps the Gear parameter
    /// across.
    /// </summary>
    [SerializeField] private GearValue[] gearValues = new GearValue[3];
    [SerializeField] [Range(0, 1f)] private float driftingStartVal = 0.32f;
    [Range(0, 1f)] [SerializeField] private float driftingEndVal = 0.52f;
    /// <summary>
    /// Starts at -1 so the first increment in GearUp selects index 0.
    /// </summary>
    private int gearValInd = -1;

    /// <summary>
    /// Eases toward driftingEndVal while drifting and snaps back to driftingStartVal on any frame
    /// without drift.
    /// </summary>
    private float driftingVal = 0.32f;

    private GearValue gearValue;


    private float soundRpm;

    [Header("-- SMOOTH --")] [Range(0.01f, 10)] [SerializeField]
    private float loadSmooth = 2;

    /// <summary>
    /// Lerp rates per second: rpmUpSmooth when following the curve, rpmDownSmooth when heading to
    /// idle or braking values; at 0.7 and 60 fps about 1.2% of the gap closes per frame.
    /// </summary>
    [Range(0.01f, 10)] [SerializeField] private float rpmUpSmooth = 0.7f;

    [Range(0.01f, 10)] [SerializeField] private float rpmDownSmooth = 1.5f;


    #region Metal Scrape

    private float lastSpeed;
    private float smoothSpeed;
    /// <summary>
    /// Set in CollisionEnter; Update force-clears an ongoing scrape once 3 seconds have passed
    /// since it.
    /// </summary>
    private float scrapeStartTime;

    #endregion

    #endregion

    [System.Serializable]
    private class GearValue
    {
        public float start;
        public float end;
    }

    /// <summary>
    /// False until Init's delay ends and again after ResetFMOD; while false, Update holds
    /// parameters at zero and skips everything else.
    /// </summary>
    private bool readyToPlaySound;

    private VehicleController m_controller;

    private int gearNum
    {
        get { return vehicleController.gearNum; }
    }

    private int gearCount
    {
        get { return vehicleController.gearCount; }
    }

    /// <summary>
    /// CacheFmod reads indices 1 to 5, so the controller must supply at least six frames.
    /// </summary>
    private Keyframe[] gearFrames
    {
        get { return vehicleController.gearFrames; }
    }

    /// <summary>
    /// Start and Init both call CacheFmod in either order; this flag keeps the instance from being
    /// created twice.
    /// </summary>
    private bool cached;

    private void Start()
    {
        CacheFmod();
    }

    private void CacheFmod()
    {
        if (cached)
            return;

        cached = true;
        readyToPlaySound = false;
        engineSound = RuntimeManager.CreateInstance(engineSoundPath);

        if (engineSound.getParameter("RPM", out motor) != FMOD.RESULT.OK)
            Debug.Log("MOTOR SESİNDE RPM PARAMETRESİ BULUNAMADI");

        if (engineSound.getParameter("TireRolling", out tireRolling) != FMOD.RESULT.OK)
            Debug.Log("MOTOR SESİNDE TireRolling PARAMETRESİ BULUNAMADI");
        else
            tireRolling.setValue(0);

        if (engineSound.getParameter("Crash", out crash) != FMOD.RESULT.OK)
            Debug.Log("MOTOR SESİNDE Crash PARAMETRESİ BULUNAMADI");
        else
            crash.setValue(0);

        if (engineSound.getParameter("Handbrake", out handbrake) != FMOD.RESULT.OK)
        {
        }

        if (engineSound.getParameter("MetalScrape", out metalScrape) != FMOD.RESULT.OK)
            Debug.Log("MOTOR SESİNDE MetalScrape PARAMETRESİ BULUNAMADI");
        else
            metalScrape.setValue(0);


        if (engineSound.getParameter("Load", out loadParam) != FMOD.RESULT.OK)
            Debug.Log("MOTOR SESİNDE Load PARAMETRESİ BULUNAMADI");


        if (engineSound.getParameter("Gear", out gear) != FMOD.RESULT.OK)
            Debug.Log("MOTOR SESİNDE Gear PARAMETRESİ BULUNAMADI");
        else
            gear.setValue(0);

        // The keys array is a copy, so the times are edited here and wrapped in a new curve; gears
        // 1 to 4 get a pair of keys 0.02 apart, letting the curve change value abruptly at each
        // shift point while the authored values stay.
        gearRPMLimits = engineCurve.keys;
        gearRPMLimits[1].time = gearFrames[1].time;
        gearRPMLimits[2].time = gearFrames[1].time + 0.02f;
        gearRPMLimits[3].time = gearFrames[2].time;
        gearRPMLimits[4].time = gearFrames[2].time + 0.02f;
        gearRPMLimits[5].time = gearFrames[3].time;
        gearRPMLimits[6].time = gearFrames[3].time + 0.02f;
        gearRPMLimits[7].time = gearFrames[4].time;
        gearRPMLimits[8].time = gearFrames[4].time + 0.02f;
        gearRPMLimits[9].time = gearFrames[5].time;
        engineCurve = new AnimationCurve(gearRPMLimits);

        // Sets the 3D attenuation range of the event to 10 and 80 units.
        engineSound.setProperty(EVENT_PROPERTY.MINIMUM_DISTANCE, 10);
        engineSound.setProperty(EVENT_PROPERTY.MAXIMUM_DISTANCE, 80);
    }

    /// <summary>
    /// Follows whether the level has Started; with no LevelManager it keeps the last value seen,
    /// initially true.
    /// </summary>
    private bool canPlayGearUp
    {
        get
        {
            if (LevelManager.Instance != null)
                m_canPlayGearUp = LevelManager.Instance.levelState == LevelState.Started;
            return m_canPlayGearUp;
        }
    }

    private VehicleController vehicleController
    {
        get
        {
            if (m_controller == null)
                m_controller = GetComponent<VehicleController>();

            return m_controller;
        }
    }


    private bool m_canPlayGearUp = true;

    /// <summary>
    /// Stored on LevelManager; reads false without one, and writes are then dropped.
    /// </summary>
    private bool isDrifting
    {
        get { return LevelManager.Instance != null && LevelManager.Instance.isDrifting; }
        set
        {
            if (LevelManager.Instance != null)
                LevelManager.Instance.isDrifting = value;
        }
    }

    private bool footbrakePressed
    {
        get { return vehicleController.footbrakePressed; }
    }

    private bool gasPressed
    {
        get { return vehicleController.gasPressed; }
    }

    private bool isIdle
    {
        get { return vehicleController.isIdle; }
    }


    private float unscaledDeltaTime
    {
        get
        {
            if (Time.frameCount <= 2)
                return 0.02f;

            return Mathf.Min(Time.unscaledDeltaTime, Time.maximumDeltaTime);
        }
    }

    private void Update()
    {
        // Motor is not zeroed here; ResetFMOD does that before the ready flag is cleared.
        if (!readyToPlaySound)
        {
            tireRolling.setValue(0);
            crash.setValue(0);
            metalScrape.setValue(0);
            gear.setValue(0);
            isDrifting = false;
            return;
        }


        var deltaTime = Time.deltaTime;


        // Only an increase to a gear above 0 counts; a running sweep is stopped so two never write
        // Gear at once.
        var playGearUp = prevGear < gearNum;
        if (playGearUp && canPlayGearUp && gearNum > 0)
        {
            if (gearUpRoutine != null)
                StopCoroutine(gearUpRoutine);
            gearUpRoutine = StartCoroutine(GearUp());
            gearUpTime = Time.time;
        }

        // E.g. 60 km/h with a max of 120 gives 0.5, used both for the curve and for tire rolling.
        curveSpeed = vehicleController.currentSpeedKMH / vehicleController.maxSpeed;

        if (isIdle)
            engineSoundRPM = Mathf.Lerp(engineSoundRPM, gearRPMLimits[0].value,
                rpmDownSmooth * deltaTime); //0. degerde RPM yüksek kalıyordu, o yüzden bu düzeltiliyor
        else
        {
            // Braking while reversing targets key 1's value, braking forward targets key 0's
            // value.
            if (footbrakePressed)
            {
                if (vehicleController.isReversing)
                    engineSoundRPM = Mathf.Lerp(engineSoundRPM, gearRPMLimits[1].value,
                        rpmDownSmooth * deltaTime); //Revers gearın RPM degeri 1 oldugu icin bu numara duzeltiliyor
                else
                    engineSoundRPM = Mathf.Lerp(engineSoundRPM, gearRPMLimits[0].value, rpmDownSmooth * deltaTime);
            }
            else if (vehicleController.isReversing)
            {
                engineSoundRPM = Mathf.Lerp(engineSoundRPM, gearRPMLimits[0].value, rpmDownSmooth * deltaTime);
            }
            else
            {
                // Only forward driving without the brake follows the curve, smoothed by the
                // slower-rising rpmUpSmooth.
                soundRpm = engineCurve.Evaluate(curveSpeed);
                engineSoundRPM = Mathf.Lerp(engineSoundRPM, soundRpm, rpmUpSmooth * deltaTime);
            }
        }


        motor.setValue(engineSoundRPM);

        if (isDrifting)
        {
            // Rate 1 per second, so the drift value rises gradually rather than jumping to its
            // end.
            driftingVal = Mathf.Lerp(driftingVal, driftingEndVal, deltaTime * 1f);
            tireRolling.setValue(driftingVal);
        }
        else
        {
            driftingVal = driftingStartVal;
            var lerpVal = Mathf.Lerp(tireRollingStartVal, tireRollingEndVal, curveSpeed * 1.2f);
            tireRolling.setValue(lerpVal);
        }

        engineSound.set3DAttributes(RuntimeUtils.To3DAttributes(m_Transform, m_Rigidbody));
        // Updated after the upshift check so the comparison uses last frame's gear.
        prevGear = gearNum;

        // A scrape value with no flagged contact is cleared at once; one lasting past 3 seconds is
        // cleared too, though CollisionStay raises it again while contact and speed continue.
        var currentScrape = 0f;
        metalScrape.getValue(out currentScrape);
        if (currentScrape > 0)
        {
            if (!collisionDetected)
            {
                metalScrape.setValue(0);
            }
            else if (scrapeStartTime + 3f < Time.time)
            {
                collisionDetected = false;
                metalScrape.setValue(0);
            }
        }
    }


    /// <summary>
    /// Starts at -1 so the first crash uses crashValues[0].
    /// </summary>
    private int crashSoundInd = -1;


    public void StopFMOD()
    {
        try
        {
            engineSound.stop(STOP_MODE.ALLOWFADEOUT);
        }
        catch
        {
        }
    }

    public void StartFMOD()
    {
        try
        {
            engineSound.start();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Writes the paused state only when it differs from the current one.
    /// </summary>
    public void PauseFMOD(bool setPaused = true)
    {
        try
        {
            bool paused = false;
            engineSound.getPaused(out paused);


            if (paused != setPaused)
            {
                engineSound.setPaused(setPaused);
            }
        }
        catch
        {
        }
    }

    private void OnGamePaused(bool isPaused)
    {
        PauseFMOD(isPaused);
    }

    /// <summary>
    /// Paired with the unsubscriptions in OnDisable so a disabled object receives no game events.
    /// </summary>
    private void OnEnable()
    {
        Delegates.OnGamePaused += OnGamePaused;
        Delegates.OnLevelStateChanged += OnLevelStateChanged;
        Delegates.OnVolumeChanged += OnVolumeChanged;
    }


    /// <summary>
    /// End states stop the gear sweep before resetting, so its loop cannot write Gear after the
    /// reset.
    /// </summary>
    private void OnLevelStateChanged(LevelState state)
    {
        if (state == LevelState.Initializing)
        {
            InitFmod();
        }
        else if (state == LevelState.GameOver || state == LevelState.RoundFinished ||
                 state == LevelState.BonusRoundFinished)
        {
            if (gearUpRoutine != null)
            {
                StopCoroutine(gearUpRoutine);
                gearUpRoutine = null;
            }
            ResetFMOD();

            StopFMOD();
        }
    }

    private void InitFmod()
    {
        StartCoroutine(Init());
    }

    /// <summary>
    /// Caches first so handles exist, resets parameters and the ready flag, starts the event,
    /// applies the saved volume, and enables Update's parameter writes only after yielding
    /// Yielders.Get(1.5f).
    /// </summary>
    IEnumerator Init()
    {
        CacheFmod();
        ResetFMOD();
        StartFMOD();

        if (GameManager.Instance != null)
            OnVolumeChanged(GameManager.Instance.options.volume);


        yield return Yielders.Get(1.5f);
        readyToPlaySound = true;
    }

    private void ResetFMOD()
    {
        isDrifting = false;
        readyToPlaySound = false;
        tireRolling.setValue(0);
        motor.setValue(0);
        crash.setValue(0);
        metalScrape.setValue(0);
        gear.setValue(0);
    }

    /// <summary>
    /// Stops with fade-out, then releases the instance; OnDisable only stops it.
    /// </summary>
    private void OnDestroy()
    {
        StopFMOD();
        try
        {
            engineSound.release();
        }
        catch
        {
        }
    }

    private void OnDisable()
    {
        Delegates.OnGamePaused -= OnGamePaused;
        Delegates.OnLevelStateChanged -= OnLevelStateChanged;
        Delegates.OnVolumeChanged -= OnVolumeChanged;
        StopFMOD();
    }

    private void OnVolumeChanged(float vol)
    {
        engineSound.setVolume(vol);
    }

    public void ChangeListenerLocation(Transform location)
    {
        try
        {
            RuntimeManager.SetListenerLocation(location);
        }
        catch
        {
        }
    }

    #region Metal Scrape

    /// <summary>
    /// Crash sounds need 1.3 seconds since this time before another can play.
    /// </summary>
    private float lastCrashTime = 0;

    /// <summary>
    /// Offroad contacts always mark a scrape start, car contacts only above a relative speed of 7
    /// (49 squared); every collision still goes to the crash coroutine.
    /// </summary>
    public void CollisionEnter(Collision col)
    {
        var layer = col.gameObject.layer;

        if (layer.Equals(Layers.offroad) || (layer.Equals(Layers.car) && col.relativeVelocity.sqrMagnitude > 49f))
        {
            scrapeStartTime = Time.time;
        }

        StartCoroutine(CollisionEnterNum(col));
    }


    private bool isScraping;
    private float scrapeVal;

    /// <summary>
    /// Skipped while scraping; offroad and car hits need relative speed of at least 5 (25 squared),
    /// other layers about 31.6 (1000 squared), and each plays the next crash value for 0.1 seconds
    /// before zeroing it.
    /// </summary>
    IEnumerator CollisionEnterNum(Collision col)
    {
        if (!isScraping)
        {
            var layer = col.gameObject.layer;
            var isOffroadOrCar = layer.Equals(Layers.offroad) || layer.Equals(Layers.car);

            float relativeSpeedSqr = col.relativeVelocity.sqrMagnitude;
            if (isOffroadOrCar)
            {
                if (relativeSpeedSqr >= 25f && Time.time - 1.3f >= lastCrashTime)
                {
                    lastCrashTime = Time.time;

                    crashSoundInd++;

                    if (crashSoundInd >= crashValues.Length)
                        crashSoundInd = 0;

                    crash.setValue(crashValues[crashSoundInd]);

                    yield return Yielders.Get(0.1f);

                    crash.setValue(0);

                    yield return null;
                }
            }
            else
            {
                if (relativeSpeedSqr >= 1000f && Time.time - 1.3f >= lastCrashTime)
                {
                    lastCrashTime = Time.time;

                    crashSoundInd++;

                    if (crashSoundInd >= crashValues.Length)
                        crashSoundInd = 0;

                    crash.setValue(crashValues[crashSoundInd]);

                    yield return Yielders.Get(0.1f);

                    crash.setValue(0);

                    yield return null;
                }
            }
        }
    }

    private bool collisionDetected;

    /// <summary>
    /// Below relative speed 7 the scrape is silenced; on offroad or car layers scrapeVal eases
    /// toward 1 at rate 2, e.g. at 60 fps it goes 0.033 then 0.065, so isScraping turns true on the
    /// second frame and suppresses crash sounds.
    /// </summary>
    public void CollisionStay(Collision col)
    {
        if (col.relativeVelocity.sqrMagnitude < 49f)
        {
            metalScrape.setValue(0);
            return;
        }

        var layer = col.gameObject.layer;
        if (layer.Equals(Layers.offroad) || layer.Equals(Layers.car))
        {
            collisionDetected = true;
            scrapeVal = Mathf.Lerp(scrapeVal, 1f, Time.deltaTime * 2);
            isScraping = scrapeVal > 0.05f;
            metalScrape.setValue(scrapeVal);
        }
        else
        {
            // Contact with any other layer clears the flag, so Update zeroes a lingering scrape
            // value.
            collisionDetected = false;
        }
    }

    /// <summary>
    /// Leaving an offroad or car contact resets all scrape state, letting crash sounds play again.
    /// </summary>
    public void CollisionExit(Collision col)
    {
        var layer = col.gameObject.layer;
        if (layer.Equals(Layers.offroad) || layer.Equals(Layers.car))
        {
            isScraping = false;
            collisionDetected = false;
            scrapeVal = 0f;
            metalScrape.setValue(0);
        }
    }

    #endregion


    /// <summary>
    /// Time elapsed in the current gear sweep, reset at each upshift.
    /// </summary>
    private float m_ActualLerpTime;

    private float finishInSec = 0.5f;

    /// <summary>
    /// Picks the next gearValues pair in turn and sweeps Gear from start to end over finishInSec;
    /// progress reduces to elapsed time over 0.5, so 0.25 seconds gives 0.5, and Lerp clamps it,
    /// holding the end value until the coroutine is stopped by the next upshift or a level end.
    /// </summary>
    IEnumerator GearUp()
    {
        if (gear != null)
        {
            gearValInd++;
            if (gearValInd >= gearValues.Length)
                gearValInd = 0;

            gearValue = gearValues[gearValInd];
            m_ActualLerpTime = 0;
        }
        else
            yield break;

        while (true)
        {
            m_ActualLerpTime += Time.deltaTime;
            float progress = m_ActualLerpTime * 100 / finishInSec / 100;
            var gearVal = Mathf.Lerp(gearValue.start, gearValue.end, progress);
            gear.setValue(gearVal);
            yield return null;
        }
    }
}
