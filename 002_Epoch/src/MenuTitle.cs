/*
 * While enabled, sets this object's UILocalize key to every title key broadcast through
 * Delegates.OnMenuTitleChanged.
 */
using UnityEngine;

public class MenuTitle : MonoBehaviour {

	UILocalize localize;

	void Awake() {
		localize = GetComponent<UILocalize>();
	}

	void OnEnable() {
		Debug.Log("+++ MenuTitle.OnEnable()");
		Delegates.OnMenuTitleChanged += SetMenuTitle;
	}

	void OnDisable() {
		Delegates.OnMenuTitleChanged -= SetMenuTitle;
	}

	void SetMenuTitle(string localize_key) {
		localize.key = localize_key;
	}
}
