/*
 * On enable, snaps the local scale to fromScale and, unless manual is set, tweens it to toScale
 * after delay. It can also schedule a scale back to fromScale after reverseDelay. It can also
 * schedule a deactivation after reverseDelay plus duration plus one second. Both are timed from
 * the enable. Disabling resets the scale.
 */
using UnityEngine;

public class OnEnableScale : MonoBehaviour
{
    [SerializeField]
    Vector3 fromScale = new Vector3(0.2f, 0.2f, 0.2f);
    [SerializeField]
    Vector3 toScale = new Vector3(1f, 1f, 1f);
    [SerializeField]
    float duration = 1f;

    [SerializeField]
    bool manual;

    [SerializeField]
    bool reverseOnFinished;
    [SerializeField]
    float reverseDelay;

    [SerializeField]
    float delay;

    [SerializeField]
    bool hideOnFinished;

    Transform m_transform;

    string hideFunc = "Hide";
    string reverseFunc = "Reverse";
    void Awake()
    {
        m_transform = transform;
    }

    void OnEnable()
    {
        CancelInvoke(hideFunc);
        CancelInvoke(reverseFunc);
        OnDisable();
        if (!manual)
            Tween();

        if (reverseOnFinished)
            Invoke(reverseFunc, reverseDelay);

        if (hideOnFinished)
            Invoke(hideFunc, reverseDelay + duration + 1f);
    }

    void OnDisable()
    {
        m_transform.localScale = fromScale;
    }

    void Reverse()
    {
        TweenScale.Begin(gameObject, duration, fromScale);
    }

    public void Tween(bool _hide = false)
    {
        TweenScale.Begin(gameObject, duration, toScale).delay = delay;
        if (_hide)
            Invoke(hideFunc, duration);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }
}
