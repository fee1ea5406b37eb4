/*
 * When clicked, brings window into view. It does this through a UICenterOnChild when one is
 * assigned, and otherwise by springing a clipped scroll panel. While enabled, it listens for
 * centering and recolors itself. When something other than window is centered, it gets back its
 * white default and hover colors. When window itself is centered, its default color becomes the
 * disabled color.
 */
using UnityEngine;

public class GoCenterOnChildButton : MonoBehaviour {

	[SerializeField]
	Transform window;
	[SerializeField]
	UICenterOnChild center;
	[SerializeField]
	UIPanel scrollViewPanel;

	UIButton button;
	Color normalColor;
	Color hoverColor;

	void Awake() {
		button = GetComponent<UIButton>();
		normalColor = Color.white;
		hoverColor = button.hover;
	}

	void OnEnable() {
		if (center != null) center.onCenter += OnCenter;
	}

	void OnDisable() {
		if (center != null) center.onCenter -= OnCenter;
	}
	
	void OnCenter(GameObject go) {
		Selected(go != window.gameObject);
	}

	void OnClick() {
		CenterOn(window);
	}

	void CenterOn(Transform target) {
		if (center != null) {
			if (center.enabled) {
				center.CenterOn(window);
			}
		} else if(scrollViewPanel != null) {
			if (scrollViewPanel.clipping != UIDrawCall.Clipping.None) {
				UIScrollView _sv = scrollViewPanel.GetComponent<UIScrollView>();
				// Negating the window position in panel space gives the panel offset that puts
				// window at the panel origin; an axis the scroll view can't move keeps its current
				// offset.
				Vector3 _vec = -scrollViewPanel.cachedTransform.InverseTransformPoint(window.position);

				if (_sv.canMoveHorizontally == false) _vec.x = scrollViewPanel.cachedTransform.localPosition.x;
				if (_sv.canMoveVertically == false) _vec.y = scrollViewPanel.cachedTransform.localPosition.y;

				SpringPanel.Begin(scrollViewPanel.cachedGameObject, _vec, 6f);
			}
		}
	}

	void Selected(bool isSelected) {
		if (isSelected) {
			button.defaultColor = normalColor;
			button.hover = hoverColor;
			button.ResetDefaultColor();
		} else {
			button.defaultColor = button.disabledColor;
		}
	}

}
