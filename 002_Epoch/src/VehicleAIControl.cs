/*
 * Drives one AI car on each physics step toward a Target transform that is cached from its own
 * hierarchy. FixedUpdate first shows the shadow when the car is near the player. It then scans
 * nearby colliders to set short-lived avoidance values, and moves the collider to aiLayer once
 * nothing has been close for a second. In racing states it tracks whether the player is on radar
 * and has overtaken this car, and hides the car through AIManager once it is out of view. Unless
 * the car is stopped, it picks a desired speed from the brake condition, offsets the target
 * sideways, and turns speed error and target angle into Move inputs.
 */
using UnityEngine;

public class VehicleAIControl : MonoBehaviour
{
	/// <summary>
	/// Layers that the 8 m overlap sphere in CollisionDetection reports.
	/// </summary>
	[SerializeField] LayerMask detectCollision;

	public bool debug = false;

    /// <summary>
    /// Chooses how FixedUpdate lowers desiredSpeed below maxSpeed; with NeverBrake it stays at
    /// maxSpeed.
    /// </summary>
    public enum BrakeCondition
    {
        NeverBrake,                 // the car simply accelerates at full throttle all the time.
        TargetDirectionDifference,
        TargetDistance,
    }


    [Range(0, 1)][SerializeField] private float m_CautiousSpeedFactor = 0.05f;               // percentage of max speed to use when being maximally cautious
    [Range(0, 180)][SerializeField] private float m_CautiousMaxAngle = 50f;                 // angle of approaching corner to treat as warranting maximum caution
    [SerializeField] private float m_CautiousMaxDistance = 100f;                            // distance at which distance-based cautiousness begins
    [SerializeField] private float m_CautiousAngularVelocityFactor = 30f;                   // how cautious the AI should be when considering its own current angular velocity (i.e. easing off acceleration if spinning!)
    /// <summary>
    /// Steer sent to Move is the sign of the target angle times this, so the default gives exactly
    /// ±0.05 whatever the angle, except in the high-speed turn case.
    /// </summary>
    [SerializeField] private float m_SteerSensitivity = 0.05f;
    /// <summary>
    /// Multiplies the speed error when speeding up: desired 120 and current 100 give (120−100)×0.04
    /// = 0.8 throttle before wander.
    /// </summary>
    [SerializeField] private float m_AccelSensitivity = 0.04f;
    /// <summary>
    /// Used instead of the accel sensitivity when desiredSpeed is below the current speed, so at 1
    /// a 1 km/h excess already gives −1 after clamping.
    /// </summary>
    [SerializeField] private float m_BrakeSensitivity = 1f;
    [SerializeField] private float m_LateralWanderDistance = 3f;                            // the amount that the car can wander from the path
    [SerializeField] private float m_LateralWanderSpeed = 0.1f;                             // the speed at which the car will wander laterally
    [Range(0, 1)][SerializeField] private float m_AccelWanderAmount = 0.1f;                 // the amount of acceleration/deceleration that will be applied
    [SerializeField] private float m_AccelWanderSpeed = 0.1f;                               // the speed at which the car will alter its acceleration
    [SerializeField] private BrakeCondition m_BrakeCondition = BrakeCondition.TargetDistance;// what should the AI consider when accelerating/braking?
    #region AvoidOtherCarModule
    private float m_AvoidOtherCarTime;                          // time until which to avoid the car we recently collided with
    private float m_AvoidOtherCarSlowdown;                      // how much to slow down due to colliding with another car, whilst avoiding
    private float m_AvoidPathOffset;                            // direction (-1 or 1) in which to offset path to avoid other car, whilst avoiding
    #endregion

     private float avoidOtherCarTime;                          // time until which to avoid the car we recently collided with
     private float avoidOtherCarSlowdown;                      // how much to slow down due to colliding with another car, whilst avoiding
     private float avoidPathOffset;                            // direction (-1 or 1) in which to offset path to avoid other car, whilst avoiding
    private float m_ReachTargetThreshold = 2f;                  // proximity to target to consider we 'reached' it, and stop driving.
    private float slowDownFactor = 1f;
    /// <summary>
    /// SetDriving writes it; while false, or while Target is missing, FixedUpdate zeroes horizontal
    /// velocity and spin and sends an all-zero Move.
    /// </summary>
    public bool m_Driving;                                     // whether the AI is currently actively driving or stopped.
    /// <summary>
    /// Refreshed only when isSeenByPlayer runs, which happens only after this car has been
    /// overtaken during racing states.
    /// </summary>
    public bool isVisible;
    /// <summary>
    /// Set when the player's collider enters the sphere or when this car is one or two waypoints
    /// ahead. Cleared when the player goes the wrong way or once the overtake fires.
    /// </summary>
    public bool playerOnRadar;
    /// <summary>
    /// Latches true in Overtaked. Only OnEnable or OnDisable clear it, so each enable reports at
    /// most one overtake.
    /// </summary>
    public bool overtaked;
    GameObject radarObj;
    /// <summary>
    /// Reset to m_SteerSensitivity every step and raised to 1 only while the sharp fast-turn
    /// condition holds.
    /// </summary>
    float steeringSens = 0;
    float handbrake = 0; 
	/// <summary>
	/// Latched true by SlowDown(true) or when the level reaches Timeout, RoundFinished or GameOver.
	/// Only SlowDown(false) or OnEnable/OnDisable clear it.
	/// </summary>
	bool slowDown;
    [HideInInspector] public VehicleAI aiInfo;
    private GameObject shadow;
    /// <summary>
    /// Last time another collider was within 5 m. The collider moves to aiLayer only after one full
    /// second with no such hit.
    /// </summary>
    float collisionTime;
    private const string targetStr = "Target";
    public Transform m_Target;
    private Transform m_PlayerTransform;   
    /// <summary>
    /// When m_Target is unset, searches this car's hierarchy for the transform named by targetStr
    /// and caches it; SetTarget replaces it directly.
    /// </summary>
    private Transform Target
    {           
        get 
        {
            if (m_Target == null)
            {
                m_Target = Custom.SearchHierarchyForBone (myTransform, targetStr, true);
            }
            return m_Target;
        }            
    }
    private const string shadowStr = "Shadow";
    private TrackingCarInfo m_PlayerTrackingInfo;
    /// <summary>
    /// Each read returns a new value in 0–100, used as the second Perlin coordinate for lateral and
    /// throttle wander.
    /// </summary>
    private float m_RandomPerlin
    {
        get { return Random.value * 100; }            // used for offsetting AI pathfinding noise, to give more specific lateral variation
    }
    private Transform playerTransform
    {          
        get 
        {
            if (m_PlayerTransform == null)
            {              
                m_PlayerTransform = CachedComponents.Instance.playerTransform;
            }
            return m_PlayerTransform;
        }
    }
    
    /// <summary>
    /// Squared distance to the player with height dropped. Thresholds in this class are 100 (10 m),
    /// 625 (25 m) and 1225 (35 m).
    /// </summary>
    float sqrDistance
    {              
        get 
        {                      
            Vector3 tempFront = new Vector3(myTransform.position.x, 0f, myTransform.position.z);
            Vector3 tempPlayer = new Vector3(playerTransform.position.x, 0f, playerTransform.position.z);
            return (tempFront - tempPlayer).sqrMagnitude;
        }
    }    
    bool closeToPlayer 
    {
        get 
        { 
            return sqrDistance < 1225f;
        }
    }
       
    /// <summary>
    /// Also stores the result in isVisible as a side effect.
    /// </summary>
    bool isSeenByPlayer()
    {
        isVisible = Custom.isObjectOnScreen(Camera.main, myTransform);               
        return isVisible;
    }

    /// <summary>
    /// True only while driving and not in slowdown.
    /// </summary>
    public bool canRefresh
    {
        get 
        { 
            return (m_Driving && !slowDown);
        }
    }
    #region SHADOW
    /// <summary>
    /// Does nothing until a Shadow child has been found, which happens only when myTransform first
    /// resolves.
    /// </summary>
    void ActivateShadow(bool activate)
    {                   
        if (shadow != null)            
        {
            shadow.SetActive(activate);
        }
    }
    #endregion
    private TrackingCarInfo playerTrackingInfo
    {
        get 
        {
            if (m_PlayerTrackingInfo == null)
            {
                m_PlayerTrackingInfo = CachedComponents.Instance.playerTrackingInfo;
            }
            return m_PlayerTrackingInfo;
        }
    }

    /// <summary>
    /// When false, FixedUpdate leaves the shadow in whatever state it was in.
    /// </summary>
    [HideInInspector] public bool activateShadow = true;

    /// <summary>
    /// CollisionDetection sets it false at the start of every scan, and true again only for a hit
    /// within 5 m.
    /// </summary>
    [SerializeField] private bool collisionExists = true;

    private BoxCollider m_Collider;

    /// <summary>
    /// First BoxCollider on this object or its children. Its GameObject layer switches between
    /// aiRefreshLayer and aiLayer.
    /// </summary>
    private BoxCollider myCollider
    {
        get 
        {
            if (m_Collider == null)
            {
                m_Collider = GetComponentInChildren<BoxCollider>();
            }
            return m_Collider;
        }
    }

    /// <summary>
    /// The Shadow lookup happens only on this first resolve, so ActivateShadow has no effect before
    /// myTransform has been read once.
    /// </summary>
    private Transform myTransform
    {
        get
        {
            if (m_transform == null)
            {
                m_transform = transform;
				Transform shadowTransform = Custom.SearchHierarchyForBone (m_transform, shadowStr, false);
				if(shadowTransform != null)
					shadow = shadowTransform.gameObject;
            }
            return m_transform;
        }
    }
    private Transform m_transform;
    
    private Rigidbody rigid;
    private Rigidbody m_Rigidbody
    {
        get 
        {
            if (rigid == null)
            {
                rigid = GetComponent<Rigidbody>();
            }
            return rigid;
        }
    }

    private WaypointProgressTracker m_waypointProgressTracker;
    private WaypointProgressTracker waypointProgressTracker
    {
        get 
        {
            if (m_waypointProgressTracker == null)
            {
                m_waypointProgressTracker = GetComponent<WaypointProgressTracker>();
            }
            return m_waypointProgressTracker;
        }
    }

    private TrackingCarInfo m_trackingInfo;
    private TrackingCarInfo trackingInfo
    {
        get 
        {
            if (m_trackingInfo == null)
            {
                m_trackingInfo = GetComponent<TrackingCarInfo>();
            }
            return m_trackingInfo;
        }
    }

    private VehicleController m_vehicleController;
    private VehicleController vehicleController
    {
        get
        {
            if (m_vehicleController == null)
            {
                m_vehicleController = GetComponent<VehicleController>();
            }
            return m_vehicleController;
        }
    }


    /// <summary>
    /// Resets radar, overtake and slowdown state and puts the collider on aiRefreshLayer. Setting
    /// collisionTime to now makes the switch to aiLayer wait at least one second.
    /// </summary>
    private void OnEnable()
    {
        ActivateShadow(false);      
        myCollider.gameObject.layer = Layers.aiRefreshLayer;
        steeringSens = m_SteerSensitivity;
        overtaked = false;
        playerOnRadar = false;
        collisionExists = true;
        slowDown = false;
        collisionTime = Time.time;
    }

    private void OnDisable()
    {
        myCollider.gameObject.layer = Layers.aiRefreshLayer;
        collisionExists = true;
        overtaked = false;
        playerOnRadar = false;
        slowDown = false;
    }
   
    float playerPosition
    {
        get
        {
            return playerTrackingInfo.GetPosScore();
        }
    }

    /// <summary>
    /// A lap lead always counts. On the same lap the player needs a higher waypoint index and more
    /// than 10 m of separation: waypoint 12 against 10 at 15 m gives true, at 8 m false.
    /// </summary>
    bool isPlayerInFront
    {
        get 
        {            
            if (playerTrackingInfo.laps > trackingInfo.laps)
            {
                return true;
            }
            else if (playerTrackingInfo.laps == trackingInfo.laps && playerTrackingInfo.currentWaypointInd > trackingInfo.currentWaypointInd && sqrDistance > 100)
            {
                return true;
            }
            return false;
        }
    }

    bool playerWrongWay
    {
        get
        {
            return playerTrackingInfo.goingToWrongWay;
        }
    }

    /// <summary>
    /// Runs at most once per enable, because the check in FixedUpdate requires overtaked to be
    /// false. It also puts this car into slowdown.
    /// </summary>
    private void Overtaked()
    {       
        SlowDown(true);
        overtaked = true;
        playerOnRadar = false;
        playerTrackingInfo.Overtaked();              
    }

    
    private void CollisionDetection()
    {
        
        collideAIs = new Collider[5];
        collisionExists = false;
        // Radius 8 m, triggers ignored, at most five colliders stored; hitCount bounds the loop.
        int hitCount = Physics.OverlapSphereNonAlloc(myTransform.position, 8, collideAIs, detectCollision, QueryTriggerInteraction.Ignore);
        for(int i = 0; i < hitCount; i++)        
          {

              GameObject theHit = collideAIs[i].gameObject;
                    Transform theHitTransform = theHit.transform;
                    // Skips colliders whose direct parent is this car, so its own child colliders
                    // don't count as hits.
                    if (theHitTransform.parent != null && theHitTransform.parent.gameObject == this.gameObject)
                    {
                        continue;
                    }
                    int layer = theHit.layer;

                    // A player collider inside the sphere puts the player on radar, unless this
                    // car was already overtaken.
                    if (Layers.isPlayerLayer(layer) && overtaked == false)
                    {
                        playerOnRadar = true;                       
                    }
                        Vector3 dist = (myTransform.position - theHitTransform.position);
                        float sqrDist = dist.sqrMagnitude;
                        // 25 is 5 m squared. The value is overwritten for each hit, so the last
                        // collider returned decides collisionExists.
                        collisionExists = sqrDist < 25f;
                        if (collisionExists)
                        collisionTime = Time.time;

                        // Any hit in the 8 m sphere, even one beyond 5 m, starts one second of
                        // avoidance.
                        m_AvoidOtherCarTime = Time.time + 1;

                        // A hit within 90° of forward cuts desired speed to 80%; a hit behind
                        // leaves speed alone.
                        if (Vector3.Angle(myTransform.forward, theHitTransform.position - myTransform.position) < 90)
                        {
                            m_AvoidOtherCarSlowdown = 0.8f;
                        }
                        else
                        {
                            m_AvoidOtherCarSlowdown = 1;
                        }

                        Vector3 relative = this.myTransform.InverseTransformPoint(collideAIs[i].gameObject.transform.position);
                        float relativeAngle = Mathf.Atan2(relative.x, relative.z);
                        // Steers away from the hit: a hit on the right gives a positive angle, so
                        // the offset is −3 with the default wander distance, applied along
                        // Target.right.
                        m_AvoidPathOffset = m_LateralWanderDistance*-Mathf.Sign(relativeAngle);


        }
    }

    private void FixedUpdate()
    {              
        if (!enabled) return;

        if (activateShadow)
        {
            // Shadow is shown only within 25 m (625 squared).
            ActivateShadow(sqrDistance < 625);  //25 m
        }  
        CollisionDetection();
        // Moves to aiLayer when this scan found nothing within 5 m and the last close hit is over
        // a second old. Only OnEnable or OnDisable move it back.
        if (!collisionExists && ((collisionTime + 1f) < Time.time))
        {
            myCollider.gameObject.layer = Layers.aiLayer;
        }

        // Without a LevelManager the car gets no Move call at all this step.
        if (LevelManager.Instance == null)
            return;

        // notRacing is false in Started, Timeout and RoundFinished, so the overtake checks below
        // run only in those states.
        bool notRacing = LevelManager.Instance.levelState != LevelState.Started && LevelManager.Instance.levelState != LevelState.Timeout && 
            !(LevelManager.Instance.levelState == LevelState.RoundFinished);

        
        if (!notRacing)
        {

            if (overtaked == false && playerOnRadar == false)
            {
                // Example: this car at waypoint 15 and the player at 13 gives 2, so the player
                // goes on radar; a lead of 3 or more, or none, doesn't count.
                int wpDifference = trackingInfo.currentWaypointInd - playerTrackingInfo.currentWaypointInd;
                if (wpDifference > 0 && wpDifference < 3)
                {
                    playerOnRadar = true;
                }
                
            }

            // Clearing radar here stops the overtake check below from firing while the player
            // drives the wrong way.
            if (playerWrongWay)
               playerOnRadar = false;

            if (overtaked == false && playerOnRadar == true && isPlayerInFront == true)
            {              
                Overtaked();
            }

            if (overtaked == true)
            {
                // isSeenByPlayer runs first and refreshes isVisible. The car is handed to HideAI
                // when off screen or more than 25 m away.
                if (!isSeenByPlayer() || sqrDistance > 625)
                {               
                    HideAI();
                }
            }
        }


		// Level-end states latch slowdown; leaving those states does not clear it.
		if (!slowDown) 
		{
			if (LevelManager.Instance.levelState == LevelState.Timeout ||
			    LevelManager.Instance.levelState == LevelState.RoundFinished
			    || LevelManager.Instance.levelState == LevelState.GameOver) {
				slowDown = true;
			}
		}

		//   target is not assigned
           
        if (!Target || !m_Driving)            
        {
            // car should not be moving,
            m_Rigidbody.velocity = new Vector3(0, m_Rigidbody.velocity.y,0);
            m_Rigidbody.angularVelocity = Vector3.zero;
            vehicleController.Move(0, 0, 0, 0);
        } 
        else 
        { 

            if (slowDown)
            {                
               // Called every step while driving; the last argument is 35 in slowdown and 45
               // otherwise.
               vehicleController.SlowDownCar(true, true, 35);
            }
            else
            {               
                vehicleController.SlowDownCar(false,false, 45);
            }
            Vector3 fwd = myTransform.forward;
            // Above 10% of maxSpeed the angle checks below measure the direction of travel rather
            // than the direction the car faces.
            if (m_Rigidbody.velocity.magnitude > vehicleController.maxSpeed*0.1f)
            {
                fwd = m_Rigidbody.velocity;                
            }           
            
            float desiredSpeed = vehicleController.maxSpeed;
            float accelBrakeSensitivity;
           

           // now it's time to decide if we should be slowing down...
            switch (m_BrakeCondition)
            {
                case BrakeCondition.TargetDirectionDifference:
                    {                   
                        // Example: corner angle 25°, little spin, max angle 50° gives cautiousness
                        // 0.5, so desiredSpeed = lerp(max, 0.05·max, 0.5) = 0.525·max.
                        float approachingCornerAngle = Vector3.Angle(Target.forward, fwd);

                        var spinningAngle = m_Rigidbody.angularVelocity.magnitude*m_CautiousAngularVelocityFactor;

                        float cautiousnessRequired = Mathf.InverseLerp(0, m_CautiousMaxAngle,
                                                                        Mathf.Max(spinningAngle,
                                                                                  approachingCornerAngle));
                                              
                        desiredSpeed = Mathf.Lerp(vehicleController.maxSpeed, vehicleController.maxSpeed * m_CautiousSpeedFactor,
                                                   cautiousnessRequired);                    
                    }

                    break;

                case BrakeCondition.TargetDistance:                    
                    {
                        Vector3 toTarget = Target.position - myTransform.position;
                        // Nearer targets mean more caution: 100 m or more gives 0, and 40 m gives
                        // 0.6, which with maxSpeed 200 yields lerp(200, 10, 0.6) = 86.
                        float distanceCautiousFactor = Mathf.InverseLerp(m_CautiousMaxDistance, 0, toTarget.magnitude);

                        // Spin in rad/s scaled by 30: 1 rad/s gives 30, which maps to
                        // InverseLerp(0, 50, 30) = 0.6. The larger of this and the distance factor
                        // wins.
                        var spinningAngle = m_Rigidbody.angularVelocity.magnitude*m_CautiousAngularVelocityFactor;
                      
                        float cautiousnessRequired = Mathf.Max(
                                                                Mathf.InverseLerp(0, m_CautiousMaxAngle,
                                                                                  spinningAngle), distanceCautiousFactor);                        
                         
                        desiredSpeed = Mathf.Lerp(vehicleController.maxSpeed, vehicleController.maxSpeed * m_CautiousSpeedFactor,
                                                   cautiousnessRequired);                     
                    }
                    break;               
                    
                case BrakeCondition.NeverBrake:
                {
                     
                }                       
                    break;
            }

           

            // offset target based on time to avoid other car and lateral weaving.                 

            // set the target based on the location of the target object
            Vector3 autopilotTarget = Target.position;

            // keep evading while time still hasnt passed
            if (Time.time < m_AvoidOtherCarTime) //1second
            {
                // Within a second of a hit, speed is scaled by 0.8 or 1 and the target is pushed
                // sideways by m_AvoidPathOffset. Otherwise the target drifts by Perlin noise
                // mapped to roughly −1..1 times the wander distance (about ±3 m by default).
                desiredSpeed *= m_AvoidOtherCarSlowdown;
                autopilotTarget += Target.right*m_AvoidPathOffset;
            }
            else
            {
                // no need to evade, we can wander around a bit
                autopilotTarget += Target.right*
                                   (Mathf.PerlinNoise(Time.time*m_LateralWanderSpeed, m_RandomPerlin)*2 - 1)*
                                   m_LateralWanderDistance;
            }


            // use different sensitivity depending on whether accelerating or braking:
            accelBrakeSensitivity = (desiredSpeed < vehicleController.currentSpeedKMH)
                                            ? m_BrakeSensitivity
                                            : m_AccelSensitivity;

            // decide the actual amount of accel/brake input to achieve desired speed.
            // add acceleration 'wander', which also uses the noise, and is also scaled by the speed difference.


            float accel = Mathf.Clamp((desiredSpeed - vehicleController.currentSpeedKMH) * accelBrakeSensitivity, -1, 1);

            // Scales throttle or brake by a factor of about 0.9–1.0 at the default wander of 0.1.
            // For example 0.8 with noise 0.5 becomes 0.8 × 0.95 = 0.76.
            accel *= 1 - m_AccelWanderAmount +
                     (Mathf.PerlinNoise(Time.time * m_AccelWanderSpeed, m_RandomPerlin) * m_AccelWanderAmount);


               
            // calculate the local-relative position of the target, to steer towards

            Vector3 localTarget = myTransform.InverseTransformPoint(autopilotTarget);

            // work out the local angle towards the target
            float targetAngle = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;
            // Resetting both every step means the turn override below lasts only while its
            // condition holds.
            handbrake = 0;
            steeringSens = m_SteerSensitivity;
            // using speed without magnitude leads to a better projection but hides collision issues
            
            if (m_Rigidbody.velocity.sqrMagnitude >= vehicleController.maxSpeed * 0.85f && Mathf.Abs(targetAngle) >= 20)
            {                                 
                // Applies when squared speed reaches 0.85 × maxSpeed and the target is 20° or more
                // off the nose: the handbrake goes to 0.7 and steering to full.
                handbrake = 0.7f;
                steeringSens = 1;
                // At squared speed 300 or more (about 17.3 units/s) throttle becomes full brake.
                if (m_Rigidbody.velocity.sqrMagnitude >= 300)
                {
                    accel = -1;
                }
            }           
			                      
            // feed input to the car controller.
            float steer = Mathf.Sign(targetAngle) * steeringSens;


            if (debug)
                Debug.Log(gameObject.name + " target angle  : " + targetAngle + " steer: " + steer + " accel: " + accel);
            // The same accel value fills both the second and third arguments.
            vehicleController.Move(steer, accel, accel, handbrake);
        }
    }

    /// <summary>
    /// Called on every FixedUpdate while an overtaken car stays off screen or beyond 25 m.
    /// </summary>
    void HideAI()
    {
        AIManager.Instance.RemoveAI(this);

    }

    public void SetTarget(Transform target)
    {
        m_Target = target;
    }
    

    /// <summary>
    /// Turning on is honoured only in Ready, Started or Timeout and ignored in other states;
    /// turning off always works. WaypointProgressTracker turns it off on enable and on once its
    /// path is built.
    /// </summary>
    public void SetDriving(bool driving)
    {
        if (driving)
        {
            if (LevelManager.Instance.levelState == LevelState.Ready ||
                LevelManager.Instance.levelState == LevelState.Started ||
                LevelManager.Instance.levelState == LevelState.Timeout)
            {
                m_Driving = driving;
            }
        }
        else if(!driving)
        {
            m_Driving = driving;
        }
    }

    /// <summary>
    /// Clearing it in Timeout, RoundFinished or GameOver does not hold, since FixedUpdate latches
    /// it back on the next step.
    /// </summary>
    public void SlowDown(bool _slowDown)
	  {
		   slowDown = _slowDown;
	  }
	

    /// <summary>
    /// Buffer for OverlapSphereNonAlloc; its five slots cap the hits handled per step.
    /// </summary>
    public Collider[] collideAIs = new Collider[5];

}
