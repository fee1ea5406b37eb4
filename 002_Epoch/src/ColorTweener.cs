/*
 * Tweens a color on this object with NGUI's TweenColor, using the settings inherited from
 * VOTweener. Cache picks one target in this order: a UIWidget, a SpriteRenderer, the renderer's
 * material, a Light, then a UIWidget in a child. ResetVals writes the from color to that target.
 * Each enable resets to from and, unless manual is set, runs Tween. When timer is positive, a
 * coroutine then keeps flipping the tween back and forward every timer seconds. The last started
 * tweener is kept so that Reverse, ReverseAndHide and the coroutine act on it.
 */
using UnityEngine;
using System.Collections;

public class ColorTweener : VOTweener
{
    [SerializeField]
    Color from = Color.white;
    [SerializeField]
    Color to = Color.white;

    TweenColor tweener;

    UIWidget mWidget;
    Material mMat;
    Light mLight;
    SpriteRenderer mSr;

    bool mCached;

    /// <summary>
    /// Returns at the first match, so only one target field is set. The child UIWidget is searched
    /// only when nothing else, not even a Light, was found.
    /// </summary>
    void Cache()
    {
        mCached = true;
        mWidget = GetComponent<UIWidget>();

        if (mWidget != null)
            return;

        mSr = GetComponent<SpriteRenderer>();

        if (mSr != null)
            return;

        Renderer rend = GetComponent<Renderer>();
        if (rend != null)
        {
            mMat = rend.material;
            return;
        }

        mLight = GetComponent<Light>();
        if (mLight == null)
            mWidget = GetComponentInChildren<UIWidget>();
    }

    public void ResetVals()
    {
        if (!mCached)
            Cache();

        if (mWidget != null)
            mWidget.color = from;
        if (mSr != null)
            mSr.color = from;
        if (mMat != null)
            mMat.color = from;
        if (mLight != null)
            mLight.color = from;
    }

    public void OnEnable()
    {
        ResetVals();

        if (!manual)
            Tween();
    }

    public void NewTween(Color m_to, float m_duration, float m_delay = 0f, UITweener.Style m_style = UITweener.Style.Once, EventDelegate action = null)
    {
        tweener = TweenColor.Begin(gameObject, m_duration, m_to);
        tweener.delay = m_delay;
        tweener.style = m_style;
        tweener.method = method;
        tweener.animationCurve = animationCurve;
        tweener.onFinished = new System.Collections.Generic.List<EventDelegate> { action };
    }

    public void Tween()
    {
        tweener = TweenColor.Begin(gameObject, duration, to);
        tweener.delay = delay;
        tweener.style = style;
        tweener.method = method;
        tweener.animationCurve = animationCurve;
        tweener.onFinished = new System.Collections.Generic.List<EventDelegate>(onFinish);

        // Stopping first keeps repeated Tween calls from running several loops at once.
        // String-based StopCoroutine stops only coroutines that were started by name.
        StopCoroutine("PeriodicTweener");
        if (timer > 0f)
            StartCoroutine("PeriodicTweener");
    }

    public void Reverse(float m_delay = -1f)
    {
        if (m_delay == -1f)
            m_delay = delay;

        tweener = TweenColor.Begin(gameObject, duration, from);
        tweener.method = method;
        tweener.animationCurve = animationCurve;
        tweener.delay = m_delay;
        tweener.style = style;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ReverseAndHide(float reverseDelay = -1f, float hideDelay = 0f)
    {
        Reverse(reverseDelay);
        // Reverse has just stored the chosen delay on tweener, so Hide waits for duration plus
        // that delay plus hideDelay.
        Invoke("Hide", duration + tweener.delay + hideDelay);
    }

    /// <summary>
    /// Alternates every timer seconds: it plays the tween back to its start, then forward again
    /// with the configured style. It repeats until Tween restarts it or the GameObject is
    /// deactivated.
    /// </summary>
    IEnumerator PeriodicTweener()
    {
        while (true)
        {
            yield return Yielders.Get(timer);

            // Forcing Once for the reverse stops a looping style from continuing past the return
            // to the start color.
            tweener.style = UITweener.Style.Once;
            tweener.PlayReverse();

            yield return Yielders.Get(timer);
            tweener.style = style;
            tweener.PlayForward();
        }
    }
}
