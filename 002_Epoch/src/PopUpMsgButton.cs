using UnityEngine;
using System;

public class PopUpMsgButton : MonoBehaviour {

	public Action action;

	public void SetTitle(string title){
		GetComponentInChildren<UILabel>(true).text = title;
	}

	/// <summary>
	/// Closes the shared dialog first, then runs the action, which may open another message.
	/// </summary>
	void OnClick(){
		PopUpMsg.Instance.Close();
		if(action != null)
			action();
	}
}
