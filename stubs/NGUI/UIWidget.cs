// Stand-ins for NGUI's UIWidget and UIBasicSprite (the NGUI plug-in is not available here).
using UnityEngine;

public class UIWidget : UIRect
{
	Color mColor = Color.white;

	public Color color
	{
		get => mColor;
		set => mColor = value;
	}

	public override float alpha
	{
		get => mColor.a;
		set => mColor.a = value;
	}

	public int width { get; set; } = 100;
	public int height { get; set; } = 100;
}

public abstract class UIBasicSprite : UIWidget
{
	float mFill = 1f;

	public float fillAmount
	{
		get => mFill;
		set => mFill = Mathf.Clamp01(value);
	}
}
