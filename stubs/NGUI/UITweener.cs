// Stand-in for NGUI's UITweener (the NGUI plug-in is not available here): runs over frames and applies its value through OnUpdate.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	public Method method;
	public Style style;
	public AnimationCurve animationCurve = DefaultCurve();
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor, mDir = 1f, mWait;
	bool mStarted;

	static AnimationCurve DefaultCurve()
	{
		return new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	}

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T t = go.GetComponent<T>();
		if (t == null) t = go.AddComponent<T>();
		t.mStarted = false;
		t.mFactor = 0f;
		t.mDir = 1f;
		t.duration = duration;
		t.delay = 0f;
		t.style = Style.Once;
		t.animationCurve = DefaultCurve();
		t.onFinished = new List<EventDelegate>();
		t.enabled = true;
		return t;
	}

	// A tween begun with no duration jumps to its end value at once, as NGUI's does.
	protected void EndIfInstant()
	{
		if (duration > 0f) return;
		Sample(1f);
		enabled = false;
	}

	protected void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		// The first frame already advances by its delta, while NGUI's UITweener advances by zero
		// on the frame it starts.
		if (!mStarted)
		{
			mStarted = true;
			mWait = delay;
		}
		if (mWait > 0f)
		{
			mWait -= dt;
			return;
		}
		mFactor += duration > 0f ? mDir * dt / duration : mDir * 1000f;
		if (style == Style.Loop && mFactor > 1f)
			mFactor -= MathF.Floor(mFactor);
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mFactor = Mathf.Clamp01(mFactor);
			mDir = -mDir;
		}
		if (style == Style.Once && (duration <= 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else Sample(mFactor);
	}

	void Sample(float factor)
	{
		float v = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn: v = 1f - MathF.Sin(0.5f * MathF.PI * (1f - v)); break;
			case Method.EaseOut: v = MathF.Sin(0.5f * MathF.PI * v); break;
			case Method.EaseInOut: v -= MathF.Sin(v * 2f * MathF.PI) / (2f * MathF.PI); break;
			case Method.BounceIn: v = 1f - Bounce(1f - v); break;
			case Method.BounceOut: v = Bounce(v); break;
		}
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(v) : v);
	}

	static float Bounce(float v)
	{
		if (v < 1f / 2.75f) return 7.5625f * v * v;
		if (v < 2f / 2.75f) return 7.5625f * (v -= 1.5f / 2.75f) * v + 0.75f;
		if (v < 2.5f / 2.75f) return 7.5625f * (v -= 2.25f / 2.75f) * v + 0.9375f;
		return 7.5625f * (v -= 2.625f / 2.75f) * v + 0.984375f;
	}

	protected abstract void OnUpdate(float factor);

	public void PlayForward() => Play(1f);
	public void PlayReverse() => Play(-1f);

	/// <summary>
	/// This only re-enables the tween, while NGUI's Play also runs one Update at once.
	/// </summary>
	void Play(float dir)
	{
		mDir = dir;
		if (!enabled)
		{
			mStarted = false;
			enabled = true;
		}
	}
}
