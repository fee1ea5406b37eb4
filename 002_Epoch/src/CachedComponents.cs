/*
 * Keeps scene-wide references for the player vehicle, spawnpoints, waypoints, checkpoints, traffic
 * cones and the cup display, reached through Instance. Awake fills the scene lookups only when a
 * GameManager exists, and otherwise disables the component. CacheVehicleComponenets must then
 * receive the spawned player before the round callbacks forward to its controller, camera and
 * effects. Checkpoints sit on waypoints, and one is enabled at a time; passing it enables the
 * next, wrapping to the first.
 */
using System.Collections.Generic;
using UnityEngine;

public class CachedComponents : MonoBehaviour
{
	public static CachedComponents Instance;

	[SerializeField]
	private GameObject dubaParent;

	public GameObject[] levelPrefabs;

	[HideInInspector]
	public GameObject[] spawnpoints;

	[HideInInspector]
	public Transform playerSpawnpoint;

	[HideInInspector]
	public Transform playerRadarObj;

	[HideInInspector]
	public Transform ghostRadarObj;

	[HideInInspector]
	public Transform[] waypoints;

	[HideInInspector]
	public VehicleCamera vehicleCameraController;

	[HideInInspector]
	public VehicleController vehicleController;

	[HideInInspector]
	public VehicleVisualsFX vehicleFx;

	[HideInInspector]
	public VehicleTireEffects vehicleTireFX;

	[HideInInspector]
	public VehicleAudioController vehicleAudio;

	[HideInInspector]
	public TrackingCarInfo playerTrackingInfo;

	[HideInInspector]
	public RefreshCar vehicleRefresh;

	[HideInInspector]
	public ObjectRecorder playerRecorder;

	private IntroReplayer introReplayer;

	[HideInInspector]
	public List<ObjectRecorder> replays = new List<ObjectRecorder>();

	[SerializeField]
	private List<CheckpointTrigger> checkpoints = new List<CheckpointTrigger>();

	/// <summary>
	/// -1 means no checkpoint has been passed this round; GetCurrentCheckpoint and
	/// GetNextCheckpointWaypointInd both treat it specially.
	/// </summary>
	private int lastCheckpointInd = -1;

	[HideInInspector]
	public Transform playerTransform;

	public Vehicle vehicleBase;

	public int dubCount;

	private GameObject assist;

	private GameObject waypointsParent;

	private GameObject cupObj;

	private Cup3D cup;

	private RotateBonusObj bonusObj;

	private TrafficConeCollision[] dubs;

	private MeshRenderer playerMesh;

	private GameObject aiManager;

	private const string setAssistState = "SetAssistState";

	/// <summary>
	/// Before the player's tracking info is cached this returns the first waypoint instead of
	/// failing.
	/// </summary>
	[HideInInspector]
	public Transform nextWaypoint
	{
		get
		{
			if (playerTrackingInfo == null)
			{
				return waypoints[0];
			}
			return GetWaypoint(playerTrackingInfo.nextPointInd);
		}
	}

	public Transform currentWaypoint
	{
		get
		{
			return GetWaypoint(playerTrackingInfo.currentWaypointInd);
		}
	}

	/// <summary>
	/// Instance is assigned before the GameManager check, so it is available even when the
	/// component disables itself. The cache steps then run in order.
	/// </summary>
	private void Awake()
	{
		Instance = this;
		if (GameManager.Instance == null)
		{
			enabled = false;
			return;
		}
		CacheBehaviours();
		CacheSpawnpoints();
		CacheWaypointsAndCheckpoints();
		CacheOther();
	}

	/// <summary>
	/// Collects the cones again, including inactive ones, and records their count. The parent stays
	/// hidden until OnRoundStarted shows it on bonus stages.
	/// </summary>
	private void ResetDubs()
	{
		if (dubaParent != null)
		{
			dubs = dubaParent.GetComponentsInChildren<TrafficConeCollision>(true);
			dubCount = dubs.Length;
			dubaParent.SetActive(false);
		}
	}

	public void OnRoundInit()
	{
		ResetDubs();
		ResetCheckpoints();
		if (cupObj != null)
		{
			cupObj.SetActive(false);
		}
		vehicleCameraController.DoCameraSettings(vehicleBase.cameraSettings);
		vehicleController.Clear();
		// An intro plays only when the vehicle has recorded snapshots and the player carries an
		// IntroReplayer; the IntroRecorder is enabled exactly when no intro plays.
		bool playIntro = false;
		if (vehicleBase.introData.snapshots.Count > 0)
		{
			introReplayer = playerTransform.gameObject.GetComponent<IntroReplayer>();
			if (introReplayer != null)
			{
				introReplayer.PrepareIntro(vehicleBase.introData);
				playIntro = true;
			}
		}
		IntroRecorder introRecorder = playerTransform.gameObject.GetComponent<IntroRecorder>();
		if (introRecorder)
		{
			introRecorder.enabled = !playIntro;
		}
		vehicleCameraController.RoundInit(playIntro);
		vehicleController.StartAuto(playIntro);
		// SetAssistState is invoked by name half a second later.
		Invoke(setAssistState, 0.5f);
	}

	public void OnRoundReady(bool stop = false)
	{
		vehicleController.SlowDownCar(stop, stop, 45f);
		vehicleCameraController.RoundReady();
	}

	public void OnRoundStarted()
	{
		vehicleController.Clear();
		vehicleFx.ShowFX(false);
		vehicleController.StartAuto(false);
		vehicleController.LockThrottle(false);
		vehicleController.SlowDownCar(false, false, 45f);
		ActivateTrafficCones(LevelManager.Instance.isBonusStage);
	}

	/// <summary>
	/// Enabling also reactivates every cone, so cones switched off during an earlier round come
	/// back.
	/// </summary>
	private void ActivateTrafficCones(bool activate)
	{
		if (dubaParent == null)
		{
			return;
		}
		dubaParent.SetActive(activate);
		if (activate)
		{
			for (int i = 0; i < dubs.Length; i++)
			{
				dubs[i].gameObject.SetActive(true);
			}
		}
	}

	public void OnRoundFinished()
	{
		vehicleController.LockInputs(true);
		vehicleController.SlowDownCar(true, true, 45f);
		vehicleFx.ShowFX(true);
		vehicleCameraController.RoundFinished();
		vehicleController.Clear();
	}

	/// <summary>
	/// Matches OnRoundFinished except that the vehicle controller is not cleared.
	/// </summary>
	public void OnBonusRoundFinished()
	{
		vehicleController.LockInputs(true);
		vehicleController.SlowDownCar(true, true, 45f);
		vehicleFx.ShowFX(true);
		vehicleCameraController.RoundFinished();
	}

	/// <summary>
	/// Inside the cup display the bonus object is shown and the cup hidden; CheckWonCup does the
	/// reverse.
	/// </summary>
	public void ActivateBonusObj()
	{
		if (cupObj == null)
		{
			return;
		}
		if (cup != null)
		{
			cup.gameObject.SetActive(false);
		}
		if (bonusObj != null)
		{
			bonusObj.gameObject.SetActive(true);
		}
		cupObj.SetActive(true);
	}

	public void CheckWonCup()
	{
		if (cup != null && LevelManager.Instance.results.wonCup && LevelManager.Instance.results.cups.Count > 0)
		{
			// Shows the most recently added cup from the results list.
			cup.SetCup(LevelManager.Instance.results.cups[LevelManager.Instance.results.cups.Count - 1]);
			cup.gameObject.SetActive(true);
			if (bonusObj != null)
			{
				bonusObj.gameObject.SetActive(false);
			}
			cupObj.SetActive(true);
		}
	}

	public void OnTimeOut()
	{
		vehicleController.SlowDownCar(true, true, 45f);
	}

	/// <summary>
	/// Returns early once the cup display has been found, so repeated calls skip the tag searches.
	/// </summary>
	private void CacheOther()
	{
		if (cupObj != null)
		{
			return;
		}
		cupObj = GameObject.FindGameObjectWithTag("Cup");
		if (cupObj != null)
		{
			cup = cupObj.GetComponentInChildren<Cup3D>(true);
			bonusObj = cupObj.GetComponentInChildren<RotateBonusObj>(true);
		}
		if (dubaParent == null)
		{
			dubaParent = GameObject.FindGameObjectWithTag("DubaParent");
		}
	}

	private void CacheBehaviours()
	{
		vehicleCameraController = GameObject.FindGameObjectWithTag("MainCamera").GetComponentInParent<VehicleCamera>();
	}

	private void CacheSpawnpoints()
	{
		spawnpoints = GameObject.FindGameObjectsWithTag("Respawn");
		// The player's spawnpoint is picked at random among "Respawn"-tagged objects and removed
		// from the array: with 4 tagged objects, Random.Range(0, 4) yields 0 to 3 and 3 remain in
		// spawnpoints.
		GameObject playerSpawn = (spawnpoints.Length == 0) ? null : spawnpoints[UnityEngine.Random.Range(0, spawnpoints.Length)];
		if (playerSpawn == null)
		{
			Debug.LogError("Spawnpoint yok, kontrol et tag: Spawnpoint");
			return;
		}
		playerSpawnpoint = playerSpawn.transform;
		List<GameObject> otherSpawnpoints = new List<GameObject>(spawnpoints);
		otherSpawnpoints.Remove(playerSpawn);
		spawnpoints = otherSpawnpoints.ToArray();
	}

	/// <summary>
	/// Waypoint indices follow GetComponentsInChildren order and are written back into each
	/// trigger. Checkpoints are numbered in that same order, keep their waypoint index and start
	/// disabled; the first is enabled only for survival missions.
	/// </summary>
	private void CacheWaypointsAndCheckpoints()
	{
		int checkpointInd = 0;
		waypointsParent = GameObject.FindGameObjectWithTag("WaypointCircuit");
		if (waypointsParent != null)
		{
			WaypointTrigger[] waypointTriggers = waypointsParent.GetComponentsInChildren<WaypointTrigger>();
			waypoints = new Transform[waypointTriggers.Length];
			for (int i = 0; i < waypointTriggers.Length; i++)
			{
				waypointTriggers[i].index = i;
				waypoints[i] = waypointTriggers[i].transform;
				CheckpointTrigger checkpointTrigger = waypoints[i].gameObject.GetComponent<CheckpointTrigger>();
				if (checkpointTrigger != null)
				{
					checkpointTrigger.SetIndex(checkpointInd++, i);
					checkpoints.Add(checkpointTrigger);
					checkpointTrigger.enabled = false;
				}
			}
			if (GameManager.Instance.HasSurvivalMission() && checkpoints.Count != 0)
			{
				checkpoints[0].enabled = true;
			}
		}
		else
		{
			Debug.LogError("Waypoint circuit yok");
		}
	}

	/// <summary>
	/// Disables every checkpoint, then enables the first only for a survival mission outside bonus
	/// stages.
	/// </summary>
	public void ResetCheckpoints()
	{
		lastCheckpointInd = -1;
		if (checkpoints.Count != 0)
		{
			for (int i = 0; i < checkpoints.Count; i++)
			{
				checkpoints[i].enabled = false;
			}
			if (!LevelManager.Instance.isBonusStage && GameManager.Instance.HasSurvivalMission())
			{
				checkpoints[0].enabled = true;
			}
		}
	}

	public void SetAssistState()
	{
		if (!assist)
		{
			assist = GameObject.FindGameObjectWithTag("Assist");
		}
		if (assist)
		{
			bool active = GameManager.Instance.options.assist && !LevelManager.Instance.isBonusStage;
			assist.SetActive(active);
		}
	}

	public void CreateLevelPrefabs()
	{
		for (int i = 0; i < levelPrefabs.Length; i++)
		{
			Custom.CreateObject(levelPrefabs[i], null);
		}
	}

	/// <summary>
	/// Indexes the array directly, so an out-of-range index throws.
	/// </summary>
	public Transform GetWaypoint(int ind)
	{
		return waypoints[ind];
	}

	public void AddRecorder(ObjectRecorder _recorder)
	{
		replays.Add(_recorder);
	}

	/// <summary>
	/// Stores the player's components and applies the vehicle's technic spec to controller and
	/// tracking. Each call appends the recorder to replays again and creates the level prefabs
	/// again.
	/// </summary>
	public void CacheVehicleComponenets(GameObject player, Vehicle _vehicleBase, bool autoStart = false)
	{
		vehicleBase = _vehicleBase;
		playerTransform = player.transform;
		vehicleController = player.GetComponent<VehicleController>();
		vehicleAudio = player.GetComponent<VehicleAudioController>();
		vehicleRefresh = player.GetComponent<RefreshCar>();
		vehicleFx = player.GetComponent<VehicleVisualsFX>();
		vehicleTireFX = player.GetComponent<VehicleTireEffects>();
		playerRecorder = player.GetComponent<ObjectRecorder>();
		if (playerRecorder != null)
		{
			AddRecorder(playerRecorder);
		}
		playerTrackingInfo = player.GetComponent<TrackingCarInfo>();
		CreateLevelPrefabs();
		vehicleCameraController.DoCameraSettings(vehicleBase.cameraSettings);
		vehicleController.SetVehicleSpec(vehicleBase.currentSpec.technicSpec);
		playerTrackingInfo.SetVehicleSpec(vehicleBase.currentSpec.technicSpec);
	}

	/// <summary>
	/// With 3 checkpoints, passing index 2 disables it and enables index 0; with a single
	/// checkpoint it stays disabled once passed.
	/// </summary>
	public void ActivateNextCheckpoint(int currentCheckpointInd)
	{
		checkpoints[currentCheckpointInd].enabled = false;
		lastCheckpointInd = currentCheckpointInd;
		int nextCheckpointInd = currentCheckpointInd + 1;
		if (nextCheckpointInd >= checkpoints.Count)
		{
			if (checkpoints.Count == 1)
			{
				return;
			}
			nextCheckpointInd = 0;
		}
		checkpoints[nextCheckpointInd].enabled = true;
	}

	/// <summary>
	/// Gives the waypoint index of the checkpoint to reach next. Before any pass it is the first
	/// checkpoint's waypoint. After the last one on the final lap, a loop track disables the first
	/// checkpoint and gives 0, and other tracks give waypoints.Length - 3; earlier laps give the
	/// first checkpoint's waypoint.
	/// </summary>
	public int GetNextCheckpointWaypointInd()
	{
		if (lastCheckpointInd == -1 || checkpoints.Count > lastCheckpointInd + 1)
		{
			return checkpoints[lastCheckpointInd + 1].waypointInd;
		}
		if (lastCheckpointInd >= checkpoints.Count - 1)
		{
			if (playerTrackingInfo.isLastLap())
			{
				if (GameManager.Instance.isLoopTrack)
				{
					checkpoints[0].enabled = false;
					return 0;
				}
				return waypoints.Length - 3;
			}
			return checkpoints[0].waypointInd;
		}
		return 0;
	}

	/// <summary>
	/// Ignored once the player's race has finished. Passing checkpoint 0 plays no sound and reports
	/// false to LevelManager.
	/// </summary>
	public void PassCheckpoint(int _checkpointInd)
	{
		if (!playerTrackingInfo.raceFinishedForPlayer)
		{
			ActivateNextCheckpoint(_checkpointInd);
			if (_checkpointInd != 0)
			{
				AudioController.Instance.Checkpoint(true);
			}
			LevelManager.Instance.PassCheckpoint(_checkpointInd != 0);
		}
	}

	/// <summary>
	/// Before any checkpoint is passed this returns the first one.
	/// </summary>
	public CheckpointTrigger GetCurrentCheckpoint()
	{
		if (lastCheckpointInd == -1)
		{
			return checkpoints[0];
		}
		return checkpoints[lastCheckpointInd];
	}
}
