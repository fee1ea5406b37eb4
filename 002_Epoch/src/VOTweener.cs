/*
 * Inspector settings that ScaleTweener and RotationTweener copy into each NGUI tween they start.
 */
using UnityEngine;
using System.Collections.Generic;

public class VOTweener : MonoBehaviour {
	
	public bool manual = false;
	
	public float delay = 0f;
	public float duration = 1f;
	
	public float waitOnFinish = 0f;
	/// <summary>
	/// When above zero, ScaleTweener alternates the tween back and forward every timer seconds.
	/// </summary>
	public float timer = 0f;
	
	public UITweener.Style style = UITweener.Style.Once;
	public UITweener.Method method;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
	
	[Space(25)]
	public List<EventDelegate> onFinish = new List<EventDelegate>();
	
	/// <summary>
	/// TweenSetter calls this on every child. Changing manual only matters at the tweener's next
	/// enable.
	/// </summary>
	public void SetCommonValues(float m_duration, float m_delay, bool m_manual){
		duration = m_duration;
		delay = m_delay;
		manual = m_manual;
	}
}
