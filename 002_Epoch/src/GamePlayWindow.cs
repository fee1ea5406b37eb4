/*
 * Swaps between a controls panel and a gamepad panel so exactly one is active. Enabling the window
 * always starts on the controls panel.
 */
using UnityEngine;

public class GamePlayWindow : MonoBehaviour
{
	[SerializeField]
	private GameObject controlsWindow;

	[SerializeField]
	private GameObject gamepadWindow;

	private void OnEnable()
	{
		controlsWindow.SetActive(false);
		gamepadWindow.SetActive(false);
		GoBack();
	}

	public void GoBack()
	{
		controlsWindow.SetActive(true);
		gamepadWindow.SetActive(false);
	}

	public void OpenGamepadSettings()
	{
		controlsWindow.SetActive(false);
		gamepadWindow.SetActive(true);
	}
}
