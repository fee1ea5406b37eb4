/*
 * Mirrors the saved color-effect option. On click it shows a loading overlay when a listener
 * exists, then raises OnCameraColorChanged with the new state.
 */
using UnityEngine;

public class ColorFxSwitch : UISwitchButton
{
	private void OnEnable()
	{
		active = GameManager.Instance.options.colorFx;
		SetState();
	}

	public override void OnClick()
	{
		if (Delegates.OnSomethingLoading != null)
		{
			Delegates.OnSomethingLoading(true, "Please wait...", string.Empty, 1f, true, 1f);
		}
		base.OnClick();
		Delegates.OnCameraColorChanged(active);
	}
}
