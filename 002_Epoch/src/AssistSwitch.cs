/*
 * Mirrors the saved assist option in the switch and, on click, passes the switch's resulting state
 * to GameManager.ChangeAssistState.
 */
using UnityEngine;

public class AssistSwitch : UISwitchButton
{
	private void OnEnable()
	{
		active = GameManager.Instance.options.assist;
		SetState();
	}

	public override void OnClick()
	{
		Debug.Log("+++ AssistSwitch.onclick");
		base.OnClick();
		GameManager.Instance.ChangeAssistState(active);
	}
}
