/*
 * Runs replay mode as a scene-wide singleton, sequencing playback and screen recording through the
 * shared Delegates events and driving the cinematic cameras. Replay Ready starts playback,
 * PlaybackFinished stops recording, and Aborted discards and closes. A recording Started event
 * starts playback 0.6 s later unless it is already playing. Camera triggers call ActivateCamera,
 * ChangeCamera switches between that view and the main camera's follow modes, and LateUpdate
 * applies zoom, shake and look-at each frame.
 */
using UnityEngine;
using System.Collections;

public class ReplayLevelManager : RecorderManager
{

    public static ReplayLevelManager Instance;
    public CamMode currentCamMode;

    private Transform currentCamPivot;
    private Camera prevReplayCamera;
    public Transform currentCamTransform;
    public Camera currentCamera;
    private Camera mainCamera;
    private GameObject mainCameraGameObj;
        


    void OnDestroy()
    {
        OnRecorderDestroy();
    }

    void Awake()
    {
        Instance = this;
        // OnAwake picks the recorder, so it has to come before any recording call.
        OnAwake();
        currentCamMode = CamMode.AutoReplayView;
        mainCameraGameObj = GameObject.FindGameObjectWithTag("MainCamera");
        mainCamera = mainCameraGameObj.GetComponent<Camera>();
        // orgFOV is the widest field of view a replay camera may have and the value restored on a
        // camera being left.
        orgFOV = mainCamera.fieldOfView;
    }


    public ReplayState replayState = ReplayState.Initialize;
    public RecordingState recordingState = RecordingState.Stopped;

    [SerializeField]
    private float fovDamp = 1f;

    void OnEnable()
    {
        Delegates.OnReplayStateChanged += OnReplayStateChanged;
        Delegates.OnRecordingStateChanged += OnRecordingStateChanged;
    }

    void OnDisable()
    {
        Delegates.OnReplayStateChanged -= OnReplayStateChanged;
        Delegates.OnRecordingStateChanged -= OnRecordingStateChanged;
    }

    void OnReplayStateChanged(ReplayState _state)
    {
        // The state is stored before branching so that nested broadcasts see it. On Playback with
        // recording paused, the Started broadcast reaches OnRecordingStateChanged while
        // replayState is already Playback, so no auto start is scheduled.
        replayState = _state;
        if (_state == ReplayState.Ready)
        {
            StartCoroutine(StartPlayback());
        }
        else if (_state == ReplayState.PlaybackFinished)
        {
            RecordingWillStop();
        }
        else if (_state == ReplayState.Aborted)
        {
            Discard();
            ModeSelector.Instance.CloseReplay();
        }
        else if (_state == ReplayState.Playback)
        {
            if (isRecordingPaused)
            {
                Delegates.OnRecordingStateChanged(RecordingState.Started);
                ResumeRecording();
            }
                    
        }
    }

    void StartPlaybackAuto()
    {
        Delegates.OnReplayStateChanged(ReplayState.Playback);
    }

    
    void OnRecordingStateChanged(RecordingState _state)
    {
        // Every recording event first cancels a pending auto start, so only the latest Started
        // event can schedule one.
        CancelInvoke("StartPlaybackAuto");
        // The state is stored even when no recorder is available, so WillPauseRecording still sees
        // it.
        recordingState = _state;

        if (!isRecorderAvailable)
        {
            Debug.Log("Replay kaydı için geçerli servis yok");
            return;
        }

        if(_state == RecordingState.Started)
        {
            // If the replay was aborted by the time recording started, the recording is stopped at
            // once.
            if(replayState.Equals(ReplayState.Aborted))
            {
                RecordingWillStop();
                return;
            }

            // Playback is broadcast 0.6 s after recording starts.
            if (!replayState.Equals(ReplayState.Playback))
                Invoke("StartPlaybackAuto", 0.6f);
        }

    }





    /// <summary>
    /// True for the listed states; for any other, such as Playback, StartPlayback skips the car
    /// refresh and the wait and broadcasts Playback at once.
    /// </summary>
    bool startFromBeginning
    {
        get
        {
            return (replayState == ReplayState.Initialize ||
                    replayState == ReplayState.Ready ||
                    replayState == ReplayState.PlaybackFinished ||
                    replayState == ReplayState.Stop ||
                    replayState == ReplayState.Aborted);
        }
    }

	
	IEnumerator StartPlayback ()
	{
        if (startFromBeginning)
        {
            if (Delegates.OnCarRefresh != null)
                Delegates.OnCarRefresh();
            yield return Yielders.Get(1);
        }
        Delegates.OnReplayStateChanged(ReplayState.Playback);
    }
    


    void StartTest()
    {
        Delegates.OnRecordingStateChanged(RecordingState.Started);
    }

    void StopTest()
    {
        Delegates.OnRecordingStateChanged(RecordingState.Stopped);
    }

    void StartRecordingAuto()
    {
        // A paused recording is resumed rather than started again.
        if (isRecordingPaused)
            ResumeRecording();
        else
            StartRecording();
    }


    public void RecordingWillStart()
    {
        // Cancelling first keeps a repeated call from starting the recording twice.
        CancelInvoke("StartRecordingAuto");
        if (isRecorderAvailable)
        {
            Delegates.OnRecordingStateChanged(RecordingState.WillStartRecording);
            // From the call, WillStartRecording is broadcast at 0 s and recording starts or
            // resumes at 2 s. At 10 s, AutoCancelRecording stops it if it is by then neither
            // recording nor paused.
            Invoke("StartRecordingAuto", 2f);
            Invoke("AutoCancelRecording", 10);
        }
    }

    void AutoCancelRecording()
    {
        if (!isRecording && !isRecordingPaused)
        {
            Debug.Log("####  AutoCancelRecording() ####");
            RecordingWillStop();
        }
        
    }
   


    public void RecordingWillStop()
    {
        Debug.Log("####  RecordingWillStop () ####");
        // With ReplayKit, StopRecording also starts a coroutine that broadcasts Stopped once
        // ReplayKit reports that recording has ended.
        Delegates.OnRecordingStateChanged(RecordingState.WillStopRecording);       
        StopRecording();

    }

    public void RecordingWillShare()
    {
        Delegates.OnRecordingStateChanged(RecordingState.WillShareRecording);
        // The ReplayKit recorder ignores the track name and score and opens its preview.
        ShareRecording(GameManager.Instance.levelTrackName, GameManager.Instance.levelScoreText);
    }





    public void WillPauseRecording()
    {
        // Pause is ignored while sharing, stopping or stopped, so a finished recording can't be
        // put into the paused state.
        if (recordingState == RecordingState.WillShareRecording ||
            recordingState == RecordingState.Stopped ||
            recordingState == RecordingState.WillStopRecording)
            return;
        Delegates.OnRecordingStateChanged(RecordingState.Paused);
        
        Debug.Log("WillPauseRecording");
            PauseRecording();
    }
    

    void PauseTest()
    {
      
    }

    public void ChangeCamera()
    {
        // AutoReplayView jumps to SmoothFollow, and any other mode takes the next enum value, so
        // the cycle follows CamMode's declared order.
        if (currentCamMode == CamMode.AutoReplayView)
            currentCamMode = CamMode.SmoothFollow;
        else
            currentCamMode = currentCamMode + 1;       
        

        if(currentCamMode == CamMode.AutoReplayView)
        {
            // The auto view shows the latest trigger camera and hides the main camera; the
            // previous trigger camera is hidden only if it is a different one.
            mainCameraGameObj.SetActive(false);
            if (currentCamera != null)
                currentCamera.gameObject.SetActive(true);

            if (prevReplayCamera != null && prevReplayCamera != currentCamera)
                prevReplayCamera.gameObject.SetActive(false);
        }
        else
        { 
          
            // Follow modes hide the trigger cameras and hand the chosen mode to the vehicle camera
            // controller, if there is one.
            if (currentCamera != null)
                currentCamera.gameObject.SetActive(false);

            if (prevReplayCamera != null)
                prevReplayCamera.gameObject.SetActive(false);

            mainCameraGameObj.SetActive(true);
            if (ReplayModeNode.Instance.vehicleCameraController != null)
            {
                ReplayModeNode.Instance.vehicleCameraController.SetCamMode(currentCamMode);
            }
        }

    }

    Transform playerTransform
    {
        get { return ReplayModeNode.Instance.playerTransform; }
    }

    public VehicleAudioController vehicleAudioController;


    float orgFOV;
    bool zoom = false;
    bool lookAtPlayer = false;
    bool isFixed = false;
    bool shake = false;
    bool zoomBack = false;
    float shakeTimer = 0f;
    float distanceToPlayer;

    public void ActivateCamera(
                                        Camera _camera, 
                                        Transform _currentCamPivot, 
                                        bool _lookAtPlayer, 
                                        bool _zoom,
                                        bool _shake)
    {
        
        currentCamera = _camera; 
        currentCamTransform = _camera.transform;  
        currentCamPivot = _currentCamPivot;
        // Clearing the pivot rotation removes any tilt left by an earlier shake.
        currentCamPivot.localRotation = Quaternion.identity;

        // The old camera is hidden and its field of view restored only when switching to a
        // different camera; re-entering the same trigger keeps it as it is.
        if (prevReplayCamera != _camera)
            DeactivatePrevCamera();

        prevReplayCamera = _camera;
        lookAtPlayer = _lookAtPlayer;
        zoom = _zoom;
        shake = _shake;
        zoomBack = false;
        
        // Outside the auto view the camera is only stored, and ChangeCamera shows it when the mode
        // returns to AutoReplayView.
        if (currentCamMode == CamMode.AutoReplayView)
        {
            mainCameraGameObj.SetActive(false);
            _camera.gameObject.SetActive(true);
        }
        // The audio listener follows the trigger camera in every camera mode.
        vehicleAudioController.ChangeListenerLocation(currentCamTransform);
    }
    public void OnCamTriggerExit()
    {
        // Stops zooming in and lets LateUpdate widen the field of view back toward orgFOV.
        zoomBack = true;
        zoom = false;
    }

    void DeactivatePrevCamera()
    {
        if(prevReplayCamera != null)
        {
            prevReplayCamera.gameObject.SetActive(false);
            prevReplayCamera.fieldOfView = orgFOV;
        }
        
    }

    void LateUpdate()
    {
        if (playerTransform == null)
            return;
        

        if (currentCamMode == CamMode.AutoReplayView)
        {            
            if (currentCamTransform != null && currentCamera != null)
            {
                mainCameraGameObj.SetActive(false);
                if (zoom || shake)
                    distanceToPlayer = Vector3.Distance(currentCamTransform.position, playerTransform.position);

                if (zoom)
                {   
                    // The zoom target narrows by 1.8 degrees per unit of distance. With orgFOV 60
                    // and the player 10 units away, the target is 42; at 30 units it would be 6,
                    // which the clamp below raises to 13. Each frame closes Time.deltaTime*fovDamp
                    // of the gap, about 1.7% at 60 fps with fovDamp 1.
                    currentCamera.fieldOfView = Mathf.Lerp(
                                                            currentCamera.fieldOfView,
                                                            orgFOV - distanceToPlayer * 1.8f,
                                                Time.deltaTime * fovDamp);
                }

                // Zooming back runs at 15% of the zoom-in rate.
                if (zoomBack)
                    currentCamera.fieldOfView = Mathf.Lerp(
                                                    currentCamera.fieldOfView,
                                                    orgFOV,
                                        Time.deltaTime * fovDamp * .15f);

                // Keeps the field of view between 13 and orgFOV, whatever the lerps produce.
                currentCamera.fieldOfView = Mathf.Clamp(currentCamera.fieldOfView, 13f, orgFOV);

                if (shake)
                {

                    // The shake plays for the first 0.3 s spent within 7 units, pitching the pivot
                    // between 0 and 3 degrees. shakeTimer resets only at 7 units or more, so each
                    // approach shakes once, and the last pitch stays until ActivateCamera resets
                    // the pivot.
                    if (distanceToPlayer < 7f)
                    {
                        shakeTimer += Time.deltaTime;
                        if (shakeTimer < .3f)
                            currentCamPivot.localRotation = Quaternion.Euler(Mathf.PingPong(Time.time * 30f, 3f), 0f, 0f);
                    }
                    else
                    {
                        shakeTimer = 0f;
                    }

                }
                
                if (lookAtPlayer)
                    currentCamTransform.LookAt(playerTransform);
              }
            else
            {
                // The main camera stays on until a trigger camera has been activated.
                mainCameraGameObj.SetActive(true);
            }
        }
        else
        {
            mainCameraGameObj.SetActive(true);
        }
    }
}
