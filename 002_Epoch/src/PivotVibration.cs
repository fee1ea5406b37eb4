/*
 * Shakes and sways this object around the local pose it had when the m_transform property was
 * first read, using the vehicle controller taken from CachedComponents.Instance in Start. Each
 * frame a mode is chosen from LevelManager's drift flag and the controller's speed. The mode sets
 * how far position jitters, how fast it eases and how much the rotation swings. Position eases
 * toward a random offset scaled by curveSpeed, and rotation slerps toward a cosine swing about the
 * original Euler angles. Disable turns the component off and snaps back to the stored pose.
 */
using UnityEngine;
using System;

public class PivotVibration : MonoBehaviour
{
    private VehicleController ctrl;
    [SerializeField] private AnimationCurve curve;
    [SerializeField, Space(35)] private float normalVibration = 0.6f;
    [SerializeField] private float driftVibration = 1f;
    [SerializeField] private float hizLimit = 85f;
    [Space(5)] public float speed = 53;

    private Vector3 direction;

    private Vector3 orgEuler;
    private Vector3 orgPos;
    private float hiz = 1.5f;

    private float miktar = 0.8f;

    private Transform trans;

    private void Start()
    {
        if (ctrl == null && CachedComponents.Instance != null)
        {
            ctrl = CachedComponents.Instance.vehicleController;
        }
    }

    /// <summary>
    /// The first read caches the transform and records orgEuler and orgPos, so Update and Disable
    /// both work against the pose seen at that moment.
    /// </summary>
    private Transform m_transform
    {
        get
        {
            if (trans == null)
            {
                trans = transform;
                orgEuler = trans.localEulerAngles;
                orgPos = trans.localPosition;
            }
            return trans;
        }
    }

    private void Update()
    {
        if (!enabled)
        {
            return;
        }
        if (ctrl == null)
        {
            return;
        }

        float swing = Time.time * speed;
        // The cosine of time times speed is scaled by 180/pi, so swing runs between about -57.3
        // and 57.3; while drifting, direction.x of 0.003 turns that into a tilt under 0.2 degrees.
        swing = (Mathf.Cos(swing) * 180) / Mathf.PI;

        if (LevelManager.Instance.isDrifting)
        {
            hiz = 1.8f;
            direction.x = 0.003f;
            miktar = driftVibration;
        }

        else if (ctrl.currentSpeedKMH > hizLimit)
        {
            // Above hizLimit (85 by default) the tilt factor comes from curve evaluated at the
            // controller's curveSpeed.
            direction.x = curve.Evaluate(ctrl.curveSpeed);
            hiz = 1;
            miktar = normalVibration;
        }
        else
        {
            // At or below the limit and not drifting, the target is the original pose, and hiz
            // keeps whatever value an earlier branch set.
            direction.x = 0;
            miktar = 0f;

        }

        Vector3 posDir = orgPos + (UnityEngine.Random.insideUnitSphere * ctrl.curveSpeed) * miktar;
        // The whole z component, original position included, is scaled by 0.2.
        posDir.z = posDir.z * 0.2f;

        m_transform.localPosition = Vector3.Lerp(m_transform.localPosition, posDir, Time.deltaTime * hiz);

        Quaternion endRot = Quaternion.Euler(orgEuler.x + direction.x * swing, orgEuler.y + direction.y * swing, orgEuler.z + direction.z * swing);

        m_transform.localRotation = Quaternion.Slerp(m_transform.localRotation, endRot, Time.deltaTime * speed);
    }

    #region On Off
    public void Disable()
    {
        enabled = false;
        // Restores the pose recorded at the first m_transform read.
        m_transform.localPosition = orgPos;
        m_transform.localRotation = Quaternion.Euler(orgEuler);

    }
    public void Enable()
    {
        enabled = true;
    }
    #endregion
}
