/*
 * Moves this object with NGUI's TweenPosition using the settings inherited from VOTweener, in
 * world or local space depending on worldSpace. Each enable snaps the position to from and, unless
 * manual is set, starts Tween toward to. The last started tweener is kept so that ReverseAndHide
 * can read the delay Reverse chose.
 */
using UnityEngine;

public class PositionTweener : VOTweener
{
    public bool worldSpace;

    [SerializeField]
    Vector3 from = Vector3.zero;
    [SerializeField]
    Vector3 to = Vector3.one;


    TweenPosition tweener;

    Transform mTrans;
    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null)
                mTrans = transform;
            return mTrans;
        }
    }

    UITable mTable;

    /// <summary>
    /// Uses the same space as Tween and Reverse, so from is read in the coordinate system the tween
    /// moves in.
    /// </summary>
    void ResetVals()
    {
        if (worldSpace)
            cachedTransform.position = from;
        else
            cachedTransform.localPosition = from;
    }

    void OnEnable()
    {
        ResetVals();

        if (!manual)
            Tween();
    }

    public void NewTween(Vector3 m_to, float m_duration, float m_delay = 0f, bool m_worldSpace = false, UITweener.Style m_style = UITweener.Style.Once, EventDelegate action = null)
    {
        tweener = TweenPosition.Begin(gameObject, m_duration, m_to);
        tweener.delay = m_delay;
        tweener.style = m_style;
        tweener.method = method;
        tweener.animationCurve = animationCurve;
        // Unlike Tween and Reverse, this takes its space from m_worldSpace rather than from the
        // worldSpace field.
        tweener.worldSpace = m_worldSpace;
        tweener.onFinished = new System.Collections.Generic.List<EventDelegate> { action };
    }

    public void Tween()
    {
        tweener = TweenPosition.Begin(gameObject, duration, to);
        tweener.delay = delay;
        tweener.style = style;
        tweener.method = method;
        tweener.animationCurve = animationCurve;
        tweener.worldSpace = worldSpace;
        tweener.onFinished = new System.Collections.Generic.List<EventDelegate>(onFinish);
    }

    public void Reverse(float m_delay = -1f)
    {
        // -1 means "use the serialized delay".
        if (m_delay == -1f)
            m_delay = delay;

        tweener = TweenPosition.Begin(gameObject, duration, from);
        tweener.delay = m_delay;
        tweener.style = style;
        tweener.method = method;
        tweener.animationCurve = animationCurve;
        tweener.worldSpace = worldSpace;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ReverseAndHide(float reverseDelay = -1f, float hideDelay = 0f)
    {
        Reverse(reverseDelay);
        // For example, duration 1, a reverse delay of 0.5 and hideDelay 0.2 hide the object 1.7
        // seconds later.
        Invoke("Hide", duration + tweener.delay + hideDelay);
    }
}
