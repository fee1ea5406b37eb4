/*
 * Drives a four-wheeled Rigidbody through Unity WheelColliders and reports speed, gear, braking
 * and drift state for other components to read. Each FixedUpdate either reads player input
 * (keyboard, touch buttons or tilt) or keeps values last passed to Move. It then caps speed,
 * steers the front wheels and picks a gear from the motorCurve keyframes. Next it applies motor
 * and brake torque according to footbrake, gas or idle, and applies the slow-down and stop
 * overrides. Finally it samples each wheel's ground hit to derive contact velocity, slip, ground
 * material and the drift amount. OnEnable must run before the first physics step because it caches
 * the Rigidbody, the wheel data and the gear table that FixedUpdate indexes.
 */
using UnityEngine;

/// <summary>
/// Expects a Rigidbody on the same object, a com Transform and four wheels. Wheels 0 and 1 are
/// steered and get the front sideways-friction changes. Wheels 2 and 3 take handbrake torque and
/// keep their brake while the handbrake is held.
/// </summary>
public class VehicleController : MonoBehaviour
{
    public bool debug;
    public Transform com;

    [Header("-- TEKERLER --")]
	[SerializeField]
	private Wheel[] wheels = new Wheel[4];
    [SerializeField]
    private Transform gearUpPos;

    [Header("-- MOTOR --")]
	[SerializeField]
	private float easyCtrlSteerAngle = 30f;
	public float maxTorque = 4000f;
	public float maxSpeed = 150f;
	/// <summary>
	/// Maps curveSpeed (speed divided by maxSpeed) to a torque factor. Its keys double as the gear
	/// table: the time of key i is the curveSpeed at which gear i starts.
	/// </summary>
	public AnimationCurve motorCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    [SerializeField]
    private float suankiHiz;
    [SerializeField]
    bool m_GasPressed;
    [SerializeField]
    private AnimationCurve steerCurve;
	private VehicleVisualsFX vehicleVisualsFX;
	private VehicleAudioController vehicleAudioController;

	[Header("-- TERS GIDIS--")]
	[SerializeField]
	private float reverseTopSpeed = 40f;
	[SerializeField]
	private float reverseTorque = 2000f;
	[SerializeField]
	private float reverseSteerAngle = 25f;

	[Header("-- FREN GUCU --")]
	[SerializeField]
	private float footbrakeTorque = 6000f;

  	[Header("-- EL FRENI / VIRAJ --")]
  	[Space(15)]
	[SerializeField]
	private float handbrakeTorque = 5000f;
  	[SerializeField]
	private float minExtremum = 0.6f;
  	[SerializeField]
  	private float maxExtremumVal = 0.85f;
  	[Tooltip("Buyuk deger max degere cabuk ulastirir")]
	[SerializeField]
	private float extremumDamp = 2f;
	private GroundMaterialManager groundMaterialManager;

    [Tooltip("Buyuk deger arabayi daha hizli dondurur")]
    [SerializeField]
    private float steerFrenIcinHizLimiti = 10f;

    [System.NonSerialized]
    public bool computeExtendedTireData;

    [Space(30)]
    [SerializeField]
    [Header("-- VITES --")]
    private float downForce = 200f;
    [Header("-- BOSTAYKEN YAVASLAMA --")]
    [SerializeField]
    private AnimationCurve idleCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    [Header("-- DRIFT SINIRI --")]
    [SerializeField]
    private float driftLimit = 1.8f;

    public PlayMode playMode;

    /// <summary>
    /// After this call, Move ignores its arguments, so the control values keep what they held.
    /// </summary>
    public void SwitchToReplayMode()
    {
        playMode = PlayMode.Replaying;
    }

    private int m_GroundedWheelCount;

    public int groundedWheelCount
    {
        get { return m_GroundedWheelCount; }
    }

    [SerializeField]
    private bool m_InputsLocked;
    [SerializeField]
    private float hizGostergeCarpani = 1.5f;

    /// <summary>
    /// Example: 100 km/h with hizGostergeCarpani 1.5 gives 150.
    /// </summary>
    public float visualSpeed
    {
        get
        {
            return Mathf.Floor(Mathf.Abs(currentSpeedKMH) * hizGostergeCarpani);
        }
    }

    private int m_GearNum;

    public bool turnOnStopLight
    {
        get { return !handbrakePressed && isVehicleBraking; }
    }

    public int gearNum
    {
        get { return m_GearNum; }
    }

    private int m_GearCount = 5;

    public int gearCount
    {
        get { return m_GearCount; }
    }
    /// <summary>
    /// Keys of motorCurve, rebuilt in OnEnable and SetVehicleSpec; the gear search reads entries 0
    /// to m_GearCount - 1.
    /// </summary>
    Keyframe[] m_GearFrames;
    public Keyframe[] gearFrames
    {
        get { return m_GearFrames; }
    }

    private float m_CurveSpeed;

    public float curveSpeed
    {
        get { return m_CurveSpeed; }
    }
    private bool m_FootbrakePressed;
    private bool m_HandbrakePressed;
    private Rigidbody m_Rigidbody;
    private Transform m_Transform;
    private WheelData[] m_WheelData;
    private PhysicMaterial m_LastImpactedMaterial;

    /// <summary>
    /// 3.6 converts m/s to km/h; the mph property below uses 2.2369363 to convert m/s to mph.
    /// </summary>
    public float currentSpeedKMH
    {
        get
        {
            return currentVelocityMagnitude * 3.6f;
        }
    }

    public float currentSpeedMPH
    {
        get { return currentVelocityMagnitude * 2.2369363f; }
    }

    public bool footbrakePressed
    {
        // footbrake lives in [-1, 0], so any negative value counts as pressed. The input lock
        // overrides both the axis and the flag set through the setter.
        get { return (footbrake < 0f || m_FootbrakePressed) && !m_InputsLocked; }
        set { m_FootbrakePressed = value; }
    }

    public bool gasPressed
    {
        // throttleLocked overrides everything. autoStart bypasses the input lock, so the car can
        // still accelerate while the player's inputs are locked during an automatic start.
        get { return (accel > 0f || m_GasPressed) && !throttleLocked && (autoStart || !m_InputsLocked); }
        set { m_GasPressed = value; }
    }

    public bool handbrakePressed
    {
        get { return (handbrake > 0f || m_HandbrakePressed) && !m_InputsLocked; }
        set { m_HandbrakePressed = value; }
    }

    public bool isIdle
    {
        get { return !gasPressed && !footbrakePressed; }
    }

    public bool isReversing
    {
        // Reads velocity in the car's local frame. A forward component below -0.1 m/s counts as
        // moving backward.
        get { return m_Transform.InverseTransformDirection(m_Rigidbody.velocity).z < -0.1f; }
    }

    public float steering
    {
        get { return steer; }
        set { steer = value; }
    }

    public Vector3 currentVelocity
    {
        get { return m_Rigidbody.velocity; }
    }

    public float currentVelocityMagnitude
    {
        get { return Mathf.Sqrt(currentVelocity.sqrMagnitude); }
    }

    public Rigidbody cachedRigidbody
    {
        get { return m_Rigidbody; }
    }

    public Transform cachedTransform
    {
        get { return m_Transform; }
    }

    public WheelData[] wheelData
    {
        get { return m_WheelData; }
    }

    public PhysicMaterial lastImpactedMaterial
    {
        get { return m_LastImpactedMaterial; }
    }

    public bool throttleLocked
    {
        get { return m_ThrottleLocked; }
    }

    [SerializeField]
    private bool m_ThrottleLocked = true;

    public void LockThrottle(bool _throttleLocked)
    {
        m_ThrottleLocked = _throttleLocked;
    }

    float slowDownSpeed = 45f;
    /// <summary>
    /// The throttle is locked only while slowing down; calling with _slowDown false always unlocks
    /// it. _slowDownSpeed scales the velocity Lerp fraction in FixedUpdate.
    /// </summary>
    public void SlowDownCar(bool _slowDown, bool _lockThrottle = true, float _slowDownSpeed = 45f)
    {
        slowDownSpeed = _slowDownSpeed;
        slowDown = _slowDown;
        LockThrottle(slowDown ? _lockThrottle : false);
    }

    public bool slowDown;
    private bool stopVehicle;

    public void StopVehicle(bool stop)
    {
        stopVehicle = stop;
    }

    public bool autoStart;

    public void LockInputs(bool locked)
    {
        m_InputsLocked = locked;
    }

    /// <summary>
    /// Clears any slow-down and throttle lock, then locks player inputs for as long as autoStart is
    /// on. When ending in a manual control mode, it also clears the m_GasPressed flag so the car
    /// does not keep accelerating.
    /// </summary>
    public void StartAuto(bool m_autoStart)
    {
        SlowDownCar(false, false, 45f);
        autoStart = m_autoStart;
        LockInputs(m_autoStart);

        if (!m_autoStart && control != Control.TiltAuto && control != Control.SemiAuto)
        {
            gasPressed = false;
        }
    }

    bool isAutoGas
    {
        get
        {
            return control == Control.TiltAuto || control == Control.SemiAuto;
        }
    }

    /// <summary>
    /// Replaces the curve and the gear table together, because the gear search indexes m_GearFrames
    /// up to m_GearCount - 1.
    /// </summary>
    public void SetVehicleSpec(VehicleLevelSpec spec)
    {
        motorCurve = spec.motorCurve;
        m_GearFrames = motorCurve.keys;
        m_GearCount = motorCurve.length;
        maxSpeed = spec.maxSpeed;
        driftLimit = spec.driftLimit;
        hizGostergeCarpani = spec.speedMultiplier;

        vehicleLevelSpec = spec;
        specsSetted = true;
    }

    [HideInInspector]
    public VehicleLevelSpec vehicleLevelSpec;

    public bool specsSetted;

    [HideInInspector]
    public bool isPlayer = true;

    private float _speedMeterVal;

    public float speedMeterVal
    {
        get { return _speedMeterVal; }
    }

    private enum Platform
    {
        Mobile,
        PC
    }

    private bool m_IsDrifting;
    private float m_DriftAmount;

    private bool m_DriftFailed;

    public bool isDrifting
    {
        get
        {
            return m_IsDrifting;
        }
    }

    public float driftAmount
    {
        get { return m_DriftAmount; }
    }

    public bool driftFailed
    {
        get { return m_DriftFailed; }
    }

    private float m_avgRPM;

    public float avgRPM
    {
        get
        {
            return m_avgRPM;
        }
    }

    private bool touchHandbrake;
    private bool touchAccel;
    private bool touchFootbrake;
    private bool touchSteerLeft;
    private bool touchSteerRight;
    [SerializeField]
    private float steer;
    private float accel;
    private float handbrake;
    private float footbrake;
    [SerializeField]
    private float newExtremumVal;
    private float orgExtremumVal;

    /// <summary>
    /// Has a side effect: it turns the gyro and sensor compensation on or off to match the tilt
    /// option each time it is read. Without a GameManager it returns SemiAuto.
    /// </summary>
    Control control
    {
        get
        {
            if (GameManager.Instance == null) return Control.SemiAuto;

            var accelerometerActive = GameManager.Instance.options.TiltActive();
            if (accelerometerActive != Input.gyro.enabled)
            {
                Input.gyro.enabled = accelerometerActive;
                Input.compensateSensors = accelerometerActive;
            }

            return GameManager.Instance.options.ctrl;
        }
    }

    /// <summary>
    /// Inverts the option so that a higher option value gives a shorter SmoothDamp time and faster
    /// steering: 0.3 gives 0.7, and values of 0.9 or more clamp to 0.1.
    /// </summary>
    float steeringSens
    {
        get
        {
            if (GameManager.Instance == null) return 0.6f;
            return Mathf.Max(0.1f, 1f - GameManager.Instance.options.steeringSens);
        }
    }

    /// <summary>
    /// Example: an option of 0.4 gives 1.0; anything under 0.08 clamps to 0.2.
    /// </summary>
    float tiltSens
    {
        get
        {
            if (GameManager.Instance == null) return 1f;
            return Mathf.Max(0.2f, GameManager.Instance.options.tiltSens * 2.5f);
        }
    }

    /// <summary>
    /// Same test as isAutoGas, but it reads the options directly and skips the gyro syncing done by
    /// control.
    /// </summary>
    bool autoThrottle
    {
        get
        {
            if (GameManager.Instance == null) return false;
            return GameManager.Instance.options.ctrl == Control.TiltAuto || GameManager.Instance.options.ctrl == Control.SemiAuto;
        }
    }

    /// <summary>
    /// The touch handlers below only store button states; PlatformInputs turns them into control
    /// values on mobile.
    /// </summary>
    public void Handbrake(bool pressed)
    {
        touchHandbrake = pressed;
    }

    public void MoveForward(bool pressed)
    {
        touchAccel = pressed;
    }

    public void MoveBackward(bool pressed)
    {
        touchFootbrake = pressed;
    }

    public void SteerLeft(bool pressed)
    {
        touchSteerLeft = pressed;
    }

    public void SteerRight(bool pressed)
    {
        touchSteerRight = pressed;
    }

    public float steeringInput
    {
        get { return steer; }
    }

    float unscaledDeltaTime
    {
        get
        {
            // On the first two frames it returns a fixed 0.02 s instead of a start-up delta.
            return (Time.frameCount <= 2) ? 1f / 50f : Mathf.Min(Time.unscaledDeltaTime, Time.maximumDeltaTime);
        }
    }

    /// <summary>
    /// Builds the per-wheel cache used by the physics loop in FixedUpdate. A missing collider
    /// disables the component and returns early, leaving the remaining entries null.
    /// </summary>
    void SetWheelsData()
    {
        m_WheelData = new WheelData[wheels.Length];
        for (var i = 0; i < m_WheelData.Length; i++)
        {
            var wheel = wheels[i];
            var wd = new WheelData();
            // geometry
            if (wheel.wheelCollider == null)
            {
                Debug.LogError("A WheelCollider is missing in the list of wheels for this vehicle: " + gameObject.name);
                enabled = false;
                return;
            }

            wd.collider = wheel.wheelCollider;
            wd.transform = wheel.wheelCollider.transform;
            wd.wheel = wheel;

            m_WheelData[i] = wd;
        }

        m_LastImpactedMaterial = new PhysicMaterial();

        // Static load per wheel: mass 1200 kg with gravity 9.81 on four wheels gives about 2943 N.
        // ComputeExtendedTireData divides the hit force by this.
        referenceDownforce = m_Rigidbody.mass * Physics.gravity.magnitude / m_WheelData.Length;
    }

    /// <summary>
    /// The Rigidbody must be cached before SetWheelsData, which reads its mass. The gear table is
    /// also rebuilt here from motorCurve.
    /// </summary>
    void OnEnable()
    {
        m_Transform = transform;
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.centerOfMass = com.localPosition;

        newExtremumVal = orgExtremumVal;
        frontFriction = wheels[0].wheelCollider.sidewaysFriction;
        // Example: reverseTorque 2000 gives 500 Nm per wheel, multiplied by footbrake (-1) when
        // reversing.
        reverseTorquePerWheel = reverseTorque / 4f;

        m_GearFrames = motorCurve.keys;
        m_GearCount = motorCurve.length;

        groundMaterialManager = Object.FindObjectOfType<GroundMaterialManager>();

        // Optimization : Add all wheel data in an array for faster processing in Fixed Update
        SetWheelsData();
        slowDown = false;
        m_ThrottleLocked = false;

        // The platform is chosen once per enable and selects which input path PlatformInputs
        // takes.
        currentPlatform = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer ? Platform.Mobile : Platform.PC;

        vehicleVisualsFX = GetComponent<VehicleVisualsFX>();
        vehicleAudioController = GetComponent<VehicleAudioController>();

        // Objects not tagged Player skip input reading and front friction control in FixedUpdate,
        // and are left to Move.
        isPlayer = gameObject.tag.Equals("Player");
    }

    private Platform currentPlatform;

    /// <summary>
    /// Runs inside FixedUpdate, so Time.deltaTime is the fixed step. With a 0.02 s step, releasing
    /// steering returns toward 0 with a 0.14 s smooth time, while pressing heads to ±1 with 0.5 ×
    /// steeringSens seconds. All paths share steerVel, so the SmoothDamp state carries over between
    /// them.
    /// </summary>
    void PlatformInputs(Platform platform)
    {
        if (platform.Equals(Platform.PC))
        {
            // Read input
            handbrake = Input.GetKey(KeyCode.Space) ? 1 : 0;

            var vInput = Input.GetAxis("Vertical");
            footbrake = vInput < 0 ? -1 : 0;

            // Auto control modes hold accel at 1 on PC even with no key pressed; the down axis
            // still sets the footbrake.
            if (control == Control.TiltAuto || control == Control.SemiAuto)
            {
                accel = 1;
            }
            else
            {
                accel = vInput > 0 ? 1 : 0;
            }

            var steerInputL = Input.GetKey(KeyCode.LeftArrow);
            var steerInputR = Input.GetKey(KeyCode.RightArrow);

            if (!steerInputL && !steerInputR)
            {
                steer = Mathf.SmoothDamp(steer, 0f, ref steerVel, Time.deltaTime * 7f);
            }

            if (steerInputL) steer = Mathf.SmoothDamp(steer, -1f, ref steerVel, Time.deltaTime * 25f * steeringSens);

            if (steerInputR) steer = Mathf.SmoothDamp(steer, 1f, ref steerVel, Time.deltaTime * 25f * steeringSens);

            steer = Mathf.Clamp(steer, -1f, 1f);
        }
        else if (platform.Equals(Platform.Mobile))
        {
            handbrake = touchHandbrake ? 1 : 0;
            
            footbrake = touchFootbrake ? -1 : 0;

            if (autoThrottle)
            {
                accel = 1;
            }
            else
            {
                accel = touchAccel ? 1 : 0;
            }

            // Tilt steering uses the low-passed x acceleration, normalized only when it exceeds 1,
            // then scaled by deltaTime × tiltSens × 100. With a 0.02 s step and tiltSens 1 the
            // factor is 2, so a tilt of 0.3 steers 0.6, and the clamp below caps larger results at
            // ±1.
            if (control.Equals(Control.TiltAuto))
            {
                var acceleration = LowPassFilterAccelerometer();
                var tilt = new Vector3(acceleration.x, 0f, 0f);
                if (tilt.sqrMagnitude > 1)
                {
                    tilt.Normalize();
                }
                tilt *= Time.deltaTime * tiltSens * 100f;

                steer = tilt.x;
            }
            else
            {
                if (!touchSteerLeft && !touchSteerRight)
                {
                    steer = Mathf.SmoothDamp(steer, 0f, ref steerVel, Time.deltaTime * 7f);
                }

                if (touchSteerLeft) steer = Mathf.SmoothDamp(steer, -1f, ref steerVel, Time.deltaTime * 25f * steeringSens);

                if (touchSteerRight) steer = Mathf.SmoothDamp(steer, 1f, ref steerVel, Time.deltaTime * 25f * steeringSens);
            }
        }

        // These clamps keep the ranges that gasPressed, footbrakePressed and the torque formulas
        // rely on.
        accel = Mathf.Clamp01(accel);
        steer = Mathf.Clamp(steer, -1f, 1f);
        footbrake = Mathf.Clamp(footbrake, -1f, 0f);
        handbrake = Mathf.Clamp01(handbrake);
    }

    private float vel;
    private int speedText;

    /// <summary>
    /// Pausing zeroes both velocities and clears the gas, footbrake and handbrake flags. Unpausing
    /// only forwards the state to the audio controller.
    /// </summary>
    public void Pause(bool setPaused = true)
    {
        if (setPaused)
        {
            m_Rigidbody.velocity = Vector3.zero;
            m_Rigidbody.angularVelocity = Vector3.zero;
            gasPressed = false;
            footbrakePressed = false;
            handbrakePressed = false;
        }
        if (vehicleAudioController)
        {
            vehicleAudioController.PauseFMOD(setPaused);
        }
    }

    /// <summary>
    /// Input path for a non-player driver. Only a negative aiFootbrake brakes and a negative
    /// aiAccel is treated as 0. Steering eases toward aiSteer instead of jumping to it.
    /// </summary>
    public void Move(float aiSteer, float aiAccel, float aiFootbrake, float aiHandbrake)
    {
        if (playMode.Equals(PlayMode.Playing))
        {
            steer = Mathf.SmoothDamp(steer, aiSteer, ref steerVel, Time.deltaTime * 7f);
            accel = aiAccel < 0f ? 0f : aiAccel;
            footbrake = aiFootbrake > 0f ? 0f : aiFootbrake;
            handbrake = aiHandbrake;
            accel = Mathf.Clamp01(accel);
            steer = Mathf.Clamp(steer, -1f, 1f);
            footbrake = Mathf.Clamp(footbrake, -1f, 0f);
            handbrake = Mathf.Clamp01(handbrake);
        }
    }

    public enum PlayMode
    {
        Playing,
        Replaying
    }

    bool brakePressed;
    float lastDrift;

    /// <summary>
    /// WheelFrictionCurve is a struct, so the front curve is read, modified and assigned back to
    /// both front colliders for the new extremum to take effect.
    /// </summary>
    public void HandbrakeControl()
    {
        EasyHandbrake();

        frontFriction = wheels[0].wheelCollider.sidewaysFriction;

        frontFriction.extremumValue = newExtremumVal;

        wheels[0].wheelCollider.sidewaysFriction = wheels[1].wheelCollider.sidewaysFriction = frontFriction;
    }

    /// <summary>
    /// Sets the target to maxExtremumVal × |steer|, clamped into [orgExtremumVal, maxExtremumVal].
    /// With 0.6 and 0.85, steer 1 targets 0.85 and rises at extremumDamp. Steer 0.5 gives 0.425,
    /// which clamps to 0.6, so it relaxes at 2.5 times that rate. Reversing here means below -1
    /// m/s, looser than isReversing.
    /// </summary>
    void EasyHandbrake()
    {
        var localVel = m_Transform.InverseTransformDirection(m_Rigidbody.velocity);
        var reversing = localVel.z < -1;

        if (!reversing && !footbrakePressed)
        {
            var controlSteerVal = maxExtremumVal * Mathf.Abs(steer);
            controlSteerVal = Mathf.Clamp(controlSteerVal, orgExtremumVal, maxExtremumVal);

            if (controlSteerVal > orgExtremumVal)
            {
                newExtremumVal = Mathf.Lerp(newExtremumVal, controlSteerVal, Time.deltaTime * extremumDamp);
            }
            else
            {
                newExtremumVal = Mathf.Lerp(newExtremumVal, controlSteerVal, Time.deltaTime * extremumDamp * 2.5f);
            }
        }
        else
        {
            // Braking or reversing snaps grip back to rest and restores the torque split that the
            // forward torque formula divides by.
            maxTorqueMultiplier = 1;
            wheelCount = 4;
            newExtremumVal = orgExtremumVal;
        }
    }

    /// <summary>
    /// On the first held step it jumps the front grip to maxExtremumVal, records the time and
    /// pushes down at gearUpPos. After 0.5 s of holding, grip eases back toward orgExtremumVal.
    /// wheelCount 2 and multiplier 3 give the front wheels maxTorque / 2 × 3 × factor while the
    /// rear wheels are braked.
    /// </summary>
    void ProHandbrake()
    {
        if (handbrakePressed)
        {
            lastButtonPressTime = Time.time;
            maxTorqueMultiplier = 3f;
            wheelCount = 2;

            if (!brakePressed)
            {
                brakePressed = true;

                newExtremumVal = maxExtremumVal;
                lastDrift = Time.time;

                AddDownForce();
            }
            else
            {
                if (Time.time - 0.5f <= lastDrift) { }
                else
                {
                    newExtremumVal = Mathf.Lerp(newExtremumVal, orgExtremumVal, Time.deltaTime * extremumDamp);
                }
            }

            wheels[2].wheelCollider.brakeTorque = wheels[3].wheelCollider.brakeTorque = handbrakeTorque;
            wheelData[2].isBraking = true;
            wheelData[3].isBraking = true;
        }
        else
        {
            wheelData[2].isBraking = false;
            wheelData[3].isBraking = false;

            maxTorqueMultiplier = 1f;
            wheelCount = 4;
            brakePressed = false;
            newExtremumVal = orgExtremumVal;
        }

        frontFriction = wheels[0].wheelCollider.sidewaysFriction;

        frontFriction.extremumValue = newExtremumVal;

        wheels[0].wheelCollider.sidewaysFriction = wheels[1].wheelCollider.sidewaysFriction = frontFriction;
    }

    [HideInInspector]
    public float steerAngle;

    private float wheelTorque;

    private int wheelCount = 4;

    private float maxTorqueMultiplier = 1f;

    private bool firstPress = true;

    private float hizKesOran = 1f;

    /// <summary>
    /// The low-pass factor computed in Start is 1/6 divided by 1, so each filter call moves about
    /// 17% of the way to the new reading.
    /// </summary>
    private float AccelerometerUpdateInterval = 1.0f / 6.0f;

    private float LowPassKernelWidthInSeconds = 1.0f;




    private WheelFrictionCurve frontFriction;
    [HideInInspector]
    public int prevGearNum;
    bool gearUp;
    bool gearDown;
    float lerpedTorque;
    float reverseTorquePerWheel;

    /// <summary>
    /// Stage order matters: input, speed cap, steering, gearing, friction, torque branches, then
    /// the stop and slow-down overrides. The wheel sampling at the end feeds the drift state read
    /// by other components.
    /// </summary>
    void FixedUpdate()
    {
        // Refreshed every step so that changes to minExtremum take effect immediately.
        orgExtremumVal = minExtremum;

        // Example: 75 km/h with maxSpeed 150 gives 0.5. The value is never negative because the
        // speed is a magnitude.
        m_CurveSpeed = currentSpeedKMH / maxSpeed;

        if (autoStart && isPlayer)
        {
            steering = 0f;
        }

        if (!autoStart && isPlayer)
        {
            PlatformInputs(currentPlatform);
        }

        // Keeps the direction and rescales the magnitude to maxSpeed in m/s: 150 km/h becomes
        // about 41.67 m/s. The cap is skipped during autoStart.
        if (!autoStart && currentSpeedKMH > maxSpeed)
        {
            m_Rigidbody.velocity = maxSpeed / 3.6f * m_Rigidbody.velocity.normalized;
        }

        // Example: steer 0.5 with easyCtrlSteerAngle 30 turns the front wheels 15 degrees.
        steerAngle = steer * easyCtrlSteerAngle;

        wheels[0].wheelCollider.steerAngle = steerAngle;
        wheels[1].wheelCollider.steerAngle = steerAngle;

        Quaternion wheelRotation;
        Vector3 wheelPosition;

        // Copies each collider's simulated pose onto its visual mesh.
        for (var i = 0; i < 4; i++)
        {
            wheels[i].wheelCollider.GetWorldPose(out wheelPosition, out wheelRotation);

            wheels[i].wheelMeshTransform.position = wheelPosition;
            wheels[i].wheelMeshTransform.rotation = wheelRotation;
        }

        // Gearing
        if (!isReversing)
        {
            // Searches from the highest key down and takes the first whose time is at or below
            // curveSpeed. With key times 0, 0.25, 0.5 and 0.75, a curveSpeed of 0.6 selects gear
            // 2. If curveSpeed is below every key time, the gear is left unchanged.
            for (var i = m_GearCount - 1; i >= 0; i--)
            {
                if (m_CurveSpeed >= m_GearFrames[i].time)
                {
                    if (m_GearNum == i)
                    {
                        break;
                    }
                    else
                    {
                        // Up Gear
                        prevGearNum = m_GearNum;

                        m_GearNum = i;
                        gearUp = m_GearNum > prevGearNum;
                        gearDown = m_GearNum < prevGearNum;
                        break;
                    }
                }
            }

            if (gearUp && !handbrakePressed)
            {
                gearUp = false;

                // Zeroing m_CurveSpeed makes the torque factor below come from motorCurve at 0 for
                // this step, a momentary dip on each upshift past gear 1. An upshift made while
                // the handbrake is held keeps gearUp set and fires once the handbrake is released.
                if (m_GearNum > 1)
                {
                    m_CurveSpeed = 0f;

                    AddDownForce();
                }
            }

            if (gearDown)
            {
                gearDown = false;
            }
        }
        else if (footbrakePressed)
        {
            // Gear -1 marks reversing under the footbrake; moving backward without it leaves the
            // gear as it was.
            m_GearNum = -1;
        }

        if (!autoStart && isPlayer) HandbrakeControl();

        // Braking
        if (footbrakePressed)
        {
            if (!isReversing)
            {
                if (currentVelocityMagnitude > 0.5f)
                {
                    isVehicleBraking = true;
                    m_Rigidbody.velocity = Vector3.Lerp(m_Rigidbody.velocity, Vector3.zero, idleCurve.Evaluate(Time.deltaTime) * 3f);
                    firstPress = true;

                    for (var i = 0; i < 4; i++)
                    {
                        wheelData[i].isBraking = true;
                        wheels[i].wheelCollider.motorTorque = 0f;
                        wheels[i].wheelCollider.brakeTorque = footbrakeTorque / 4f;
                    }
                }
                else
                {
                    if (!throttleLocked)
                    {
                        firstPress = false;
                        m_Rigidbody.AddForce(m_Transform.forward * m_Rigidbody.mass * -60);

                        for (var i = 0; i < 4; i++)
                        {

                            wheels[i].wheelCollider.motorTorque = footbrake * reverseTorquePerWheel;
                            wheels[i].wheelCollider.brakeTorque = 0f;
                            wheelData[i].isBraking = false;
                        }
                    }
                }
            }
            else
            {
                isVehicleBraking = false;

                if (!throttleLocked)
                {
                    if (firstPress)
                    {
                        firstPress = false;
                        m_Rigidbody.AddForce(m_Transform.forward * m_Rigidbody.mass * -60);
                    }

                    for (var i = 0; i < 4; i++)
                    {
                        wheels[i].wheelCollider.motorTorque = footbrake * reverseTorquePerWheel;
                        wheels[i].wheelCollider.brakeTorque = 0f;
                        wheelData[i].isBraking = false;
                    }
                }
            }
        }
        // Accelerate
        else if (gasPressed)
        {
            firstPress = false;

            if (isReversing && !handbrakePressed)
            {
                isVehicleBraking = true;

                for (var i = 0; i < 4; i++)
                {
                    wheels[i].wheelCollider.motorTorque = 0f;
                    wheels[i].wheelCollider.brakeTorque = footbrakeTorque;
                    wheelData[i].isBraking = true;
                }

                m_Rigidbody.velocity = Vector3.Lerp(m_Rigidbody.velocity, Vector3.zero, idleCurve.Evaluate(Time.deltaTime) * 3f);
            }
            else
            {
                if (!isReversing)
                {
                    if (isPlayer)
                    {
                        hizKesOran = 1f;

                        suankiHiz = currentVelocityMagnitude;

                        // hizKesOran is 1 below the speed limit, so steering only scales torque at
                        // higher speeds.
                        if (currentVelocityMagnitude >= steerFrenIcinHizLimiti)
                        {
                            hizKesOran = steerCurve.Evaluate(Mathf.Abs(steer));
                        }
                    }
                    else
                    {
                        hizKesOran = 1f;
                    }

                    isVehicleBraking = false;

                    var torqueFactor = motorCurve.Evaluate(m_CurveSpeed);

                    // Example: 4000 / 4 × torque factor 0.5 × accel 1 × hizKesOran 1 gives 500 Nm
                    // per wheel. While the handbrake holds wheelCount at 2, the front wheels get
                    // three times the doubled share.
                    wheelTorque = maxTorque / wheelCount * torqueFactor * accel * hizKesOran;

                    for (var i = 0; i < 4; i++)
                    {
                        if (i == 2 || i == 3)
                        {
                            if (!handbrakePressed)
                            {
                                wheels[i].wheelCollider.motorTorque = wheelTorque;
                                wheels[i].wheelCollider.brakeTorque = 0f;

                                wheelData[i].isBraking = false;
                            }
                            else
                            {
                                wheels[i].wheelCollider.motorTorque = 0f;
                            }
                        }
                        else
                        {
                            wheels[i].wheelCollider.motorTorque = wheelTorque * maxTorqueMultiplier;
                            wheels[i].wheelCollider.brakeTorque = 0f;
                            wheelData[i].isBraking = false;
                        }
                    }
                }
            }
        }
        // Idle
        else if (isIdle)
        {
            firstPress = true;
            isVehicleBraking = false;

            for (var i = 0; i < 4; i++)
            {
                if (i == 2 || i == 3)
                {
                    if (!handbrakePressed)
                    {
                        wheels[i].wheelCollider.brakeTorque = 0f;
                        wheels[i].wheelCollider.motorTorque = 0f;
                        wheelData[i].isBraking = false;
                    }
                }
                else
                {
                    wheelData[i].isBraking = false;
                    wheels[i].wheelCollider.brakeTorque = 0f;
                }
                // Reduce speed along the car fw vector
                wheels[i].wheelCollider.motorTorque = 0f;

                if (!handbrakePressed && Time.time - 0.2f > lastButtonPressTime)
                {
                    m_Rigidbody.velocity = Vector3.Lerp(m_Rigidbody.velocity, Vector3.zero, idleCurve.Evaluate(Time.deltaTime));
                }
            }
        }

        // Applied after all torque logic so it wins for this step. slowDown raises the flag once
        // speed drops under 1.3 m/s and clears it whenever slowDown is off.
        if (stopVehicle)
        {
            m_Rigidbody.velocity = Vector3.zero;
        }

        if (slowDown)
        {
            // Vector3.Lerp clamps its fraction to 1, so a large slowDownSpeed stops the car within
            // one step.
            m_Rigidbody.velocity = Vector3.Lerp(m_Rigidbody.velocity, Vector3.zero, idleCurve.Evaluate(Time.deltaTime) * slowDownSpeed);

            for (var i = 0; i < 4; i++)
            {
                wheelData[i].isBraking = false;
                wheels[i].wheelCollider.motorTorque = 0f;
                wheels[i].wheelCollider.brakeTorque = 0f;
            }

            if (Mathf.Abs(currentVelocityMagnitude) < 1.3f)
            {
                StopVehicle(true);
            }
        }
        else
        {
            StopVehicle(false);
        }

        // Update Physics variables
        m_GroundedWheelCount = 0;

        avgSlip = 0f;

        // Order per wheel matters: GetWheelHit sets grounded and hit, and ComputeTireVelocity
        // reads them and substitutes a point for airborne wheels. GetWheelGroundMaterial counts
        // grounded wheels, and the slip step uses the local velocity just computed.
        for (var i = 0; i < m_WheelData.Length; i++)
        {
            var wd = m_WheelData[i];
            wd.origin = wd.transform.TransformPoint(wd.collider.center);
            GetWheelHit(wd);
            ComputeTireVelocity(wd);
            GetWheelGroundMaterial(wd);
            if (computeExtendedTireData)
            {
                ComputeExtendedTireData(wd, referenceDownforce);
            }
            ComputeTireSlip(wd);

            if (wd.grounded)
            {
                avgSlip += wd.hit.sidewaysSlip;
            }
        }

        // The sideways slips are summed with sign before the absolute value, so opposite slips
        // cancel. Four wheels at 0.5 give 2.0, which exceeds the 1.8 default and counts as
        // drifting.
        m_DriftAmount = Mathf.Abs(avgSlip);

        m_IsDrifting = driftLimit < m_DriftAmount;
    }

    public bool hasCollision;
    private bool isVehicleBraking;
    private bool geriIvmelenme;

    /// <summary>
    /// Resets the touch flags, the control values and the front wheel angles at once, so no held
    /// input carries over.
    /// </summary>
    public void Clear()
    {
        touchAccel = false;
        touchFootbrake = false;
        touchHandbrake = false;
        touchSteerLeft = false;
        touchSteerRight = false;

        steer = 0f;
        accel = 0f;
        footbrake = 0f;
        steering = 0f;
        steerAngle = 0f;

        wheels[0].wheelCollider.steerAngle = steerAngle;
        wheels[1].wheelCollider.steerAngle = steerAngle;
    }

    #region PhysicFunctions

    /// <summary>
    /// Cuts accel and motor torque unless the footbrake is held. Input reading or Move sets accel
    /// again on a later step, so the cut lasts only until then.
    /// </summary>
    private void BreakTorque()
    {
        if (footbrakePressed) return;

        accel = 0f;

        foreach (var wd in m_WheelData)
        {
            wd.collider.motorTorque = 0f;
        }
    }

    /// <summary>
    /// Hitting the offroad or car layer reports a crash and marks the drift as failed until contact
    /// ends. An offroad hit above 20 m/s relative speed (400 is 20 squared) also cuts torque.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (vehicleAudioController)
        {
            vehicleAudioController.CollisionEnter(col);
        }

        int layer = col.gameObject.layer;

        if (layer.Equals(Layers.offroad) || layer.Equals(Layers.car))
        {
            if (LevelManager.Instance != null)
            {
                LevelManager.Instance.Crashed();
            }
            m_DriftFailed = true;
        }

        if (layer.Equals(Layers.offroad))
        {
            if (col.relativeVelocity.sqrMagnitude > 400f)
            {
                BreakTorque();
            }
        }
    }

    /// <summary>
    /// Offroad contact cuts motor torque on every step that the contact persists.
    /// </summary>
    void OnCollisionStay(Collision col)
    {
        hasCollision = true;

        if (vehicleVisualsFX)
        {
            vehicleVisualsFX.CollisionStay(col);
        }
        if (vehicleAudioController)
        {
            vehicleAudioController.CollisionStay(col);
        }
        if (col.gameObject.layer.Equals(Layers.offroad))
        {
            BreakTorque();
        }
    }

    void OnCollisionExit(Collision col)
    {
        // hasCollision mirrors the most recent stay or exit callback.
        hasCollision = false;

        if (vehicleAudioController)
        {
            vehicleAudioController.CollisionExit(col);
        }

        int layer = col.gameObject.layer;

        if (layer.Equals(Layers.offroad) || col.gameObject.layer.Equals(Layers.car))
        {
            m_DriftFailed = false;
        }
    }

    /// <summary>
    /// The longitudinal slip uses the angularVelocity stored on the previous step before it is
    /// replaced with the free-rolling value, so it measures the change in forward contact speed.
    /// Going from 10 to 9.5 m/s gives -0.5.
    /// </summary>
    private void ComputeTireSlip(WheelData wd)
    {
        if (wd.grounded)
        {
            wd.tireSlip.x = wd.localVelocity.x;
            wd.tireSlip.y = wd.localVelocity.y - wd.angularVelocity * wd.collider.radius;
            wd.angularVelocity = wd.localVelocity.y / wd.collider.radius;
        }
        else
        {
            wd.tireSlip = Vector2.zero;
        }
    }

    private void ComputeTireVelocity(WheelData wd)
    {
        if (!wd.grounded)
        {
            // An airborne wheel gets a point at full suspension extension below its origin and the
            // wheel's up axis as normal, so the point velocity can still be sampled.
            wd.hit.point = wd.origin - (wd.transform.up * (wd.collider.suspensionDistance + wd.collider.radius));
            wd.hit.normal = wd.transform.up;
            wd.hit.collider = null;
        }

        // Find contact point velocity
        // This is actually the velocity at the origin, however because the wheels only rotates around the local Y axisis
        // the velocity will be correct for the contact point.
        Vector3 velocity = m_Rigidbody.GetPointVelocity(wd.hit.point);

        // Remove velocity due to connected body (ie ground vehicle)
        if (wd.hit.collider != null)
        {
            Rigidbody otherBody = wd.hit.collider.attachedRigidbody;

            if (otherBody != null)
            {
                velocity -= otherBody.GetPointVelocity(wd.hit.point);
            }
        }

        // Subtract normal component
        wd.velocity = velocity - Vector3.Project(velocity, wd.hit.normal);

        // Compute local velocity
        wd.localVelocity.y = Vector3.Dot(wd.hit.forwardDir, wd.velocity);
        wd.localVelocity.x = Vector3.Dot(wd.hit.sidewaysDir, wd.velocity);
    }

    /// <summary>
    /// Weights the lateral slip by the share of total speed that is lateral. With velocity (3, 4)
    /// and slip (3, 1), the lateral part is 3 × 3 / 5 = 1.8, giving a result of about 2.06. At or
    /// below 0.01 m/s it returns the plain slip magnitude.
    /// </summary>
    private static float ComputeCombinedSlip(Vector2 localVelocity, Vector2 tireSlip)
    {
        float vlen = localVelocity.magnitude;

        if (vlen > 0.01f)
        {
            float vlx = tireSlip.x * localVelocity.x / vlen;
            float vly = tireSlip.y;
            return Mathf.Sqrt(vlx * vlx + vly * vly);
        }

        return tireSlip.magnitude;
    }

    private float avgSlip;

    private void ComputeExtendedTireData(WheelData wd, float referenceDownforce)
    {
        // Combine lateral and longitudinal velocities
        wd.combinedTireSlip = ComputeCombinedSlip(wd.localVelocity, wd.tireSlip);

        // Set downforce ratio
        // Note: 90% of downforce is used to reduce body forces such as centripetal forces.
        wd.downforceRatio = wd.hit.force * 0.9f / referenceDownforce;
        if (isIdle && !handbrakePressed)
        {
            var speedFactor = curveSpeed * 1.7f;
            if (speedFactor > 1f) speedFactor = 1f;
            wd.downforceRatio *= speedFactor;
        }
    }

    private void GetWheelHit(WheelData wd)
    {
        // rayHit mirrors the hit point and normal for code that reads it instead of hit.
        wd.grounded = wd.collider.GetGroundHit(out wd.hit);
        wd.rayHit.point = wd.hit.point;
        wd.rayHit.normal = wd.hit.normal;
    }

    private void GetWheelGroundMaterial(WheelData wd)
    {
        if (wd.grounded)
        {
            // The count is reset to zero before the wheel loop in FixedUpdate, so it holds the
            // number of wheels grounded on this step.
            m_GroundedWheelCount++;
            UpdateGroundMaterialCached(wd.hit.collider.sharedMaterial, ref wd.lastPhysicMaterial, ref wd.groundMaterial);
        }
    }

    /// <summary>
    /// The manager is queried only when a wheel's collider material changes, so each wheel keeps
    /// its last lookup. Without a manager the ground material is set to null.
    /// </summary>
    private void UpdateGroundMaterialCached(PhysicMaterial colliderMaterial, ref PhysicMaterial cachedMaterial, ref GroundMaterial groundMaterial)
    {
        if (groundMaterialManager != null)
        {
            if (colliderMaterial != cachedMaterial)
            {
                cachedMaterial = colliderMaterial;
                groundMaterial = groundMaterialManager.GetGroundMaterial(colliderMaterial);
            }
        }
        else
        {
            groundMaterial = null;
        }
    }

    #endregion PhysicFunctions

    private float lastButtonPressTime;
    private float referenceDownforce;
    #region UtilityFunctions

    /// <summary>
    /// Vector3.up × -downForce × km/h points downward and grows with speed: 200 at 100 km/h gives
    /// 20000 N for one step. It is skipped during autoStart or when gearUpPos is unset.
    /// </summary>
    private void AddDownForce()
    {
        if(gearUpPos != null && !autoStart)
        m_Rigidbody.AddForceAtPosition(Vector3.up * -downForce * currentSpeedKMH, gearUpPos.position);
    }

    #endregion UtilityFunctions

    float steerVel;

    [HideInInspector]
    public Vector3 lowPassValue;

    /// <summary>
    /// Exponential smoothing: each call keeps 5/6 of the previous value, so a jump from 0 to 0.6
    /// reads 0.1 after one call.
    /// </summary>
    private Vector3 LowPassFilterAccelerometer()
    {
        lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
        return lowPassValue;
    }

    float LowPassFilterFactor;
    /// <summary>
    /// Briefly enables the gyro to seed the filter from the current acceleration, then disables it.
    /// The control getter turns it back on when the tilt option is active.
    /// </summary>
    void Start()
    {
        LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;

        Input.gyro.enabled = true;
        lowPassValue = Input.acceleration;
        Input.gyro.enabled = false;
    }
}
