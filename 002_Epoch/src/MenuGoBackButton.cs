/*
 * Forwards each click to MenuManager.GoBack with true.
 */
using UnityEngine;

public class MenuGoBackButton : MonoBehaviour {

	void OnClick() {
		MenuManager.Instance.GoBack(true);
	}
}
