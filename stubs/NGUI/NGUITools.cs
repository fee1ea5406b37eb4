// Stand-in for NGUI's NGUITools (the NGUI plug-in is not available here).
using UnityEngine;

public static class NGUITools
{
	public static T AddMissingComponent<T>(GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		return comp != null ? comp : go.AddComponent<T>();
	}

	public static Camera FindCameraForLayer(int layer)
	{
		// This matches the camera's own layer, while NGUI checks the layer against each camera's
		// culling mask.
		foreach (Camera cam in Object.FindObjectsOfType<Camera>())
			if (cam.gameObject.layer == layer) return cam;
		return Camera.main;
	}

	public static bool GetActive(Behaviour mb)
	{
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}
