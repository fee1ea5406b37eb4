/*
 * A banner that slides from hidePos to topAnchor's position and fades in, showing an error, info
 * or achievement layout. UnlockAchievement and Message each show one layout and fill the title and
 * description. SetVisible then animates the banner in and, by default, schedules Hide after 3
 * seconds. A click hides it at once. Instance is reassigned on every enable.
 */
using UnityEngine;
using System;

public class TopMsgUI : MonoBehaviour {

	public static TopMsgUI Instance;

	[SerializeField] GameObject errorObj;
	[SerializeField] GameObject infoObj;
	[SerializeField] GameObject achievementObj;
	
	[SerializeField] UISprite achievementIcon;
	
	[SerializeField] UILabel title;
	[SerializeField] UILabel description;

	[SerializeField] Transform topAnchor;
	[SerializeField] Vector3 hidePos = new Vector3(0,700,0);
	
	void OnEnable () {
		Instance = this;
	}
	
	public void UnlockAchievement(Achievement ach){

		// Cancelling a pending Hide gives each new banner its full 3 seconds.
		CancelInvoke("Hide");
		
		errorObj.SetActive(false);
		infoObj.SetActive(false);
		achievementObj.SetActive(true);
		
		achievementIcon.atlas = ach.atlas;
		achievementIcon.spriteName = ach.spritename;
		title.text = ach.title;
		description.text = ach.description;

		SetVisible();
	}

	/// <summary>
	/// Only Error plays a sound. A type that is neither Info nor Error leaves all three layouts
	/// off.
	/// </summary>
	public void Message(TopMsgType msgType, string _title, string _msg, string _replacement = "", bool hide = true){
		if(msgType == TopMsgType.Error)
			AudioController.Instance.ErrorMsg(true);
	
		CancelInvoke("Hide");
		
		achievementObj.SetActive(false);
		infoObj.SetActive(msgType.Equals(TopMsgType.Info));
		errorObj.SetActive(msgType.Equals(TopMsgType.Error));
		
		title.text = Custom.GetLocalizeStr(_title, string.Empty);
		description.text = Custom.GetLocalizeStr(_msg, _replacement);
		
		SetVisible(hide);
	}

	void SetVisible(bool hide = true){
		// Snapping to hidePos first makes every appearance slide in from the same start, even if a
		// Hide was still running.
		transform.localPosition = hidePos;
		gameObject.SetActive(true);
		TweenPosition.Begin(gameObject, 0.3f, topAnchor.localPosition);
		TweenAlpha.Begin(gameObject, 0.2f, 1f, 0f);

		if(hide)
			Invoke ("Hide", 3f);
	}

	public void Hide(){
		// Hide only moves and fades the banner; the object stays active, and the 0.7 s fade
		// outlasts the 0.3 s slide.
		TweenPosition.Begin(gameObject, 0.3f, hidePos);
		TweenAlpha.Begin(gameObject, 0.7f, 0f, 0f);
	}

	void OnClick(){
		Hide();
	}

}
