using UnityEngine;

public class ReplayCamera : MonoBehaviour
{
    void Update()
    {
        if (enabled)
        {
            transform.LookAt(CachedComponents.Instance.playerTransform.position);
        }
    }
}
