/*
 * Drives an NGUI TweenScale between the from and to scales, with the timing and easing settings
 * inherited from VOTweener. The scale resets to from on enable and disable, and enabling plays
 * toward to unless manual is set. When timer is above zero, a coroutine plays the tween back and
 * forward every timer seconds. Hide deactivates the object; Tween(true) and ReverseAndHide
 * schedule it by name through Invoke.
 */
using UnityEngine;
using System.Collections;

public class ScaleTweener : VOTweener{

	const string hideFunc = "Hide";
	
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	
	TweenScale tweener;
	private Transform mTrans;
	UITable mTable;
	public Transform cachedTransform { get { if (mTrans == null) { mTrans = transform; } return mTrans; } }
	
	/// <summary>
	/// Public so callers can snap back to from without tweening.
	/// </summary>
	public void ResetVals(){
		cachedTransform.localScale = from;
	}
	
	void OnEnable(){
		ResetVals();
		if(!manual)
			Tween();
	}
	
	void OnDisable(){
		ResetVals();
	}
	
	/// <summary>
	/// Ignores the from and to fields. Its onFinished becomes a list holding only action, which may
	/// be null.
	/// </summary>
	public void NewTween(Vector3 m_to, float m_duration, float m_delay = 0f, UITweener.Style m_style = UITweener.Style.Once, EventDelegate action = null){
		tweener = TweenScale.Begin (gameObject,m_duration, m_to);
		tweener.delay = m_delay;
		tweener.style = m_style;
		tweener.method = method;
		tweener.animationCurve = animationCurve;
		tweener.onFinished = new System.Collections.Generic.List<EventDelegate> { action };
	}
	
	public void Tween(bool hide = false){
		// Cancelling a pending Hide keeps an earlier Tween(true) or ReverseAndHide from
		// deactivating the object during this new tween.
		CancelInvoke(hideFunc);
		tweener = TweenScale.Begin (gameObject,duration, to);
		tweener.delay = delay;
		tweener.style = style;
		tweener.method = method;
		tweener.animationCurve = animationCurve;
		tweener.onFinished = new System.Collections.Generic.List<EventDelegate>(onFinish);
		
		// With timer > 0 the scale swings back and forth every timer seconds until the object is
		// disabled; a new Tween replaces the running swing.
		StopCoroutine("PeriodicTweener");
		if(timer > 0)
			StartCoroutine("PeriodicTweener");
		
		// Hides once the tween ends: delay 0.2 and duration 0.5 deactivate the object at 0.7 s.
		if(hide)
			Invoke(hideFunc, duration + delay);
	}
	
	public void Reverse(float m_delay = -1f){
		// Only -1 falls back to the delay field; any other value, 0 included, is used as given.
		if(m_delay == -1f)
			m_delay = delay;
		tweener = TweenScale.Begin (gameObject,duration, from);
		tweener.delay = m_delay;
		tweener.method = method;
		tweener.animationCurve = animationCurve;
		tweener.style = style;
	}
	
	public void Hide(){
		gameObject.SetActive(false);
		// Resets after deactivation too, matching what OnDisable does.
		ResetVals();
	}
	
	public void ReverseAndHide(float reverseDelay = -1f, float hideDelay = 0f){
		Reverse(reverseDelay);
		// As in Tween, the hide time counts the delay of the tween, here the reverse's.
		Invoke(hideFunc, duration + tweener.delay + hideDelay);
	}
	
	IEnumerator PeriodicTweener(){
		while(true){
			yield return Yielders.Get(timer);
			// The reverse runs as Once so it stops at from; the configured style returns before
			// playing forward. With timer 2, the scale reverses at 2 s, goes forward again at 4 s,
			// and repeats.
			tweener.style = UITweener.Style.Once;
			tweener.PlayReverse();
			yield return Yielders.Get(timer);
			tweener.style = style;
			tweener.PlayForward();
		}
	}
	
}
