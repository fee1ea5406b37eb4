/*
 * Before each render of the attached camera, clears both the depth and color buffers to the
 * camera's background color.
 */
using UnityEngine;


public class ClearCamera : MonoBehaviour
{
    Camera m_cam;
    Camera cam
    {
        get
        {
            if (m_cam == null)
                m_cam = GetComponent<Camera>();
            return m_cam;
        }
    }

    void OnPreRender()
    {
        GL.Clear(true, true, cam.backgroundColor);
    }
}
