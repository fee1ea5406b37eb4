/*
 * Records a vehicle's motion, driver inputs and its material's "_DustValue" into parallel lists of
 * snapshots and timestamps, then hands a copy to the cached vehicle base as intro data. A
 * level-state event drives it: Ready clears the lists and turns recording on, and Started copies
 * what has been gathered so far. Update advances a private clock with time-scaled delta, and
 * Recording takes a snapshot each time an accumulated timer reaches the interval, so snapshots[i]
 * always pairs with times[i].
 */
using UnityEngine;
using System.Collections.Generic;

public class IntroRecorder : MonoBehaviour
{
    [SerializeField]
    private float recordingInterval = .1f;

    private bool canRecording = false;
    private float recordingTimer = 0;
    [HideInInspector]
    public bool isRecording = false;

    [HideInInspector] public float myTime;
    private Transform m_Transform;
    private Rigidbody m_Rigidbody;

    private Material mat;

    [HideInInspector]
    public List<Snapshot> snapshots = new List<Snapshot>();

    [HideInInspector]
    public List<float> times = new List<float>();

    private float deltaTime;

    VehicleController vehicleController;

    [HideInInspector]
    public RacerType racerType;

    [HideInInspector]
    public ObjectRecorder playerRecorder;


    private bool isFirstRecoring = true;

    private bool waiting = false;


    public void SaveVehicleIntro()
    {
        // The lists are copied so that the Reset on the next Ready, which clears snapshots and
        // times, leaves the saved intro untouched.
        CachedComponents.Instance.vehicleBase.introData = new VehicleIntroData(new List<Snapshot>(snapshots), new List<float>(times));
    }



    protected Snapshot CopySnapshot()
    {
        Snapshot snapshot = new Snapshot();
        snapshot.position = m_Transform.position;
        snapshot.rotation = m_Transform.rotation;
        snapshot.velocity = m_Rigidbody.velocity;
        snapshot.angularVelocity = m_Rigidbody.angularVelocity;
        snapshot.gasPressed = vehicleController.gasPressed;
        snapshot.handbrakePressed = vehicleController.handbrakePressed;
        snapshot.footbrakePressed = vehicleController.footbrakePressed;
        snapshot.steering = vehicleController.steering;
        snapshot.dustValue = mat.GetFloat("_DustValue");
        return snapshot;
    }

    protected Snapshot LastSnapshot()
    {
        Snapshot snapshot = new Snapshot();
        snapshot.position = m_Transform.position;
        snapshot.rotation = m_Transform.rotation;
        snapshot.gasPressed = false;
        snapshot.handbrakePressed = false;
        snapshot.footbrakePressed = false;
        snapshot.steering = vehicleController.steering;
        snapshot.velocity = new Vector3(0, 0, 0);
        snapshot.angularVelocity = new Vector3(0, 0, 0);
        return snapshot;
    }


    void Start()
    {
        m_Transform = transform;

        m_Rigidbody = GetComponent<Rigidbody>();

        // The first MeshRenderer found on this object or its children supplies the material whose
        // dust value each snapshot samples.
        mat = GetComponentInChildren<MeshRenderer>().sharedMaterial;
    }


    void OnEnable()
    {
        vehicleController = GetComponent<VehicleController>();
        Delegates.OnLevelStateChanged += OnLevelStateChanged;
    }

    void OnDisable()
    {
        // Any pending Invoke of Stop is dropped and recording stops at once, and the handler is
        // removed so level events can no longer restart it.
        CancelInvoke("Stop");
        Stop();
        Delegates.OnLevelStateChanged -= OnLevelStateChanged;
    }

    void OnLevelStateChanged(LevelState _state)
    {
        if (_state == LevelState.Started)
        {
            //Her araba araba spawn olduğunda 
            SaveVehicleIntro();
        }
        else 
        if (_state == LevelState.Ready)
        {
            //Level sıfırlandığı zaman 
            StartNewRecording();
        }

    }


    /// <summary>
    /// The first two frames report a fixed 0.02 s. Later frames use the real unscaled delta capped
    /// at Time.maximumDeltaTime, so a 0.5 s hitch with a 0.33 s cap counts as 0.33 s.
    /// </summary>
    float unscaledDeltaTime
    {
        get
        {
            // Avoid large delta time spike on first frame, which can cause some bugs
            return (Time.frameCount <= 2) ? 0.02f : Mathf.Min(Time.unscaledDeltaTime, Time.maximumDeltaTime);
        }
    }

    void Update()
    {
        if (!enabled) return;

        // Multiplying by timeScale stops the recording clock while timeScale is 0 and speeds it up
        // or slows it down with the game.
        deltaTime = unscaledDeltaTime * Time.timeScale;

        if (canRecording)
            Recording();

    }

    protected void Stop()
    {
        // isRecording is only set true inside Recording, so it reports true from the first
        // recorded frame until Stop.
        isRecording = false;
        canRecording = false;

    }

    protected void PrepareRecording()
    {
        // Reset runs first because it clears canRecording; setting the flag afterwards leaves
        // recording on with empty lists and a zeroed clock.
        Reset();
        Custom.DebugLog("Yeni Intro kaydı başladı");
        canRecording = true;
    }

    protected void Recording()
    {
        myTime += deltaTime;
        isRecording = true;

        // With interval 0.1 and steady 0.02 s frames, the timer is still 0 on the first frame. The
        // first sample lands on about the sixth frame, with myTime near 0.12. After that, samples
        // come every five frames, because the reset drops any overshoot.
        if (recordingTimer >= recordingInterval)
        {
            recordingTimer = 0;
            snapshots.Add(CopySnapshot());
            times.Add(myTime);

        }
        recordingTimer += deltaTime;

    }

    protected void Reset()
    {
        canRecording = false;
        snapshots.Clear();
        times.Clear();
        recordingTimer = 0;
        myTime = 0;
    }

    public void StartNewRecording()
    {
        PrepareRecording();
    }

}
