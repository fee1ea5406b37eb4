/*
 * Zeroes this object's UIWidget alpha on disable, if one exists, so it reappears transparent.
 */
using UnityEngine;

public class ResetUIAlphaOnDisable : MonoBehaviour {
	
	UIWidget m_widget;
	UIWidget widget
	{
		get
		{
			if (m_widget == null)
			{
				m_widget = GetComponent<UIWidget>();	
			}
			return m_widget;
		}
	}
	
	void OnDisable () {
		if (widget != null)
		{
			widget.alpha = 0f;
		}
	}
}
