/*
 * Turns this object each frame to face the replayed player's position.
 */
using UnityEngine;

public class ReplayCamera : MonoBehaviour
{
    void Update()
    {
        if (enabled)
        {
            transform.LookAt(ReplayModeNode.Instance.playerTransform.position);
        }
    }
}
