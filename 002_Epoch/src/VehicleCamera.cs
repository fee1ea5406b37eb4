/*
 * Drives a third-person vehicle camera rig each frame: Update first rolls a tilt pivot, then
 * places the rig root according to the current CamMode. The rig has three parts: the root (self),
 * its first child (pivotTilt), which only rolls, and a Camera found among its children, whose
 * local offset and field of view change while drifting and accelerating. Callers are expected to
 * go through DoCameraSettings, which supplies anchor transforms and a static shadow, then
 * RoundInit for an intro sweep, RoundReady to restore the saved mode and RoundFinished for an end
 * view. Vehicle state comes from the CachedComponents, LevelManager and GameManager singletons.
 */
using System;
using PathologicalGames;
using UnityEngine;

public class VehicleCamera : MonoBehaviour
{
    public Transform target;

    private VehicleController vehicleController =>
        CachedComponents.Instance != null ? CachedComponents.Instance.vehicleController : null;

    /// <summary>
    /// Chooses which side lookForwardSide points to in RoundInit; Random picks it there.
    /// </summary>
    [SerializeField] private IntroSide introSide = IntroSide.Random;
    private enum IntroSide { Random = 0, Right = 1, Left = 2}
    [SerializeField] private float fwdDistance = 15f;
    [SerializeField] private float introDistance = 10f;
    [SerializeField] private float movementSpeed = 1f;
    /// <summary>
    /// Resting yaw damping; rotationDamping below is the live value, eased toward 2.5 while
    /// drifting, set to zero during the intro and end views, and eased back to this.
    /// </summary>
    [SerializeField] private float m_rotationDamping = 4f;
    private float rotationDamping = 4f;
    [SerializeField] private float velocityDamping = 5f;
    [SerializeField] private float zoomSpeed = 90f;
    [SerializeField] private float maxFOV = 95f;
    [SerializeField] private float distance = 4f;
    /// <summary>
    /// Resting height and view ratio; Start copies them into height and viewHeightRatio, which
    /// drifting lerps away from and back toward these.
    /// </summary>
    [SerializeField] private float m_height = 1.5f;
    [SerializeField] private float driftViewHeightRatio = 0.35f;
    [SerializeField] private float m_viewHeightRatio = 0.5f;
    [SerializeField, Space(5)] private float heightDamping = 10f;
    /// <summary>
    /// When false, DoSmoothFollow takes the target's own heading as the yaw goal instead of the
    /// direction of its smoothed horizontal velocity.
    /// </summary>
    [SerializeField, Space(5)] private bool followVelocity;
    [SerializeField, Space(5)] private CameraSettings settings;
    [SerializeField, Space(10)] private float lookAtFwdSpeed = 3f;
    [SerializeField] private float gameOverSpeed = 3f;
    [SerializeField] private bool lookAtFwd;
    [SerializeField] private bool gameOver;

    /// <summary>
    /// While true, DoMode skips the normal modes and pins the root to the back view anchor each
    /// frame.
    /// </summary>
    [HideInInspector] public bool isBackCameraActive;
    
    private Transform cameraTransform
    {
        get
        {
            if (m_cameraTransform == null)
            {
                m_cameraTransform = cam.transform;
            }

            return m_cameraTransform;
        }
    }

    private Transform m_cameraTransform;
    private Vector3 m_smoothLastPos = Vector3.zero;
    private Vector3 m_smoothVelocity = Vector3.zero;
    private float m_smoothTargetAngle;

    private Transform pivotTilt
    {
        get
        {
            if (m_pivotTilt == null)
            {
                m_pivotTilt = self.GetChild(0);
            }

            return m_pivotTilt;
        }
    }

    private Transform m_pivotTilt;
    /// <summary>
    /// The first access also records orgFOV, the field of view that zooming returns to.
    /// </summary>
    private Camera cam
    {
        get
        {
            if (m_cam == null)
            {
                m_cam = GetComponentInChildren<Camera>();
                orgFOV = m_cam.fieldOfView;
            }

            return m_cam;
        }
    }

    private Camera m_cam;
    private Transform self
    {
        get
        {
            if (mySelf == null)
            {
                mySelf = transform;
            }

            return mySelf;
        }
    }

    private Transform mySelf;
    private float orgDistance;
    private float orgFOV;
    private float height;
    private float viewHeightRatio;
    /// <summary>
    /// DoMode compares mode with m_prevMode so that ResetCamera runs once per mode change.
    /// </summary>
    private CamMode mode;
    private CamMode m_prevMode;
    private Transform finishPos;
    /// <summary>
    /// Root pose saved when the back camera is pressed and put back when it is released.
    /// </summary>
    private Vector3 camPosTemp;
    private Quaternion camRotTemp;
    private PivotVibration m_pivotVibration;
    private Vector3 lookForwardSide;

    private PivotVibration pivotVibration
    {
        get
        {
            if (m_pivotVibration == null)
            {
                m_pivotVibration = GetComponentInChildren<PivotVibration>();
            }

            return m_pivotVibration;
        }
    }

    /// <summary>
    /// Rolls pivotTilt only in SmoothFollow during a started level. With the tilt option on, the
    /// roll is -lowPassValue.x * 45 degrees, e.g. 0.2 gives -9. Otherwise above 20 km/h it is
    /// steerAngle * 0.26 clamped to ±7, e.g. steer 30 gives 7.8, clamped to 7. Each case lerps only
    /// part way per frame; other cases ease back to level.
    /// </summary>
    private void TiltCamera()
    {
        if (mode != CamMode.SmoothFollow)
        {
            ResetTiltRotation();
            return;
        }

        // Missing singletons return without easing back, so the pivot keeps its last roll.
        if (CachedComponents.Instance == null || LevelManager.Instance == null) return;

        if (LevelManager.Instance.levelState != LevelState.Started)
        {
            ResetTiltRotation();
            return;
        }

        var currentVehicle = vehicleController;

        if (CachedComponents.Instance != null)
        {
            currentVehicle = CachedComponents.Instance.vehicleController;
        }

        if (GameManager.Instance.options.TiltActive())
        {
            var acceleration = currentVehicle.lowPassValue;

            Quaternion tiltRotation = Quaternion.Euler(0, 0, -acceleration.x * 45f);

            pivotTilt.localRotation =
                Quaternion.Lerp(pivotTilt.localRotation, tiltRotation, Time.deltaTime * 2f);
        }
        else
        {
            if (currentVehicle.currentSpeedKMH > 20)
            {
                var maxRot = 7f;

                var targetRotZ = currentVehicle.steerAngle * .26f;

                targetRotZ = Mathf.Clamp(targetRotZ, -maxRot, maxRot);

                Quaternion tiltRotation = Quaternion.Euler(0, 0, targetRotZ);

                pivotTilt.localRotation =
                    Quaternion.Lerp(pivotTilt.localRotation, tiltRotation, Time.deltaTime * 1.2f);
            }
            else
            {
                ResetTiltRotation();
            }
        }
    }

    /// <summary>
    /// Moves only a fraction of the way per call, so the pivot levels out over several frames
    /// rather than snapping.
    /// </summary>
    private void ResetTiltRotation()
    {
        if (pivotTilt == null) return;

        pivotTilt.localRotation =
            Quaternion.Lerp(pivotTilt.localRotation, Quaternion.identity, Time.deltaTime * 1.6f);
    }

    /// <summary>
    /// ResetCamera does nothing here if no target was assigned in the scene.
    /// </summary>
    private void Start()
    {
        height = m_height;
        viewHeightRatio = m_viewHeightRatio;
        ResetCamera();
    }

    /// <summary>
    /// Builds a fresh CameraSettings whose three anchors are found by bone name in the target's
    /// hierarchy, replacing any settings object assigned earlier; only these three fields are set
    /// here.
    /// </summary>
    private void SetAutoTarget()
    {
        if (target != null)
        {
            var pos = Custom.SearchHierarchyForBone(target, driverFrontPos, false);
            
            settings = new CameraSettings();
            settings.smoothFollowPos = pos;
            settings.frontViewPos = Custom.SearchHierarchyForBone(target, frontViewPos, false);
            settings.backViewPos = Custom.SearchHierarchyForBone(target, backViewPos, false);
        }
    }

    /// <summary>
    /// Pressing stores the root pose and releasing restores it; DoCameraSettings calls this with
    /// false, so applying settings also puts the root back to the last stored pose.
    /// </summary>
    public void BackCamera(bool isPressed)
    {
        isBackCameraActive = isPressed;
        
        if (self == null) return;
        
        if (isPressed == false)
        {
            self.position = camPosTemp;
            self.rotation = camRotTemp;
        }
        else
        {
            camPosTemp = self.position;
            camRotTemp = self.rotation;
        }
    }

    /// <summary>
    /// settings must be assigned before SetCamMode, which reads settings.staticShadow.
    /// </summary>
    public void DoCameraSettings(CameraSettings _settings)
    {
        settings = _settings;
        
        BackCamera(false);
        
        gameOver = false;

        if (GameManager.Instance != null)
        {
            SetCamMode((CamMode)GameManager.Instance.options.currentCamInd);
        }
        else
        {
            SetCamMode(CamMode.SmoothFollow);
        }

        orgDistance = distance;
    }

    /// <summary>
    /// Needs settings to be set first. It forces SmoothFollow, runs one positioning step and then
    /// places the root fwdDistance ahead of the car. The intro then eases the follow distance from
    /// introDistance toward orgDistance.
    /// </summary>
    public void RoundInit(bool hasIntro = true)
    {
        target = settings.smoothFollowPos;
        SetCamMode(CamMode.SmoothFollow);
        DoMode();

        if (introSide == IntroSide.Random)
        {
            // Random.Range with integers excludes the upper bound, so it returns 1 to 9, and 5 of
            // those 9 values choose the right side.
            if (UnityEngine.Random.Range(1, 10) >= 5)
            {
                lookForwardSide = target.right;
            }
            else
            {
                lookForwardSide = -target.right;
            }
        }
        else if(introSide == IntroSide.Right)
        {
            lookForwardSide = target.right;
        }
        else
        {
            lookForwardSide = -target.right;            
        }
        self.position = target.position + target.forward * fwdDistance;

        lookFwdDistance = introDistance;
        lookAtFwd = hasIntro;
        gameOver = false;
    }

    /// <summary>
    /// Casts the saved camera index to CamMode; requires GameManager.Instance to be present.
    /// </summary>
    public void RoundReady()
    {
        gameOver = false;
        lookAtFwd = false;
        SetCamMode((CamMode)GameManager.Instance.options.currentCamInd);
    }

    /// <summary>
    /// Setting gameOver makes DoSmoothFollow move toward a point ahead, to the right of and above
    /// the car, looking back at it.
    /// </summary>
    public void RoundFinished()
    {
        SetCamMode(CamMode.SmoothFollow);
        DoMode();
        lookAtFwd = false;
        gameOver = true;
    }

    /// <summary>
    /// Seeds the smoothing state from the target so the first velocity estimate and yaw start from
    /// the car's current position and heading rather than from zero.
    /// </summary>
    private void ResetCamera()
    {
        if (target == null) return;

        gameOver = false;
        lookAtFwd = false;
        m_smoothLastPos = target.position;
        m_smoothVelocity = target.forward * 2f;
        m_smoothTargetAngle = target.eulerAngles.y;
        orgDistance = distance;
    }

    /// <summary>
    /// FrontView turns off pivot vibration, the static shadow and the vehicle effects; every other
    /// mode turns them on. The event reports whether the new mode is SmoothFollow.
    /// </summary>
    public void SetCamMode(CamMode _mode)
    {
        mode = _mode;

        if (mode == CamMode.FrontView)
        {
            pivotVibration.Disable();
        }
        else
        {
            pivotVibration.Enable();
        }

        var active = mode != CamMode.FrontView;
        settings.staticShadow.SetActive(active);
        if (CachedComponents.Instance != null)
        {
            CachedComponents.Instance.vehicleFx.enabled = active;
            CachedComponents.Instance.vehicleTireFX.enabled = active;
        }

        Delegates.OnCameraChanged?.Invoke(mode == CamMode.SmoothFollow);
    }

    /// <summary>
    /// Cycles to the next mode; outside the playing state it returns SmoothFollow and leaves mode
    /// unchanged. It reads CachedComponents.Instance without a null check, so that instance must
    /// exist. When save is true the index goes through SaveCamera; otherwise only the in-memory
    /// option is updated.
    /// </summary>
    public CamMode ChangeCamera(bool save = false)
    {
        if (LevelManager.Instance != null)
        {
            if (LevelManager.Instance.isPlayingState == false)
            {
                return CamMode.SmoothFollow;
            }
        }

        if (mode == CamMode.FrontView)
        {
            mode = CamMode.SmoothFollow;
        }
        else
        {
            // Steps to the next enum value; the cycle wraps to SmoothFollow only from FrontView.
            mode++;
        }

        if (mode == CamMode.FrontView)
        {
            pivotVibration.Disable();
        }
        else
        {
            pivotVibration.Enable();
        }

        var active = mode != CamMode.FrontView;
        settings.staticShadow.SetActive(active);
        CachedComponents.Instance.vehicleFx.enabled = active;
        CachedComponents.Instance.vehicleTireFX.enabled = active;

        Delegates.OnCameraChanged?.Invoke(mode == CamMode.SmoothFollow);

        if (GameManager.Instance != null)
        {
            if (save)
            {
                GameManager.Instance.SaveCamera((int)mode);
            }
            else
            {
                GameManager.Instance.options.currentCamInd = (int)mode;
            }
        }

        return mode;
    }

    /// <summary>
    /// The back camera takes priority over every mode and also skips the reset on a mode change, so
    /// that reset waits until the back camera is released.
    /// </summary>
    private void DoMode()
    {
        if (enabled == false) return;

        if (isBackCameraActive)
        {
            DoBackCam();
            return;
        }

        //Do Reset camera when switching cameras
        if (mode != m_prevMode)
        {
            ResetCamera();
            m_prevMode = mode;
        }
        
        switch (mode)
        {
          case CamMode.SmoothFollow:
              {
                  DoSmoothFollow(settings.smoothFollowPos);
                  break;
              }
          case CamMode.FrontView:
            {
                DoFixedCam(settings.frontViewPos);
                break;
            }
        }
    }

    /// <summary>
    /// Tilt runs before positioning so both use the same frame's vehicle state.
    /// </summary>
    private void Update()
    {
        TiltCamera();
        DoMode();
    }

    /// <summary>
    /// Zeroes the pivot and camera local offsets so the view matches the anchor exactly, and falls
    /// back to target when no anchor is given.
    /// </summary>
    private void DoFixedCam(Transform _fixedPos)
    {
        pivotTilt.localPosition = Vector3.zero;
        pivotTilt.localRotation = Quaternion.identity;

        cameraTransform.localPosition = Vector3.zero;
        cameraTransform.localRotation = Quaternion.identity;

        var followTarget = _fixedPos != null ? _fixedPos : target;
        if (followTarget == null) return;

        self.position = followTarget.position;
        self.rotation = followTarget.rotation;
    }

    private void DoBackCam()
    {
        var followTarget = settings.backViewPos != null ? settings.backViewPos : target;
        if (followTarget == null) return;

        self.position = followTarget.position;
        self.rotation = followTarget.rotation;
    }

    private void DoGameOverCam()
    {
        pivotVibration.Disable();
        // Goal point is 4 units ahead, 2.5 right and 1.2 up in the target's own axes.
        var newPos = target.position + target.forward * 4f + target.right * 2.5f + target.up * 1.2f;
        self.position = Vector3.Lerp(self.position, newPos, Time.deltaTime * gameOverSpeed);

        self.LookAt(target.position);
    }

    private float relativeDistance;
    private float dist;
    /// <summary>
    /// distFactor stays within -1 to 1 and adds to distance; sVel and fVel hold SmoothDamp state
    /// across frames.
    /// </summary>
    private float distFactor;
    private float sVel; // distFactor SmoothDamp velocity
    private float lastVel;
    private float fVel; //fov speed
    private Vector3 newPos;
    private float currentHeight;
    private float lookFwdDistance;
    /// <summary>
    /// Drift timers: startDriftTime accumulates while drifting, and driftTime stamps the last
    /// drifting frame for the release delay.
    /// </summary>
    private float driftTime;
    private bool handbrake;
    private float startDriftTime;

    /// <summary>
    /// Runs every frame in SmoothFollow. It sets drift framing, handles the intro and end views,
    /// estimates horizontal velocity to pick a yaw, widens or narrows distance and FOV by
    /// acceleration, and finally places the root behind the target at a damped height.
    /// </summary>
    private void DoSmoothFollow(Transform followTarget)
    {
        if (followTarget != null) target = followTarget;

        if (vehicleController == null) return;

        if (followTarget == null)
        {
            SetAutoTarget();
        }

        if (target == null) return;

        var isDrifting = vehicleController.isDrifting;

        if (LevelManager.Instance != null)
        {
            isDrifting = LevelManager.Instance.isDrifting;
        }
        
        if (vehicleController.isReversing == false && isDrifting != false)
        {
            // The steering sign is captured only on the first drifting frame, so the sideways
            // camera offset keeps one side for the whole drift.
            if (startDriftTime == 0f) xDir = Mathf.Sign(vehicleController.steering);
            startDriftTime += Time.deltaTime;

            if (startDriftTime > 0f)
            {
                handbrake = true;
                driftTime = Time.time;
            }
        }
        else
        {
            // Drift framing is released only after 0.3 seconds without drifting, so brief gaps in
            // the drift flag don't make the view flicker.
            if (driftTime + .3f < Time.time)
            {
                startDriftTime = 0f;
                handbrake = false;
            }
        }

        // Drift framing lowers yaw damping toward 2.5, narrows FOV toward 65, lowers height toward
        // 1.4 and shifts the camera 0.3 units toward the steering side.
        if (handbrake)
        {
            rotationDamping = Mathf.Lerp(rotationDamping, 2.5f, Time.deltaTime * 15);
            cam.fieldOfView = Mathf.SmoothDamp(cam.fieldOfView, 65f, ref fVel, Time.deltaTime * zoomSpeed);
            height = Mathf.Lerp(height, 1.4f, Time.deltaTime * 5);
            viewHeightRatio = Mathf.Lerp(viewHeightRatio, driftViewHeightRatio, Time.deltaTime * 2);
            cameraTransform.localPosition = Vector3.Lerp(cam.transform.localPosition,
                new Vector3(xDir * 0.3f, 0, 0), Time.deltaTime * 3);
        }
        else
        {
            cameraTransform.localPosition =
                Vector3.Lerp(cam.transform.localPosition, Vector3.zero, Time.deltaTime * 1);
            rotationDamping = Mathf.Lerp(rotationDamping, m_rotationDamping, Time.deltaTime * 1);
            height = Mathf.Lerp(height, m_height, Time.deltaTime * 2);
            viewHeightRatio = Mathf.Lerp(viewHeightRatio, m_viewHeightRatio, Time.deltaTime * 1);
        }

        // Intro: zero damping stops the yaw lerp from fighting the sweep, and height holds
        // currentHeight from the previous frame.
        if (lookAtFwd)
        {
            rotationDamping = 0;
            newPos = target.position + target.forward * 5 - lookForwardSide * 0.2f;
            self.position = Vector3.Lerp(self.position, newPos, Time.deltaTime * lookAtFwdSpeed);

            var tempPos = self.position;
            tempPos.y = currentHeight;
            self.position = tempPos;

            self.LookAt(target.position);
        }
        else if (gameOver)
        {
            rotationDamping = 0;
            newPos = target.position + target.forward * 4f + target.right * 2.5f + target.up * 1.2f;
            self.position = Vector3.Lerp(self.position, newPos, Time.deltaTime * gameOverSpeed);

            var tempPos = self.position;
            tempPos.y = currentHeight;
            self.position = tempPos;

            self.LookAt(target.position);
        }
        else
        {
            rotationDamping = Mathf.Lerp(rotationDamping, m_rotationDamping, Time.deltaTime * 0.5f);
        }

        // Finite-difference speed of the target with the vertical part removed. Only above 1
        // unit/s (sqrMagnitude > 1) is it smoothed and turned into a yaw, e.g. (10, 0, 10) gives
        // Atan2 of 45 degrees.
        Vector3 velocity = (target.position - m_smoothLastPos) / Time.deltaTime;
        m_smoothLastPos = target.position;

        velocity.y = 0;

        if (velocity.sqrMagnitude > 1)
        {
            m_smoothVelocity = Vector3.Lerp(m_smoothVelocity, velocity, velocityDamping * Time.deltaTime);
            m_smoothTargetAngle = Mathf.Atan2(m_smoothVelocity.x, m_smoothVelocity.z) * Mathf.Rad2Deg;
        }

        float signZ;
        // Positive when the target moves along the camera's forward axis, negative when it comes
        // toward the camera.
        signZ = Mathf.Sign(self.InverseTransformDirection(velocity).z);

        if (!followVelocity) m_smoothTargetAngle = target.eulerAngles.y;
        float targetHeight = target.position.y + height;

        float currentAngle = self.eulerAngles.y;
        currentHeight = self.position.y;

        currentAngle = Mathf.LerpAngle(currentAngle, m_smoothTargetAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, targetHeight, heightDamping * Time.deltaTime);

        Quaternion currentRotation = Quaternion.Euler(0, currentAngle, 0);
        newPos = target.position;

        velocity.y = 0;
        var currentVel = velocity.sqrMagnitude;
        var isAccelerating = currentVel > 1;
        // Rising speed forward pulls distFactor toward 1 and widens FOV to maxFOV. Steady or
        // falling speed returns FOV to orgFOV. Moving toward the camera pulls distFactor toward
        // -1.
        if (isAccelerating)
        {
            if (signZ > 0)
            {
                if (currentVel > lastVel)
                {
                    distFactor = Mathf.SmoothDamp(distFactor, 1f, ref sVel, Time.deltaTime * 13f);
                    cam.fieldOfView = Mathf.SmoothDamp(cam.fieldOfView, maxFOV, ref fVel, Time.deltaTime * zoomSpeed);
                }
                else
                {
                    cam.fieldOfView = Mathf.SmoothDamp(cam.fieldOfView, orgFOV, ref fVel, Time.deltaTime * zoomSpeed);
                }
            }

            else if (signZ < 0)
            {
                distFactor = Mathf.SmoothDamp(distFactor, -1f, ref sVel, Time.deltaTime * 13f);
                cam.fieldOfView = Mathf.SmoothDamp(cam.fieldOfView, orgFOV, ref fVel, Time.deltaTime * zoomSpeed);
            }
            else
            {
                distFactor = Mathf.SmoothDamp(distFactor, 0f, ref sVel, Time.deltaTime * 13f);
            }
        }
        else
        {
            distFactor = Mathf.SmoothDamp(distFactor, 0f, ref sVel, Time.deltaTime * 13f);
            cam.fieldOfView = Mathf.SmoothDamp(cam.fieldOfView, orgFOV, ref fVel, Time.deltaTime * zoomSpeed);
        }

        lastVel = currentVel;

        distFactor = Mathf.Clamp(distFactor, -1f, 1f);

        dist = distance + distFactor;
        // With distance 4 the result is clamped to 3.8 to 4.4, so distFactor 1 gives 5, clamped to
        // 4.4, and -1 gives 3, clamped to 3.8.
        dist = Mathf.Clamp(dist, distance * .95f, distance * 1.1f);

        relativeDistance = Mathf.Lerp(relativeDistance, dist, Time.deltaTime * movementSpeed);

        // During the intro, the eased intro distance replaces the speed-based distance.
        if (lookAtFwd)
        {
            lookFwdDistance = Mathf.Lerp(lookFwdDistance, orgDistance, Time.deltaTime * 0.6f);
            relativeDistance = lookFwdDistance;
        }

        // Places the root behind the target along the smoothed yaw only, so car pitch and roll
        // don't move the camera.
        newPos -= currentRotation * Vector3.forward * relativeDistance;

        self.position = newPos;

        var p = self.position;
        p.y = currentHeight;
        self.position = p;

        // Aims above the target's pivot, e.g. height 1.5 and ratio 0.5 look 0.75 units up.
        self.LookAt(target.position + Vector3.up * height * viewHeightRatio);
    }

    private float xDir;
    /// <summary>
    /// Bone names that SetAutoTarget searches for in the target's hierarchy.
    /// </summary>
    private const string driverFrontPos = "DriverFrontPos";
    private const string frontViewPos = "FrontViewPos";
    private const string backViewPos = "BackViewPos";
}
