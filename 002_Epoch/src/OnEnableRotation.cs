/*
 * On enable, snaps the local rotation to fromRotation and, unless manual is set, tweens it to
 * toRotation after delay. Tween(true) also deactivates the object once delay plus duration have
 * passed.
 */
using UnityEngine;

public class OnEnableRotation : MonoBehaviour {

    [SerializeField]
    Quaternion fromRotation = Quaternion.identity;
    [SerializeField]
    Quaternion toRotation = Quaternion.identity;
    [SerializeField]
    float duration = 1f;
    [SerializeField]
    float delay;

    [SerializeField]
    bool manual;

    Transform m_transform;

    void Awake()
    {
        m_transform = transform;
    }

    void OnEnable()
    {
        // Cancels a hide scheduled by an earlier Tween(true), so that hide cannot switch off the
        // re-enabled object.
        CancelInvoke("Hide");
        OnDisable();
        if (!manual)
            Tween();
    }
    void OnDisable()
    {
        m_transform.localRotation = fromRotation;
    }

    public void Tween(bool hide = false)
    {
        TweenRotation.Begin(gameObject, duration, toRotation).delay = delay;
        if (hide)
            Invoke("Hide", duration + delay);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }

}
