/*
 * Drives an alpha fade on this object through NGUI's TweenAlpha, using the duration, delay, style,
 * easing and finish callbacks inherited from VOTweener. Cache finds one target once: a UIRect, a
 * SpriteRenderer, the renderer's material, or a UIRect in a child. ResetVals snaps that target to
 * the start alpha before each forward tween. Enabling starts Tween unless manual is set, and
 * disabling restores the start alpha. With playOnce, Tween and ResetVals stop acting after the
 * first play.
 */
using UnityEngine;

public class AlphaTweener : VOTweener
{
    [SerializeField]
    float from;
    [SerializeField]
    float to = 1f;

    [SerializeField]
    bool playOnce;
    bool played;
    bool firstBoot = true;

    bool mCached;
    UIRect mRect;
    Material mMat;
    SpriteRenderer mSr;

    string tweenFunc = "Tween";

    /// <summary>
    /// Runs its lookups once. The material is tried only when this object has neither a UIRect nor
    /// a SpriteRenderer, and the child UIRect only when no material is found either.
    /// </summary>
    void Cache()
    {
        if (mCached)
            return;

        mCached = true;
        mRect = GetComponent<UIRect>();
        mSr = GetComponent<SpriteRenderer>();

        if (mRect == null && mSr == null)
        {
            Renderer rend = GetComponent<Renderer>();
            // Renderer.material gives this renderer its own material instance, so changing its
            // alpha leaves other objects that share the asset unchanged.
            if (rend != null)
                mMat = rend.material;

            if (mMat == null)
                mRect = GetComponentInChildren<UIRect>();
        }
    }

    public void ResetVals()
    {
        // Once a playOnce fade has played, the alpha stays where the fade ended, even on disable.
        if (playOnce && played)
            return;

        Cache();

        if (mRect != null)
        {
            mRect.alpha = from;
        }
        if (mSr != null)
        {
            Color color = mSr.color;
            color.a = from;
            mSr.color = color;
        }
        if (mMat != null)
        {
            Color color = mMat.color;
            color.a = from;
            mMat.color = color;
        }
    }

    void OnEnable()
    {
        if (!manual)
            Tween();
    }

    void OnDisable()
    {
        ResetVals();
    }

    public void NewTween(float m_to, float m_duration, float m_delay = 0f, UITweener.Style m_style = UITweener.Style.Once, EventDelegate action = null)
    {
        ResetVals();

        // ResetVals has just applied the from alpha, so the tween runs from there to m_to. The
        // finish list is replaced by the single action passed in.
        TweenAlpha t = TweenAlpha.Begin(gameObject, m_duration, m_to, 0f);
        t.delay = m_delay;
        t.style = m_style;
        t.method = method;
        t.animationCurve = animationCurve;
        t.onFinished = new System.Collections.Generic.List<EventDelegate> { action };
    }

    public void Tween()
    {
        if (playOnce && played)
            return;

        ResetVals();

        TweenAlpha t = TweenAlpha.Begin(gameObject, duration, to, 0f);
        t.delay = delay;
        t.style = style;
        t.method = method;
        t.animationCurve = animationCurve;
        t.onFinished = new System.Collections.Generic.List<EventDelegate>(onFinish);

        // Stays false when playOnce is off, so every enable replays the fade.
        played = playOnce;
    }

    public void Reverse(float m_delay = -1f)
    {
        // -1 means "use the serialized delay", so an explicit delay of -1 cannot be requested.
        if (m_delay == -1f)
            m_delay = delay;

        TweenAlpha t = TweenAlpha.Begin(gameObject, duration, from, 0f);
        t.method = method;
        t.animationCurve = animationCurve;
        t.delay = m_delay;
        t.style = style;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ReverseAndHide(float reverseDelay = -1f, float hideDelay = 0f)
    {
        Reverse(reverseDelay);
        // The hide waits for the whole reverse. For example, duration 0.5, the default delay 0.2
        // and hideDelay 0.1 call Hide after 0.8 seconds.
        Invoke("Hide", duration + (reverseDelay == -1f ? delay : reverseDelay) + hideDelay);
    }
}
