/*
 * Marks a replay camera zone: entering it activates the camera on this object's first child, and
 * leaving it starts the zoom back.
 */
using UnityEngine;

public class ReplayCameraTrigger : MonoBehaviour 
{
    private Camera cam;

    private Transform _transform;

    [SerializeField]
    private bool lookAtPlayer = true;

    [SerializeField]
    private bool zoom = true;

    [SerializeField]
    private bool shake = false;

    void Awake()
    {
        _transform = transform;
        cam = transform.GetChild(0).GetComponent<Camera>();
    }


    /// <summary>
    /// Any collider entering the trigger activates the camera.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        ReplayLevelManager.Instance.ActivateCamera(cam, _transform, lookAtPlayer, zoom, shake);
    }

    void OnTriggerExit()
    {
        ReplayLevelManager.Instance.OnCamTriggerExit();
    }
}
