using UnityEngine;

public class GamePlayWindow : MonoBehaviour
{
	[SerializeField]
	private GameObject controlsWindow;

	[SerializeField]
	private GameObject gamepadWindow;

	private void OnEnable()
	{
		controlsWindow.SetActive(value: false);
		gamepadWindow.SetActive(value: false);
		GoBack();
	}

	public void GoBack()
	{
		controlsWindow.SetActive(value: true);
		gamepadWindow.SetActive(value: false);
	}

	public void OpenGamepadSettings()
	{
		controlsWindow.SetActive(value: false);
		gamepadWindow.SetActive(value: true);
	}
}
