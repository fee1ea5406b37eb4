using UnityEngine;

public class ClosePopupButton : MonoBehaviour 
{
	void OnClick()
	{
		MenuManager.Instance.ShowMainScreen(true);
	}
}
