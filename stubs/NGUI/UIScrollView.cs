// Stand-ins for NGUI's UIScrollView, UIDragScrollView and UICenterOnChild (the NGUI plug-in is not available here).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public Movement movement = Movement.Horizontal;
	Vector3 mOrigin;
	bool mHasOrigin;

	public bool canMoveHorizontally => movement != Movement.Vertical;
	public bool canMoveVertically => movement != Movement.Horizontal;

	void Start() => Origin();

	internal Vector3 Origin()
	{
		if (!mHasOrigin)
		{
			mHasOrigin = true;
			mOrigin = transform.localPosition;
		}
		return mOrigin;
	}

	// Moves the content by the current touch's drag delta along the allowed axes.
	public void Drag()
	{
		Origin();
		Vector2 d = UICamera.currentTouch.delta;
		transform.localPosition += new Vector3(canMoveHorizontally ? d.x : 0f, canMoveVertically ? d.y : 0f, 0f);
	}

	// Without content bounds, the start is where the scroll view first stood.
	public virtual void ResetPosition()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
		transform.localPosition = Origin();
	}

	public bool RestrictWithinBounds(bool instant) => false;
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void OnDrag(Vector2 delta)
	{
		if (scrollView != null && NGUITools.GetActive(this)) scrollView.Drag();
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;
	public float springStrength = 8f;

	public GameObject centeredObject { get; private set; }

	// Springs the parent scroll view so that the target comes to where the view's centre first stood.
	public void CenterOn(Transform target)
	{
		UIScrollView sv = GetComponentInParent<UIScrollView>();
		if (sv != null && target != null)
		{
			Vector3 now = sv.transform.localPosition;
			Vector3 to = sv.Origin() - sv.transform.InverseTransformPoint(target.position);
			if (!sv.canMoveHorizontally) to.x = now.x;
			if (!sv.canMoveVertically) to.y = now.y;
			to.z = now.z;
			SpringPanel.Begin(sv.gameObject, to, springStrength);
		}
		centeredObject = target != null ? target.gameObject : null;
		onCenter?.Invoke(centeredObject);
	}
}
