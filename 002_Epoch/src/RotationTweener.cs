/*
 * Rotation counterpart of ScaleTweener. It drives an NGUI TweenRotation between the from and to
 * Euler angles, using the duration, delay, style, method, curve and onFinish inherited from
 * VOTweener. Enabling snaps the object to from and plays toward to, unless manual is set. Reverse
 * plays back toward from, and NewTween starts a one-off rotation to any angle. The last tween
 * started is kept in tweener so ReverseAndHide can read its delay.
 */
using UnityEngine;

public class RotationTweener : VOTweener{

	public bool quaternion;

	[SerializeField] Vector3 from = Vector3.zero;
	[SerializeField] Vector3 to = Vector3.zero;
	
	TweenRotation tweener;
	private Transform mTrans;
	UITable mTable;
	public Transform cachedTransform { get { if (mTrans == null) { mTrans = transform; } return mTrans; } }
	
	Quaternion convertToQuaternion(Vector3 euler){
		return Quaternion.Euler(euler.x, euler.y, euler.z);
	}
	
	/// <summary>
	/// The quaternion flag chooses which transform property receives the from angles.
	/// </summary>
	void ResetVals(){
		if(quaternion)
			cachedTransform.rotation = convertToQuaternion(from);
		else
			cachedTransform.eulerAngles = from;
	}
	
	void OnEnable(){
		ResetVals();
		if(!manual)
			Tween();
	}
	
	/// <summary>
	/// Ignores the from and to fields. Its onFinished becomes a list holding only action, which may
	/// be null.
	/// </summary>
	public void NewTween(Vector3 m_to, float m_duration, float m_delay = 0f, bool m_quaternionLerp = false, UITweener.Style m_style = UITweener.Style.Once, EventDelegate action = null){
		tweener = TweenRotation.Begin (gameObject,m_duration, convertToQuaternion(m_to));
		tweener.delay = m_delay;
		tweener.style = m_style;
		tweener.method = this.method;
		tweener.animationCurve = animationCurve;
		tweener.quaternionLerp = m_quaternionLerp;
		tweener.onFinished = new System.Collections.Generic.List<EventDelegate> { action };
	}
	
	public void Tween(){
		tweener = TweenRotation.Begin (gameObject,duration, convertToQuaternion(to));
		tweener.delay = delay;
		tweener.style = style;
		tweener.method = method;
		tweener.animationCurve = animationCurve;
		tweener.quaternionLerp = quaternion;
		// onFinish is copied into a new list, so the tweener's list is separate from the inspector
		// list.
		tweener.onFinished = new System.Collections.Generic.List<EventDelegate>(onFinish);
	}
	
	public void Reverse(float m_delay = -1f){
		// -1 is the only value that falls back to the delay field; any other value, 0 included, is
		// used as given.
		if(m_delay == -1f)
			m_delay = delay;
		tweener = TweenRotation.Begin (gameObject,duration, convertToQuaternion(from));
		tweener.delay = m_delay;
		tweener.style = style;
		tweener.method = method;
		tweener.animationCurve = animationCurve;
		tweener.quaternionLerp = quaternion;
	}
	
	public void Hide(){
		gameObject.SetActive(false);
	}
	
	public void ReverseAndHide(float reverseDelay = -1f, float hideDelay = 0f){
		Reverse(reverseDelay);
		// The hide timer counts the reverse's delay. For example, duration 1, delay 0.5 and
		// hideDelay 0.2 hide the object after 1.7 s.
		Invoke("Hide", duration + tweener.delay + hideDelay);
	}
	
}
