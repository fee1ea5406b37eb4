/*
 * Each time this object is enabled, hides the child and reactivates it after duration seconds. A
 * show still pending is cancelled on disable and before each new schedule.
 */
using UnityEngine;

public class DelayBeforeActivate : MonoBehaviour
{
    [SerializeField]
    GameObject child;
    [SerializeField]
    float duration = 0.5f;

    void OnEnable()
    {
        child.SetActive(false);
        CancelInvoke("ShowChild");
        Invoke("ShowChild", duration);
    }

    void OnDisable()
    {
        CancelInvoke("ShowChild");
    }

    void ShowChild()
    {
        child.SetActive(true);
    }
}
