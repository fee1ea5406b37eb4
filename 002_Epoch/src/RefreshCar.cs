/*
 * Puts a stuck race car back on the track after it has been flipped or airborne, or nearly stopped
 * against something, for longer than refreshTimeLimit seconds. The level state comes from the
 * Delegates.OnLevelStateChanged event while enabled. Until the state is Started, both stuck timers
 * are reset every frame, so nothing fires. AI cars jump to the pose of their current waypoint and
 * player cars to their latest waypoint. The collider object is moved to a refresh layer, and for
 * the player it is restored five seconds later.
 */
using UnityEngine;

public class RefreshCar : MonoBehaviour
{	
	private bool isPlayer;
	private LevelState state;
	
	private VehicleAIControl aiController;
	/// <summary>
	/// Last time three or more wheels were grounded; the wheel check measures elapsed time from
	/// here.
	/// </summary>
	private float wheelsOkTime;
	private Rigidbody m_Rigidbody;
	private GameObject colliderObj;
	private Transform myTransform;
	private WaypointProgressTracker waypointProgress;
	private TrackingCarInfo trackingCarInfo;
	private VehicleController vehicleController;

	/// <summary>
	/// Chooses whether Start looks for a child BoxCollider or a MeshCollider; that collider's
	/// GameObject has its layer switched on refresh.
	/// </summary>
	[SerializeField] private bool isBoxCollider = true;
	/// <summary>
	/// Seconds either stuck condition must last before a refresh; both checks share it.
	/// </summary>
	[SerializeField] private float refreshTimeLimit = 3;
	/// <summary>
	/// Squared before the comparison, so the default of 1.5 gives a threshold of 2.25.
	/// </summary>
	[SerializeField] private float refreshSpeedLimit = 1.5f;
	private Vector3 lastPosition;
	private Quaternion lastRotation;
	/// <summary>
	/// Last time the car was fast enough or not colliding.
	/// </summary>
	private float velocityOkTime;
	
	void Start()
	{
		myTransform = transform;
		m_Rigidbody = GetComponent<Rigidbody>();
		trackingCarInfo = GetComponent<TrackingCarInfo>();
		isPlayer = trackingCarInfo.isPlayer;
		if(!isPlayer)
		{
			// Only AI cars fetch the tracker, and AIRefresh depends on it.
			waypointProgress = GetComponent<WaypointProgressTracker>();
		}
		vehicleController = GetComponent<VehicleController>();
		aiController = GetComponent<VehicleAIControl>();
		Collider carCollider = null;
		if(isBoxCollider)
		{
			carCollider = GetComponentInChildren<BoxCollider>();
		}
		else
		{
			carCollider = GetComponentInChildren<MeshCollider>();
		}
		
		if(carCollider == null)
		{
			Debug.LogError(gameObject.name + " arabada collider yok");
		}
		else 
		{
			colliderObj = carCollider.gameObject;
		}	
	}
	void OnEnable()
	{
		Delegates.OnLevelStateChanged += OnLevelStateChanged;
		// Restarting the wheel timer here keeps a re-enabled car from refreshing at once.
		wheelsOkTime = Time.time;
	}
	void OnDisable()
	{
		Delegates.OnLevelStateChanged -= OnLevelStateChanged;
	}

	private void OnLevelStateChanged(LevelState _state)
	{
		state = _state;
	}
	void Update()
	{
		if(!this.enabled)
			return;
		
		if(LevelManager.Instance == null)
			return;
		
		// Re-read every frame so a change of role in TrackingCarInfo decides which refresh path
		// runs.
		isPlayer = trackingCarInfo.isPlayer;
		if(state != LevelState.Started)
		{
			wheelsOkTime = Time.time;
			velocityOkTime = Time.time;
			return;
		}
			
		// Example: with a limit of 3 and two or fewer wheels grounded from t=10, the first frame
		// after t=13 refreshes, and the refresh then restarts both timers.
		if(vehicleController.groundedWheelCount <= 2)
		{
		   	if(Time.time > wheelsOkTime + refreshTimeLimit)
			{
				m_Rigidbody.velocity = Vector3.zero;
				m_Rigidbody.angularVelocity = Vector3.zero;
				if(!isPlayer)
				{
					AIRefresh();
				}
				else
				{
					PlayerRefresh();
				}
			}
		}
		else
		{
			wheelsOkTime = Time.time;
			lastPosition = myTransform.localPosition;
			lastRotation = myTransform.localRotation;
		}
		
		// Requires both low speed and contact; AI cars refresh here only when they have a
		// controller that allows it.
		if(vehicleController.currentVelocityMagnitude < refreshSpeedLimit * refreshSpeedLimit && vehicleController.hasCollision)
		{
			if(Time.time > velocityOkTime + refreshTimeLimit)
			{
				if(!isPlayer && aiController != null && aiController.canRefresh)
				{
					AIRefresh();
				}
				else if(isPlayer)
				{
					PlayerRefresh();
				}
			}
		}
		else
		{
			velocityOkTime = Time.time;
		}
	}

	private void RightCar()
	{
		myTransform.position += Vector3.up;
		myTransform.rotation = Quaternion.LookRotation(myTransform.forward);
	}
	/// <summary>
	/// Resets the timers first so neither check fires again on the next frame.
	/// </summary>
	private void AIRefresh()
	{
		wheelsOkTime = Time.time;
		velocityOkTime = Time.time;
		colliderObj.layer = Layers.aiRefreshLayer;
		Transform waypoint = CachedComponents.Instance.GetWaypoint(trackingCarInfo.currentWaypointInd);
		myTransform.position = waypoint.position;
		myTransform.rotation = waypoint.rotation;
		m_Rigidbody.angularVelocity = Vector3.zero;
		waypointProgress.Refreshed();
	}
	
	private void ResetAICollision()
	{
		colliderObj.layer = Layers.aiLayer;
	}
	
	private void ResetPlayerCollision()
	{
		colliderObj.layer = Layers.playerLayer;
	}

	/// <summary>
	/// Cancelling the pending Invokes first makes a repeated refresh restart the 1.5 s and 5 s
	/// timers. Invoke uses the method names as strings, so renaming those methods breaks them.
	/// PlayerWillRefresh stays true until RefreshOk runs.
	/// </summary>
	public void PlayerRefresh()
	{
		CancelInvoke("RefreshOk");
		CachedComponents.Instance.playerTrackingInfo.PlayerWillRefresh(true);
		LevelUIs.Instance.WrongWay(false);
		if(Delegates.OnCarRefresh != null)
		{
			Delegates.OnCarRefresh.Invoke();
		}
		
		CancelInvoke("ResetPlayerCollision");
		colliderObj.layer = Layers.playerRefreshLayer;
		Invoke("ResetPlayerCollision", 5);
		m_Rigidbody.angularVelocity = Vector3.zero;
		m_Rigidbody.velocity = Vector3.zero;
		Transform waypoint = CachedComponents.Instance.GetWaypoint(trackingCarInfo.latestWaypointInd);
		myTransform.position = waypoint.position;
		myTransform.eulerAngles = waypoint.eulerAngles;
		wheelsOkTime = Time.time;
		velocityOkTime = Time.time;
		Invoke("RefreshOk", 1.5f);
	}

	private void RefreshOk()
	{
		CachedComponents.Instance.playerTrackingInfo.PlayerWillRefresh(false);
	}
	
	private void UnlockInputs()
	{
		CachedComponents.Instance.vehicleController.LockInputs(false);
	}
	
	/// <summary>
	/// Public entry that picks the refresh path from isPlayer as it was last read.
	/// </summary>
	public void RefreshVehicle()
	{
		if(isPlayer)
		{
			PlayerRefresh();
		}
		else
		{
			AIRefresh();
		}
	}
}
