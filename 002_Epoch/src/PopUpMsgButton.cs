using UnityEngine;
using System;

public class PopUpMsgButton : MonoBehaviour {

	public Action action;

	public void SetTitle(string title){
		GetComponentInChildren<UILabel>(true).text = title;
	}

	/// <summary>
	/// Runs the action first, then closes the shared dialog.
	/// </summary>
	void OnClick(){
		if(action != null)
			action();
		PopUpMsg.Instance.Close();
	}
}
