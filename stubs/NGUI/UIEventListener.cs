// Stand-in for NGUI's UIEventListener (the NGUI plug-in is not available here).
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick() => onClick?.Invoke(gameObject);
	void OnPress(bool isPressed) => onPress?.Invoke(gameObject, isPressed);

	public static UIEventListener Get(GameObject go) => NGUITools.AddMissingComponent<UIEventListener>(go);
}
