/*
 * On click, goes back, clears menu history, shows the main screen.
 */
using UnityEngine;

public class ClosePopupButton : MonoBehaviour 
{
	void OnClick()
	{
		MenuManager.Instance.GoBack();
		GameManager.menuHistory.Clear();
		MenuManager.Instance.ShowMainScreen(true);
	}
}
