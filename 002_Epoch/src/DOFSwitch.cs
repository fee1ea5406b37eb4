/*
 * Mirrors the saved depth-of-field option and raises OnCameraDOFChanged with the switch state on
 * click.
 */
using UnityEngine;

public class DOFSwitch : UISwitchButton
{
	private void OnEnable()
	{
		active = GameManager.Instance.options.dof;
		SetState();
	}

	public override void OnClick()
	{
		base.OnClick();
		Delegates.OnCameraDOFChanged(active);
	}
}
