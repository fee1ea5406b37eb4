/*
 * Fades out an intro panel. It is fully opaque on enable; FadeOut waits delay seconds, tweens
 * alpha to zero over duration, waits again and then deactivates the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Intro : MonoBehaviour {

	UIPanel m_panel;
	UIPanel panel{
		get
		{
			if (m_panel == null)
			{
				m_panel = GetComponent<UIPanel>();
			}
			return m_panel;
		}
	}
	
	/// <summary>
	/// Set while a fade is running so repeated calls cannot start overlapping coroutines; cleared
	/// only in Disable.
	/// </summary>
	bool calisiyor;
	string disable = "Disable";
	void OnEnable () {
		panel.alpha = 1f;
	}
	
	public void OnLevelSetted ()
	{
		FadeOut (.7f, 1.5f);
	}
	
	public void Refresh ()
	{
		FadeOut (.4f,.5f);
	}
	
	public void FadeOut (float duration, float delay)
	{
		if (calisiyor)
			return;
		
		calisiyor = true;
		panel.alpha = 1f;
		
		StartCoroutine (Calis(duration, delay));
	}
	
	IEnumerator Calis (float duration, float delay)
	{
		yield return Yielders.Get (delay);
		
		TweenAlpha.Begin(gameObject, duration, 0f, 0f);
		
		// Counted from the start of the tween. For OnLevelSetted the object stays active 1.5 + 0.7
		// + 3 = 5.2 s after the fade begins.
		yield return Yielders.Get (duration + delay + 3f);

		Disable ();
	}
	
	void Disable ()
	{
		calisiyor = false;
		
		gameObject.SetActive (false);
	}
}
