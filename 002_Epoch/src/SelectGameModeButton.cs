/*
 * A menu button carrying a mode string, which MenuManager.GoToChallenges matches against
 * "Challenge".
 */
using UnityEngine;

public class SelectGameModeButton : MenuButton
{
	public string mode;

	public override void Awake()
	{
		base.Awake();
	}

	public override void OnClick()
	{
		base.OnClick();
	}
}
