// Stand-ins for NGUI's UIPanel and UIDrawCall (the NGUI plug-in is not available here).
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;

	public override float alpha
	{
		get => mAlpha;
		set => mAlpha = Mathf.Clamp01(value);
	}

	public UIDrawCall.Clipping clipping { get; set; }

	// No geometry is laid out here, so every enabled widget counts as inside the panel.
	public bool IsVisible(UIWidget w)
	{
		return w != null && w.enabled && mAlpha > 0.001f;
	}
}

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None, SoftClip = 3 }
}
