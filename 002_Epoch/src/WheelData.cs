using UnityEngine;

// VehicleController's per-wheel record, refreshed each physics step.
public class WheelData
{
    public Wheel wheel;
    public WheelCollider collider;
    public Transform transform;

    public bool grounded;
    public WheelHit hit;
    public RaycastHit rayHit;
    public Vector3 origin;
    public Vector3 velocity;
    public Vector2 localVelocity;
    public Vector2 tireSlip;
    public float angularVelocity;
    public float combinedTireSlip;
    public float downforceRatio;
    public bool isBraking;

    public PhysicMaterial lastPhysicMaterial;
    public GroundMaterial groundMaterial;
}
