/*
 * Turns this object about its local x axis to follow the vehicle controller's steerAngle, negated
 * and scaled by 1.3. Each frame it adds random jitter of up to plus or minus steerAngle and
 * smooths the result with a lerp at angleSpeed.
 */
using UnityEngine;

public class SteeringWheel : MonoBehaviour
{
    private Transform trans;
    private Vector3 orgEuler;
    [Space(5)]
    [SerializeField] private float angleSpeed = 4;
    [SerializeField] private float steerAngle = 20f;
    private VehicleController ctrl;
    private float miktar;

    private float lastAngle;

    private void Start()
    {
        orgEuler = m_transform.rotation.eulerAngles;
        if (ctrl == null && CachedComponents.Instance != null)
        {
            ctrl = CachedComponents.Instance.vehicleController;
        }
    }

    private Transform m_transform
    {
        get
        {
            if (trans == null)
            {
                trans = transform;
            }
            return trans;
        }
    }

    private void Update()
    {
        if (ctrl == null)
        {
            return;
        }
        float angle = Random.Range(-steerAngle, steerAngle);
        angle -= ctrl.steerAngle * 1.3f;

        // lastAngle carries over between frames, so the random noise is smoothed out: a controller
        // steerAngle of 10 centres the wheel near -13 degrees.
        lastAngle = Mathf.Lerp(lastAngle, angle, Time.deltaTime * angleSpeed);

        // Only x is driven; y and z are read back from the current local angles and stay as they
        // are.
        Vector3 rot = new Vector3(lastAngle, m_transform.localEulerAngles.y, m_transform.localEulerAngles.z);

        m_transform.localRotation = Quaternion.Euler(rot);

    }
}
