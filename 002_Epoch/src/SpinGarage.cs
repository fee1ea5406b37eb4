/*
 * Turns the garage display object about the vertical axis, both on its own and from player drags,
 * and eases the main camera's field of view when a level loads. Drags arrive through ManualRotate.
 * OnDragEnd starts a coast, and 1.5 s later StopManual returns to a slow auto spin in the last
 * drag's direction. FixedUpdate applies the coast, the auto spin and the zoom. Reset, run on every
 * enable, restores the transforms of this object and the camera recorded in Awake.
 */
using UnityEngine;

public class SpinGarage : MonoBehaviour {
    public static SpinGarage Instance;

    public bool autoRotate;

    [SerializeField]
    private float zoomSpeed = 10;

    [SerializeField]
    private float distance = 5.0f;

    [SerializeField]
    private Transform lookAtTarget;
    [SerializeField]
    private float ySpeed = 30;

    [SerializeField]
    private float minFov = 30f ;

    [SerializeField]
    private float maxFov = 40f ;

    [SerializeField]
    private float yMinLimit = 0f;

    [SerializeField]
    private float yMaxLimit = 80f;

    [SerializeField]
    private float distanceMin = 4f;

    [SerializeField]
    private float distanceMax = 10f;

    [SerializeField]
    private float rotationSpeed = 0.35f;

    /// <summary>
    /// A per-step lerp factor, not a speed; Awake sets it to orgVelocity, 0.5.
    /// </summary>
    private float velocity = 0.8f;
    private float orgVelocity = 0.5f;
    /// <summary>
    /// Starts at 0.4 and Awake negates it to -0.4. After drags it becomes 0.4 with the sign of the
    /// last horizontal delta.
    /// </summary>
    private float direction = 0.4f;

    [HideInInspector]
    public bool manual;
    private bool zoomCamera = false;
    private bool canRotate = true;
    private string stopManualFunc = "StopManual";

    private Transform cam;
    private Quaternion orgCamRot;
    private Vector3 orgCamPos;
    private float y;

    void Awake()
    {
        Instance = this;
        mTransform = transform;
        myOrgPos = mTransform.localPosition;
        myOrgRot = mTransform.localRotation;
        velocity = orgVelocity;
        direction *= -1;

        // Camera state and the Camera component are stored only when an object tagged MainCamera
        // exists.
        GameObject mainCamObj = GameObject.FindGameObjectWithTag("MainCamera");

        if (mainCamObj != null)
        {
            cam = mainCamObj.transform;
            orgCamRot = cam.localRotation;
            orgCamPos = cam.localPosition;
            orgCamAngles = cam.eulerAngles;
            y = cam.eulerAngles.x;

            _camera = cam.GetComponent<Camera>();
        }
    }

    void OnEnable()
    {
        Reset();
    }

    public void Reset()
    {
        CancelInvoke("ActivateRotate");
        zoomCamera = false;
        canRotate = true;
        cam.localPosition = orgCamPos;
        cam.localRotation = orgCamRot;
        mTransform.localPosition = myOrgPos;
        mTransform.localRotation = myOrgRot;
    }

    void FixedUpdate()
    {
        // canRotate is set true in Reset; while it is false, none of the steps below run.
        if (!canRotate) return;

        if (slowDown)
        {            
            // Coast after a drag: velocity decays toward 0 each step, e.g. 0.5 becomes 0.39 with a
            // 0.02 s step (factor 0.22).
            velocity = Mathf.Lerp(velocity, 0, Time.fixedDeltaTime * 11);
            mTransform.rotation = Quaternion.Lerp(mTransform.rotation, Quaternion.Euler(0, -rotationSpeed * direction * 1f, 0) * mTransform.rotation, velocity);
        }

        if (!manual && autoRotate)
        {
            // With the defaults, the target turn is -0.35 * 5 * -0.4 = 0.7 degrees, and a lerp
            // factor of 0.5 moves about half of that each fixed step.
            mTransform.rotation = Quaternion.Lerp(mTransform.rotation, Quaternion.Euler(0, -rotationSpeed * 5 * direction * 1, 0) * mTransform.rotation, velocity);
        }

        if (zoomCamera)
        {
            // Eases toward a fixed 40 at a rate of fixedDeltaTime per step.
            _camera.fieldOfView = Mathf.Lerp(_camera.fieldOfView, 40, Time.fixedDeltaTime * 1f);
        }
    }

    /// <summary>
    /// Wraps the angle by at most one turn, then clamps it: 370 becomes 10 before the clamp.
    /// </summary>
    private float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360f)
            angle += 360f;
        if (angle > 360f)
            angle -= 360f;
        return Mathf.Clamp(angle, min, max);
    }

    Camera _camera;
    float smoothScroll;
    Vector2 spinDelta;
   
    Transform mTransform;
    Vector3 myOrgPos;
    Quaternion myOrgRot;
    bool slowDown;
    Vector3 orgCamAngles;   

    /// <summary>
    /// A mostly horizontal drag turns the object directly: a 60-unit drag uses velocity 0.5 * 0.3 =
    /// 0.15 and turns 60 * -0.35 * 0.15 = -3.15 degrees. A mostly vertical drag moves y by 30 *
    /// 0.02 = 0.6 per event.
    /// </summary>
    public void ManualRotate(Vector2 delta)
    {         
        direction = delta.x;
        float deltay = delta.y;

        CancelInvoke(stopManualFunc);
        slowDown = false;
        velocity = orgVelocity;
        // While manual is set, FixedUpdate skips the auto spin until OnDragEnd.
        manual = true;

        if (Mathf.Abs(direction) > Mathf.Abs(deltay))
        {
            if(Mathf.Abs(direction)>50)
            {
                velocity *= 0.3f;
            }

            mTransform.Rotate(0, direction * -rotationSpeed * velocity, 0);
        }                
        else
        {
            y -= Mathf.Sign(deltay) * ySpeed * 0.02f;
        }
    }

    /// <summary>
    /// CancelInvoke stops repeated drag ends from stacking StopManual calls, so the coast always
    /// lasts 1.5 s from the last release.
    /// </summary>
    public void OnDragEnd()
    {
        CancelInvoke(stopManualFunc);
        slowDown = true;
        manual = false;
        Invoke(stopManualFunc, 1.5f);
    }

    void StopManual()
    {
        direction = Mathf.Sign(direction) * 0.4f;
        slowDown = false;
        velocity = orgVelocity;
    }

    void OnDisable()
    {
        if (cam)
        {
            cam.localPosition = orgCamPos;
            cam.localRotation = orgCamRot;
        }

        zoomCamera = false;
    }

    /// <summary>
    /// Used by SelectAndGoButton: it resets the spin to the slow rate, forces the auto spin on and
    /// starts the camera zoom.
    /// </summary>
    public void OnLevelLoading()
    {
        StopManual();
        autoRotate = true;
        zoomCamera = true;
    }
}
