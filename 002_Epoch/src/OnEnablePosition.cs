/*
 * On enable, snaps the object to fromPosition and, unless manual is set, tweens its local position
 * to toPosition after delay. It can optionally tween back after reverseDelay. Disabling snaps it
 * back to fromPosition.
 */
using UnityEngine;

public class OnEnablePosition : MonoBehaviour
{
    [SerializeField]
    Vector3 fromPosition = Vector3.zero;
    [SerializeField]
    Vector3 toPosition = Vector3.zero;
    [SerializeField]
    float duration = 1f;
    [SerializeField]
    float delay;

    [SerializeField]
    bool reverseOnFinished;
    [SerializeField]
    float reverseDelay;

    [SerializeField]
    bool manual;


    Transform m_transform;

    const string reverseFunc = "Reverse";
    void Awake()
    {
        m_transform = transform;
    }

    void OnEnable()
    {
        OnDisable();
        // Drops a reverse still pending from an earlier activation.
        CancelInvoke(reverseFunc);
        if (!manual)
            Tween();
    }

    void Reverse()
    {
        TweenPosition.Begin(gameObject, duration, fromPosition);
    }

    void OnDisable()
    {
        m_transform.localPosition = fromPosition;
    }

    public void Tween()
    {
        TweenPosition.Begin(gameObject, duration, toPosition).delay = delay;

        // reverseDelay counts from this call, not from the end of the forward tween. A value below
        // delay plus duration therefore starts the reverse before the forward tween ends.
        if (reverseOnFinished)
            Invoke(reverseFunc, reverseDelay);
    }
}
