/*
 * Deactivates this object, rather than destroying it, waitTime seconds after each enable. Any
 * pending call is cancelled when the object is disabled or enabled again.
 */
using UnityEngine;

public class ParticleDestroyer : MonoBehaviour
{
    [SerializeField] float waitTime = 1f;
    string destroyFunc = "Destroy";

    void OnEnable()
    {
        CancelInvoke(destroyFunc);
        Invoke(destroyFunc, waitTime);
    }

    void Destroy()
    {
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        CancelInvoke(destroyFunc);
    }
}
