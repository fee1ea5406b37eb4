/*
 * During a drag, turns its UIScrollView off when the movement runs mostly across the scroll
 * direction, and back on otherwise. The scroll view is taken from the nearest UIParentScrollView
 * above this object when getParentScrollView is set.
 */
using UnityEngine;

public class LockScrollView : UIDragScrollView {

	[SerializeField]
	bool getParentScrollView = true;

	void OnEnable() {
		FindScrollView();
	}

	void OnDrag(Vector2 delta) {
		if (scrollView == null) FindScrollView();
		if (scrollView == null) return;

		if (scrollView.movement == UIScrollView.Movement.Horizontal && NGUITools.GetActive(this)) {
			// For example, a delta of (2, 5) on a horizontal view disables it; equal magnitudes
			// keep it enabled on either axis.
			if (Mathf.Abs(delta.x) < Mathf.Abs(delta.y)) {
				scrollView.enabled = false;
			} else {
				scrollView.enabled = true;
			}
		}
		
		if (scrollView.movement == UIScrollView.Movement.Vertical && NGUITools.GetActive(this)) {
			if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) {
				scrollView.enabled = false;
			} else {
				scrollView.enabled = true;
			}
		}
	}

	void FindScrollView() {
		if (getParentScrollView) {
			UIParentScrollView _parentScrollView = GetComponentInParent<UIParentScrollView>();
			if (_parentScrollView) scrollView = _parentScrollView.GetComponent<UIScrollView>();
		}
	}
}
