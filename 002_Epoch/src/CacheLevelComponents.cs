/*
 * Briefly shows a set of objects to the camera on the same GameObject, once per enable. It
 * activates every cacheObjects entry, stretches the far clip plane to cacheFar and moves the
 * camera to cachePosition's local pose. One second later it sets the far plane to orgFar and puts
 * the camera back at its parent's origin. OnDisable clears cached, so the next enable runs the
 * pass again.
 */
using UnityEngine;
using System.Collections;

public class CacheLevelComponents : MonoBehaviour
{
    [SerializeField]
    private Transform cachePosition;
    [SerializeField]
    private GameObject[] cacheObjects;
    [SerializeField]
    private bool cached;

    private Camera m_cam;
    private Camera cam
    {
        get
        {
            if (m_cam == null)
            {
                m_cam = GetComponent<Camera>();
            }
            return m_cam;
        }
    }

    [SerializeField]
    private float cacheFar = 10000;
    [SerializeField]
    private float orgFar = 550;

    private void OnEnable()
    {
        // No pass runs without a cachePosition, since the camera pose is copied from it.
        if (cached || cachePosition == null)
        {
            return;
        }

        StartCoroutine(Cache());
    }

    private void OnDisable()
    {
        cached = false;
    }

    private IEnumerator Cache()
    {
        if (cacheObjects != null)
        {
            for (int i = 0; i < cacheObjects.Length; i++)
            {
                // These objects are switched on but never switched off again here.
                cacheObjects[i].SetActive(true);
            }
        }

        cam.farClipPlane = cacheFar;
        Transform thisTrans = cam.transform;
        thisTrans.localPosition = cachePosition.localPosition;
        thisTrans.localRotation = cachePosition.localRotation;
        cached = true;

        yield return new WaitForSeconds(1f);
        cam.farClipPlane = orgFar;
        // The camera returns to zero local position and identity rotation, not to the pose it had
        // before the pass.
        thisTrans.localPosition = Vector3.zero;
        thisTrans.localRotation = Quaternion.identity;
    }
}
