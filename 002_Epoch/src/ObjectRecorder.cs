/*
 * Samples a vehicle's pose, velocities and driving inputs into a snapshot list at a fixed
 * interval, stamping each one with elapsed time in a parallel times list. Level state events drive
 * it: Ready starts a fresh recording when there is an overtake mission, and GameOver stops it
 * after a delay. Update advances the clock only while canRecording is set. GetReplayData then
 * packages copies of both lists with vehicle and paint details for replay, and only the player's
 * recorder stores the dust value.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectRecorder : MonoBehaviour
{
	public RacerType racerType;
	public ObjectRecorder playerRecorder;
	
	[SerializeField]
	private float recordingInterval = 0.2f;

	private bool canRecording;
	private float recordingTimer;
	/// <summary>
	/// snapshots[i] was taken at times[i]; Reset clears both lists together so the indices stay
	/// aligned.
	/// </summary>
	public List<Snapshot> snapshots = new List<Snapshot>();	
	private List<float> times = new List<float>();

	private bool isFirstRecoring = true;

	private Transform m_Transform;
	private Rigidbody m_Rigidbody;
	public bool waiting;
	private Material mat;

	private float myTime;
	private float deltaTime;

	VehicleController vehicleController;

	private bool shouldRecord()
	{
		return true;		
	}

	/// <summary>
	/// The first two frames use a fixed 0.02 s. Later frames are clamped to maximumDeltaTime, so
	/// with a limit of 0.1 a 0.5 s hitch adds only 0.1.
	/// </summary>
	private float unscaledDeltaTime
	{
		get
		{
			if( Time.frameCount <= 2 ){
				return 0.02f;
			}
			
			return Mathf.Min(Time.unscaledDeltaTime, Time.maximumDeltaTime);
		}
	}

	protected Snapshot CopySnapshot(){
		
		Snapshot shot = new Snapshot();
		shot.position = m_Transform.position;
		shot.rotation = m_Transform.rotation;
		shot.velocity = m_Rigidbody.velocity;
		shot.angularVelocity = m_Rigidbody.angularVelocity;
		shot.gasPressed = vehicleController.gasPressed;
		shot.handbrakePressed = vehicleController.handbrakePressed;	
		shot.footbrakePressed = vehicleController.footbrakePressed;
		shot.steering = vehicleController.steering;

		// The dust value is read from the shared material only for the player's vehicle.
		if( isPlayer )
		{
			shot.dustValue = mat.GetFloat("_DustValue");
		}		

		return shot;		
		
	}
	
	protected Snapshot LastSnapshot()
	{
		Snapshot shot = new Snapshot();
		shot.position = m_Transform.position;
		shot.rotation = m_Transform.rotation;
		shot.gasPressed = false;
		shot.handbrakePressed = false;	
		shot.footbrakePressed = false;
		shot.steering = vehicleController.steering;
		shot.velocity = Vector3.zero;
		shot.angularVelocity = Vector3.zero;

		return shot;
	}

	void Start()
	{
		m_Transform = transform;
		m_Rigidbody = GetComponent<Rigidbody>();
		mat = GetComponentInChildren<MeshRenderer>().sharedMaterial;
		racerType = GetComponent<TrackingCarInfo>().racer;		

		// Non-player recorders keep a reference to the player's recorder.
		if( !isPlayer )
		{
			playerRecorder = CachedComponents.Instance.playerRecorder;
		}
	}

	void OnEnable(){
		vehicleController = GetComponent<VehicleController>();
		Delegates.OnLevelStateChanged += OnLevelStateChanged;
	}

	void OnDisable()
	{
		// Drops a Stop still pending from GameOver and stops at once.
		CancelInvoke ("Stop");
		Stop ();

		Delegates.OnLevelStateChanged -= OnLevelStateChanged;
	}

	void OnLevelStateChanged(LevelState _state)
	{
		if( _state == LevelState.GameOver )
		{
			if (isPlayer) 
			{
				// Recording goes on for 5 s after GameOver for the player and 10 s for others.
				Invoke ("Stop", 5f);
			} else {
				Invoke ("Stop", 10f);
			}		
		}
		else if(_state == LevelState.Ready)
		{
			// StartNewRecording clears any earlier recording before it begins.
			if(GameManager.Instance.HasOvertakeMission()){
				StartNewRecording();
			}
		}
		
	}

	void Update()
	{
		deltaTime = unscaledDeltaTime * Time.timeScale;
		if( canRecording ){
			Recording();	
		}
	}	

	protected void Stop()
	{
		canRecording = false;		
	}

	protected void PrepareRecording()
	{
		Reset();

		Custom.DebugLog("Yeni Replay kaydı başladı");
		
		canRecording = true;	
	}

	/// <summary>
	/// myTime is advanced before the check, but recordingTimer gets this frame's delta only
	/// afterwards. With 0.05 s frames and a 0.2 interval, the timer reaches about 0.2 after frame
	/// 4, so frame 5 takes a snapshot stamped 0.25 and the timer restarts at 0.05. No snapshot is
	/// ever stamped 0.
	/// </summary>
	protected void Recording(){

		myTime += deltaTime;

		if( recordingTimer >= recordingInterval )
		{
			recordingTimer = 0;

			if( isFirstRecoring || isPlayer || ( !isPlayer && shouldRecord() ) )
			{
				isFirstRecoring = false;
				snapshots.Add(CopySnapshot());
				times.Add(myTime);
			}			
		}

		recordingTimer += deltaTime;

	}
	protected void Reset(){
		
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

	/// <summary>
	/// Returns null when nothing was recorded. Both lists are copied, so a later recording leaves
	/// the returned data unchanged. The player's data uses the current user vehicle's paint, while
	/// others use Sticker with paint id 0.
	/// </summary>
	public ReplayObject GetReplayData()
	{

		if( snapshots == null || snapshots.Count == 0 ){
			return null;
		}

		int paintId = 0;
		VehiclePaintStyle paintStyle;
		string vehicleId = string.Empty;

		if(isPlayer)
		{			

			UserVehicle userVehicle = GameManager.Instance.GetUserCurrentVehicle();
            
			paintStyle = userVehicle.currentPaintStyle;
			paintId = userVehicle.currentStyleId;
			vehicleId = userVehicle.vehicleId;
		}
		else
		{

			VehicleAIControl aiControl = GetComponent<VehicleAIControl>();			
			vehicleId = aiControl.aiInfo.vehicleId;			
			paintStyle = VehiclePaintStyle.Sticker;			
		}
		
		ReplayObject replayObject = new ReplayObject(new List<Snapshot>(snapshots), new List<float>(times), vehicleId, paintStyle, paintId, racerType);

		return replayObject;
	}	

	private bool isPlayer
	{
		get
		{
			return racerType == RacerType.Player;
		}
	}
}
