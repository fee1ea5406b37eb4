/*
 * Replays recorded intro data on a vehicle by moving an internal clock forward and blending the
 * two snapshots whose timestamps surround it. The blend is written into the transform, rigidbody,
 * VehicleController inputs and the material's dust value. PrepareIntro must run first: it loads
 * the lists, snaps to the first snapshot and switches state to Playback, the only state in which
 * Update advances. When no later snapshot is left, state becomes PlaybackFinished and the vehicle
 * keeps the last applied values.
 */
using UnityEngine;
using System.Collections.Generic;

public class IntroReplayer : MonoBehaviour
{

    [SerializeField]
    private ReplayState state;
    private float myTime;
    private float deltaTime;
    private Transform trans;
    /// <summary>
    /// Transform, Rigidbody and VehicleController are fetched on first use, so PrepareIntro works
    /// even when it is called before this component's Start.
    /// </summary>
    private Transform m_Transform { get { if (trans == null)trans = transform; return trans; } }
    private Rigidbody rigid;
    private Rigidbody m_Rigidbody { get { if (rigid == null)rigid = GetComponent<Rigidbody>(); return rigid; } }

    private VehicleController m_VehicleController;
    private VehicleController vehicleController { get { if (m_VehicleController == null)   m_VehicleController = GetComponent<VehicleController>(); return m_VehicleController; } }
    /// <summary>
    /// Set in Start; until then it is null and ApplySnapshot skips the dust value.
    /// </summary>
    private Material mat;

    private bool canPlayback = false;
    private int replayInd = 0;

    private List<Snapshot> snapshots = new List<Snapshot>();
    private List<float> times = new List<float>();
    private Snapshot earlierSnapshot = new Snapshot();
    private Snapshot laterSnapshot = new Snapshot();
    private Snapshot interpolatedSnapshot;
    private float laterTime;
    private float earlierTime;

    /// <summary>
    /// Scales the playback clock; PrepareIntro resets it to 1 and nothing here changes it.
    /// </summary>
    private float timeScale =1;

    VehicleIntroData introReplay;

    float unscaledDeltaTime
    {
        get
        {
            // Avoid large delta time spike on first frame, which can cause some bugs
            return (Time.frameCount <= 2) ? 0.02f : Mathf.Min(Time.unscaledDeltaTime, Time.maximumDeltaTime);
        }
    }

    protected Snapshot LerpSnapshots(Snapshot from, Snapshot to, float t)
    {
        Snapshot snapshot = new Snapshot();
        snapshot.position = Vector3.Lerp(from.position, to.position, t);
        snapshot.rotation = Quaternion.Lerp(from.rotation, to.rotation, t);
        // Button states can't be blended, so they take the later snapshot's value for any t.
        // Numeric fields are interpolated, and Unity's Lerp clamps t to 0..1, so no value runs
        // past either snapshot.
        snapshot.gasPressed = to.gasPressed;
        snapshot.footbrakePressed = to.footbrakePressed;
        snapshot.handbrakePressed = to.handbrakePressed;
        snapshot.velocity = Vector3.Lerp(from.velocity, to.velocity, t);
        snapshot.angularVelocity = Vector3.Lerp(from.angularVelocity, to.angularVelocity, t);
        snapshot.steering = Mathf.Lerp(from.steering, to.steering, t);
        snapshot.dustValue = Mathf.Lerp(from.dustValue, to.dustValue, t);
        return snapshot;

    }

    protected void ApplySnapshot(Snapshot snapshot)
    {
        m_Transform.position = snapshot.position;
        m_Transform.rotation = snapshot.rotation;

        vehicleController.gasPressed = snapshot.gasPressed;
        vehicleController.footbrakePressed = snapshot.footbrakePressed;
        vehicleController.handbrakePressed = snapshot.handbrakePressed;
        vehicleController.steering = snapshot.steering;

        m_Rigidbody.velocity = snapshot.velocity;
        m_Rigidbody.angularVelocity = snapshot.angularVelocity;

        if (mat != null)
            mat.SetFloat("_DustValue", snapshot.dustValue);
    }

    /// <summary>
    /// Steps one pair forward: the pair becomes snapshots[replayInd] and snapshots[replayInd+1],
    /// then the index advances. On the last snapshot only the earlier side is set and false is
    /// returned, which Playback treats as the end. With 3 snapshots, the calls at index 0 and 1
    /// succeed and the third call returns false.
    /// </summary>
    protected bool TryFindNextSnapshot()
    {

        if (snapshots.Count < 1)
            return false;

        earlierSnapshot = snapshots[replayInd];
        earlierTime = times[replayInd];
        if (replayInd + 1 >= snapshots.Count)
            return false;

        laterSnapshot = snapshots[replayInd + 1];
        laterTime = times[replayInd + 1];
        replayInd++;
        return true;
    }

    /// <summary>
    /// Mirrors TryFindNextSnapshot backwards: the current index becomes the later side and the one
    /// before it the earlier side; at index 0 it returns false.
    /// </summary>
    protected bool TryFindEarlierSnapshot()
    {

        if (snapshots.Count < 1)
            return false;

        laterSnapshot = snapshots[replayInd];
        laterTime = times[replayInd];
        if (replayInd - 1 < 0)
            return false;

        earlierSnapshot = snapshots[replayInd - 1];
        earlierTime = times[replayInd - 1];
        replayInd--;
        return true;
    }

    void Start()
    {
        mat = GetComponentInChildren<MeshRenderer>().sharedMaterial;

    }

    void Update()
    {
        deltaTime = unscaledDeltaTime * Time.timeScale;

        if (!enabled)
            return;

        if (state == ReplayState.Initialize)
            return;

        if (state == ReplayState.PlaybackFinished)
            return;

        if (state == ReplayState.Playback)
            Playback();
    }

    public void PrepareIntro(VehicleIntroData intro)
    {
        // Stop sets state to Stop, so if the data proves too short, the replayer stays idle
        // instead of resuming an earlier playback.
        Stop();

        vehicleController.Pause(false);
        replayInd = 0;
        laterTime = 0;
        earlierTime = 0;
        myTime = 0;
        timeScale = 1;

        // A null intro keeps whatever lists were loaded before; otherwise the intro's lists are
        // used by reference, not copied.
        if(intro !=null)
        {
            snapshots = intro.snapshots;
            times = intro.times;
        }
       

        // At least two snapshots are needed to interpolate, and snapping to the first puts the
        // vehicle at the recorded start before Update begins.
        if (snapshots.Count > 1)
        {
            ApplySnapshot(snapshots[0]);
            state = ReplayState.Playback;
        }
        else
        {
            Custom.DebugLog(gameObject.name + " intro verisi yok");
        }

        enabled = true;
    }

    protected void Playback()
    {
        myTime += deltaTime * timeScale;


        // laterTime starts at 0, so the first Playback frame always fetches the pair at indices 0
        // and 1; only one step is taken per frame.
        if (myTime >= laterTime)
        {
            canPlayback = TryFindNextSnapshot();
            if (!canPlayback)
            {
                state = ReplayState.PlaybackFinished;
            }
        }

        // canPlayback keeps its value between frames, so frames that don't step still blend the
        // current pair.
        if (canPlayback)
        {
            //normalize
            float t = (earlierTime - myTime) / (earlierTime - laterTime);
            // t is the fraction of the way from earlierTime to laterTime: with earlier 0.2, later
            // 0.3 and myTime 0.25, t = (0.2−0.25)/(0.2−0.3) = 0.5.
            interpolatedSnapshot = LerpSnapshots(earlierSnapshot, laterSnapshot, t);
            ApplySnapshot(interpolatedSnapshot);
        }
    }

    protected void Stop()
    {
        state = ReplayState.Stop;
    }
    
}
