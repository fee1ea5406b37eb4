using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds this car's route from its current waypoint and moves target ahead of the car along it
/// each frame.
/// </summary>
public class WaypointProgressTracker : MonoBehaviour
{
    // This script can be used with any objects that need to follow a WaypointCircuit.
    public enum ProgressStyle
    {
        SmoothAlongRoute,   // Track the waypoints with a smoothed transition between points. Does not automatically choose next waypoint
        PointToPoint,       // Track the waypoints by heading directly to each node, and changing immediately when within range of next.
    }

    [SerializeField] private UnityEngine.Transform[] pointers;
    // A reference to the waypoint-based route we should follow
    [SerializeField] private WaypointCircuit circuit;
    [SerializeField] private ProgressStyle progressStyle = ProgressStyle.SmoothAlongRoute;                  // whether to follow the waypoints in a point to point zigzag, or smoothly around.

   [SerializeField] int maxTry = 200;

    // A position marker on the route
    public Transform target;
    [SerializeField] private float otherLookForTargetOffset = 10f;                                          // A point less than the lookahead distance towards which the car will aim, when seeking a target point           
    private float lookAheadForTargetOffset = 5f;                                                            // The offset ahead along the route that the we will aim for
    [SerializeField] private float lookAheadForTargetFactor = 0.1f;                                         // A multiplier adding distance ahead along the route to aim for, based on current speed
    [SerializeField] private float lookAheadForSpeedOffset = 10f;                                           // The offset ahead only the route for speed adjustments (applied as the rotation of the waypoint target transform)
    [SerializeField] private float lookAheadForSpeedFactor = 0.2f;                                          // A multiplier adding distance ahead along the route for speed adjustments
    [SerializeField] private float pointToPointThreshold = 4;
    public WaypointCircuit.RoutePoint targetPoint { get; private set; }
    public WaypointCircuit.RoutePoint speedPoint { get; private set; }
    public WaypointCircuit.RoutePoint progressPoint { get; private set; }
    public bool setted = false;
    private float progressDistance;                                     // The progress round the route, used in smooth mode.
    private int progressNum;                                            // the current waypoint number, used in point-to-point mode.
    private Vector3 lastPosition;                                       // Used to calculate current speed (since we may not have a rigidbody component)
    private float speed;                                                // current speed of this object (calculated from delta since last frame)
    private Transform myTransform;
    VehicleAIControl aiController;
    float deltaTime;

    /// <summary>
    /// Driving stays off until Set builds the route one second later. The Invoke string must match
    /// the method name.
    /// </summary>
    private void OnEnable()
    {
        myTransform = transform;
        GameObject circuitObj = GameObject.FindGameObjectWithTag("WaypointCircuit");
        if (circuitObj == false)
        {
            return;
        }
        aiController = GetComponent<VehicleAIControl>();
        circuit = circuitObj.GetComponent<WaypointCircuit>();
        aiController.SetDriving(false);
        setted = false;
        deltaTime = 0f;
        lastPosition = myTransform.position;
        progressNum = 0;
        progressDistance = 0;
        Invoke("Set", 1);
    }

    /// <summary>
    /// Collects waypoints from this car's current index (−1 treated as 0) and wraps once round the
    /// lap. For example, with 10 waypoints and index 7, the order is 7, 8, 9, 0…6. maxTry is
    /// overwritten with the waypoint count, so the serialized value is not used. An empty waypoint
    /// array gives an empty list.
    /// </summary>
    public void Set()
    {
        List<Transform> aligningWaypointsList = new List<Transform>();
        
        int myInd = GetComponent<TrackingCarInfo>().currentWaypointInd;
        if (myInd == -1)
        {
            myInd = 0;
        }        
        int wNum = myInd;

        if (wNum >= CachedComponents.Instance.waypoints.Length)
        {
            wNum = 0;
        }
        maxTry = CachedComponents.Instance.waypoints.Length;
        while (maxTry > 0)
        {
            maxTry--;
            if (wNum == -1)
            {
                wNum = 0;
            }
            if (aligningWaypointsList.Contains(CachedComponents.Instance.waypoints[wNum]))
            {
                break;
            }
            aligningWaypointsList.Add(CachedComponents.Instance.waypoints[wNum]);
            wNum++;
            if (wNum >= CachedComponents.Instance.waypoints.Length)
            {
                wNum = 0;
            }
        }
        circuit.CreatePath(this, aligningWaypointsList);
        setted = true;
        Setted();
    }
    
    /// <summary>
    /// Progress is reset before driving is enabled, so the first route sample starts at distance 0.
    /// </summary>
    void Setted()
    {
        Refreshed();
        progressNum = 0;    
        if (aiController)
            aiController.SetDriving(true);
    }

    private void Update()
    {
        // Zeroing deltaTime skips the speed sample on the first frame after resuming.
        if (!enabled || !circuit || !target || !setted)
        {
            deltaTime = 0;
            return;
        }
        if (progressStyle == ProgressStyle.SmoothAlongRoute)
        {
            // determine the position we should currently be aiming for
            // (this is different to the current progress position, it is a a certain amount ahead along the route)
            // we use lerp as a simple way of smoothing out the speed over time.
            if (deltaTime > 0) speed = Mathf.Lerp(speed, (lastPosition - myTransform.position).magnitude / deltaTime, deltaTime);
            // Aims 5 + 0.1 × speed ahead along the route, 7 at speed 20. Rotation comes from 10 +
            // 0.2 × speed ahead, 14 at speed 20.
            target.position =
                circuit.GetRoutePoint(this, progressDistance + lookAheadForTargetOffset + lookAheadForTargetFactor * speed).position;
            target.rotation =
                Quaternion.LookRotation(
                    circuit.GetRoutePoint(this, progressDistance + lookAheadForSpeedOffset + lookAheadForSpeedFactor * speed).direction);            
            // get our current progress along the route
            progressPoint = circuit.GetRoutePoint(this, progressDistance);
            Vector3 progressDelta = progressPoint.position - myTransform.position;
            // Once the car is past the tracked point, progress moves by half the gap per frame, so
            // it catches up over several frames. progressDistance never decreases here.
            if (Vector3.Dot(progressDelta, progressPoint.direction) < 0)                        // check the dot product to see if we have moved past the point we are tracking
            {
                progressDistance += progressDelta.magnitude * 0.5f;
            }
            lastPosition = myTransform.position;
        }
        else
        {
            // Within pointToPointThreshold (4) of the target, moves to the next waypoint, wrapping
            // to 0 after the last.
            if ((target.position - myTransform.position).sqrMagnitude < pointToPointThreshold * pointToPointThreshold)
                        // check if we are close enough to our current waypoint, if so set progress num to next waypoint
            {
                progressNum = (progressNum + 1)%circuit.Waypoints(this).Length;
            }

            target.position = circuit.Waypoints(this)[progressNum].position;
            target.rotation = circuit.Waypoints(this)[progressNum].rotation;
            progressPoint = circuit.GetRoutePoint(this, progressDistance);
            Vector3 progressDelta = progressPoint.position - myTransform.position;
            if (Vector3.Dot(progressDelta, progressPoint.direction) < 0)
                        // check the dot product to see if we have moved past the point we are tracking
            {
                    // Point-to-point mode advances by the full gap.
                    progressDistance += progressDelta.magnitude;
            }
            lastPosition = myTransform.position;
        }
        // Kept for the next Update's speed estimate.
        deltaTime = Time.deltaTime;
    }

    /// <summary>
    /// Unity also calls a method named Reset in the editor when the component is added or reset.
    /// </summary>
    public void Reset()
    {
        if (!circuit)
        {
            return;
        }
        progressDistance = 0;
        progressNum = 0;
        if (progressStyle == ProgressStyle.PointToPoint)
        {      
            target.position = circuit.Waypoints(this)[progressNum].position;
            target.rotation = circuit.Waypoints(this)[progressNum].rotation;
        }
    }

    public void Refreshed()
    {
        progressDistance = 0;
        lastPosition = myTransform.position;
    }

    public Vector3 RoutePosition
    {
        get 
        {
            return circuit.GetRoutePosition(this,progressDistance);
        }
    }

    public Vector3 targetPosition
    {
        get
        {
            return target.position;
        }
    }

    public float targetAngle
    {
        get
        {
            Vector3 relative = this.myTransform.InverseTransformPoint(this.target.position);
            return Mathf.Atan2(relative.x, relative.z) * Mathf.Rad2Deg;
        }
    }

    public Quaternion lookRot
    {
        get 
        {
            // Route direction 15 units ahead of current progress.
            return Quaternion.LookRotation(circuit.GetRoutePoint(this, progressDistance + 15).direction);
        }
    }

    private void OnDrawGizmos()
    {
        if (!Application.isPlaying)
            return;

        // Exceptions are swallowed, so gizmos are skipped while target or circuit is unassigned.
        try 
        {        
            Gizmos.color = Color.green;
            Gizmos.DrawLine(myTransform.position,target.position);
            Gizmos.DrawWireSphere(RoutePosition, 1f);
            Gizmos.color = Color.yellow;
            Gizmos.DrawLine(target.position, target.position + target.forward);
        }
        catch
        {
        }
    }
}
