// Stand-in for NGUI's UICamera (the NGUI plug-in is not available here); Tap, Press and Drag route input as UICamera would.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }

	public class MouseOrTouch
	{
		public GameObject pressed;
		public Vector2 delta;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public static MouseOrTouch currentTouch = new MouseOrTouch();

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	// A touch only reaches an active object whose button (if any) has its collider on.
	static bool Reaches(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		UIButton b = go.GetComponent<UIButton>();
		return b == null || b.takesTouches;
	}

	public static void Tap(GameObject go)
	{
		if (!Reaches(go)) return;
		Press(go, true);
		Press(go, false);
		if (Reaches(go) && currentTouch.clickNotification != ClickNotification.None) Notify(go, "OnClick", null);
	}

	public static void Press(GameObject go, bool pressed)
	{
		if (pressed ? !Reaches(go) : go == null) return;
		if (pressed || currentTouch.pressed != go) currentTouch = new MouseOrTouch { pressed = go };
		Notify(go, "OnPress", pressed);
	}

	public static void Drag(GameObject go, Vector2 delta)
	{
		if (!Reaches(go)) return;
		if (currentTouch.pressed != go) currentTouch = new MouseOrTouch { pressed = go };
		currentTouch.delta = delta;
		Notify(go, "OnDrag", delta);
	}
}
