/*
 * Passes a drag to the UIScrollView on this object only while the object is active and the drag
 * moves more sideways than up or down.
 */
using UnityEngine;

public class ScrollDecider : MonoBehaviour {

	UIScrollView m_scroll;
	UIScrollView scrollView {
		get {
			if(m_scroll == null)
				m_scroll = GetComponent<UIScrollView>();
			return m_scroll;
		}
	}

	void OnDrag (Vector2 delta)
	{
        Debug.Log(delta);
        if (scrollView && NGUITools.GetActive(this))
		{
			// A delta of (5, 3) drags the view, while (3, 5) and equal magnitudes do not.
			if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
					scrollView.Drag();
		}
	}
}
