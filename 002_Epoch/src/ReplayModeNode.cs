/*
 * Sets up and runs replay playback. Awake hides the waypoint circuit, lap trigger and assist
 * objects, finds the main camera and its VehicleCamera, and spawns the player and AI vehicles from
 * GameManager's current replay data. Each enable restarts their replayers and aims the camera at
 * the player. It also broadcasts Initialize through Delegates.OnReplayStateChanged, then Ready
 * half a second later. When playback finishes in Replay mode, Abort swaps the replay panel for the
 * game-over UI one second later.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReplayModeNode : MonoBehaviour
{
    public static ReplayModeNode Instance;

    /// <summary>
    /// Set only for a spawned replay object whose racer type is Player; DoCameraSettings does
    /// nothing while it is null.
    /// </summary>
    [HideInInspector]
    public Transform playerTransform;

    [HideInInspector]
    public VehicleCamera vehicleCameraController;

    [SerializeField]
    private GameObject gameOverUI;

    [SerializeField]
    private GameObject replayPanelUI;

    private GameObject mainCamera;

    private GameObject waypointsParent;
    private GameObject lapTrigger;
    private GameObject finishTrigger;

    private ReplayLevelManager replayLevelManager;

    private Transform frontViewPos;
    private Transform groundViewPos;
    private Transform frontWheelViewPos;
    private Transform backWheelViewPos;
    private Transform smoothFollowPos;

    private CameraSettings camSettings;

    private List<ObjectReplayer> createdObjects = new List<ObjectReplayer>();

    void Awake()
    {
        // Invoke delays below run on scaled time, so timeScale 1 keeps them at their nominal
        // length.
        Time.timeScale = 1f;

        Instance = this;

        gameOverUI.SetActive(false);
        replayPanelUI.SetActive(true);
        // Must be found before CreateObjects, which hands it the player vehicle's audio
        // controller.
        replayLevelManager = GetComponentInChildren<ReplayLevelManager>();

        waypointsParent = GameObject.FindGameObjectWithTag("WaypointCircuit");

        lapTrigger = GameObject.FindGameObjectWithTag("LapTrigger");

        GameObject assist = GameObject.FindGameObjectWithTag("Assist");
        if (assist != null)
        {
            assist.SetActive(false);
        }


        if (waypointsParent != null)
        {
            waypointsParent.SetActive(false);
        }



        if (lapTrigger != null)
        {
            lapTrigger.SetActive(false);
        }
       

        // mainCamera is only assigned here; with no MainCamera-tagged object, Awake returns before
        // any vehicles are created.
        if (mainCamera == null)
        {
            mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        }

        if (mainCamera == null)
        {
            Debug.LogError("Main Camera yok");

            return;
        }

        if (vehicleCameraController == null)
        {
            vehicleCameraController = mainCamera.GetComponentInParent<VehicleCamera>();
        }

        CreateObjects();
    }

    /// <summary>
    /// On first activation this runs after Awake, so the vehicles already exist; every later enable
    /// starts the replay over from Initialize.
    /// </summary>
    void OnEnable()
    {
        Delegates.OnReplayStateChanged += OnReplayStateChanged;

        replayPanelUI.SetActive(true);
        gameOverUI.SetActive(false);

        // Drops a Ready still pending from an earlier enable, so it cannot fire early into this
        // run.
        CancelInvoke("Ready");

        // The handler was just subscribed, so the delegate is non-null here and this class also
        // receives Initialize.
        Delegates.OnReplayStateChanged(ReplayState.Initialize);

        RestartObjects();

        DoCameraSettings();

        Invoke("Ready", 0.5f);
    }

    void Ready()
    {
        Delegates.OnReplayStateChanged(ReplayState.Ready);
    }

    void OnDisable()
    {
        Delegates.OnReplayStateChanged -= OnReplayStateChanged;

        // mainCamera is null if Awake returned early; the empty catch absorbs the resulting
        // exception.
        try
        {
            mainCamera.SetActive(true);
        }

        catch { }
    }

    void OnReplayStateChanged(ReplayState _replayState)
    {
        // Scheduling again resets the one-second delay if PlaybackFinished arrives more than once.
        if (_replayState.Equals(ReplayState.PlaybackFinished) && GameManager.Instance.currentGameMode.Equals(typeof(Replay)))
        {
            CancelInvoke("Abort");
            Invoke("Abort", 1f);
        }
    }

    void StartPlayback()
    {
        Delegates.OnReplayStateChanged(ReplayState.Playback);
    }

    void DoCameraSettings()
    {

        if (playerTransform == null)
        {
            return;
        }

        if (vehicleCameraController == null)
        {
            Debug.LogError("vehicleCameraController  yok");
            return;
        }

        //Start Settings
        frontViewPos = Custom.SearchHierarchyForBone(playerTransform, "FrontViewPos");
        // A missing FrontViewPos is only logged, and the null still goes into the settings.
        if (frontViewPos == null)
        {
            Debug.LogError("FrontViewPos eksik");
        }

        smoothFollowPos = Custom.SearchHierarchyForBone(playerTransform, "DriverFrontPos", true);
        if (smoothFollowPos == null)
        {
            Debug.Log("smooth follow pos yok");
        }

        camSettings = new CameraSettings();
        camSettings.frontViewPos = frontViewPos;
        camSettings.smoothFollowPos = smoothFollowPos;
        camSettings.Init(playerTransform);

        vehicleCameraController.DoCameraSettings(camSettings);

        // Turning the camera object off and on makes Unity call its OnDisable and OnEnable again.
        vehicleCameraController.gameObject.SetActive(false);
        vehicleCameraController.gameObject.SetActive(true);

    }

    void CreateObjects()
    {
        // The player is created first, then one vehicle per AI entry; each replayer is added to
        // createdObjects in that order.
        ReplayData replayData = GameManager.Instance.currentReplayData;

        CreatePlayerVehicle(replayData.player);

        foreach (ReplayObject replayObj in replayData.ais)
        {
            CreateAIVehicle(replayObj);
        }

    }

    void CreateAIVehicle(ReplayObject replayObj)
    {

        // AI vehicles come from GameManager's AI table; an unknown id is logged and that entry is
        // skipped.
        VehicleAI vehicleAI = GameManager.Instance.GetAIVehicleById(replayObj.vehicleId);

        if (vehicleAI == null)
        {
            Debug.LogError("Vehicle not found: " + replayObj.vehicleId);
			
			return;
			
        }

        GameObject fakeAIVehicle = vehicleAI.prefab;
        Debug.Log(replayObj.vehicleId + " ai oluşacak");

        GameObject aiObj = Custom.CreateObject(fakeAIVehicle, null);

        VehicleController vehicleController = aiObj.GetComponent<VehicleController>();
        vehicleController.SwitchToReplayMode();
        
        ObjectReplayer objectReplayer = aiObj.GetComponent<ObjectReplayer>();

        createdObjects.Add(objectReplayer);

        objectReplayer.PrepareReplay(replayObj);
    }

    void CreatePlayerVehicle(ReplayObject replayObj)
    {

        if (replayObj == null)
        {
            Debug.Log("replay obj bulunamadı");
			
			return;
        }

        Vehicle vehicle = GameManager.Instance.GetVehicleById(replayObj.vehicleId);
        if (vehicle == null)
        {
            Debug.LogError("Vehicle not found: " + replayObj.vehicleId);

            return;
           
        }

        GameObject fakePlayerVehicle = vehicle.playerPrefab;
        Debug.Log(replayObj.vehicleId + " oluşacak");

        GameObject playerObj = Custom.CreateObject(fakePlayerVehicle, null);

        // The audio controller is taken from this vehicle whatever its racer type.
        replayLevelManager.vehicleAudioController = playerObj.GetComponent<VehicleAudioController>();

        VehicleController vehicleController = playerObj.GetComponent<VehicleController>();

        vehicleController.SwitchToReplayMode();

        ObjectReplayer objectReplayer = playerObj.GetComponent<ObjectReplayer>();

        createdObjects.Add(objectReplayer);

        if (replayObj.racerType == RacerType.Player)
        {
            playerTransform = playerObj.transform;
        }

        SetVehicleStyle setVehicleStyle = playerObj.GetComponent<SetVehicleStyle>();
        // vehicleStyleInd indexes colors for the Color style and stickers for any other style.
        if (replayObj.vehicleStyle == VehiclePaintStyle.Color)
        {
            setVehicleStyle.SetColor(vehicle.colors[replayObj.vehicleStyleInd].color, vehicle.defaultMaterial, false);
        }

        else
        {
            setVehicleStyle.SetStyle(vehicle.stickers[replayObj.vehicleStyleInd].mat, false);
        }

        objectReplayer.PrepareReplay(replayObj);

    }

    void RestartObjects()
    {
        // Each object is reactivated before Restart is called on its replayer.
        foreach (ObjectReplayer objReplayer in createdObjects)
        {
            objReplayer.gameObject.SetActive(true);
            objReplayer.Restart();
        }
    }

    /// <summary>
    /// Also invoked by name after PlaybackFinished; it only switches which UI panel is shown.
    /// </summary>
    public void Abort()
    {
        replayPanelUI.SetActive(false);
        gameOverUI.SetActive(true);
    }
}
