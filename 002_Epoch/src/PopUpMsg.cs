/*
 * A shared modal dialog, reached through the static Instance that Awake sets. Message fills the
 * title and description, with or without localization, and sets the titles of both buttons,
 * falling back to Accept and Cancel. It also stores the two callbacks on the PopUpMsgButton
 * components. MessageNoButton shows only the close button. Both methods play the child scale and
 * alpha tweeners and show the background. Close reverses those tweeners and hides the background,
 * which is also hidden on every enable.
 */
using UnityEngine;
using System;

public class PopUpMsg : MonoBehaviour {

	public static PopUpMsg Instance;

	[SerializeField] UILabel title;
	[SerializeField] UILabel descrption;

	[SerializeField] PopUpMsgButton positiveButton;
	[SerializeField] PopUpMsgButton negativeButton;
	
	[SerializeField] GameObject closeButton;
	[SerializeField] GameObject bg;

	ScaleTweener m_ScaleTweener;
	AlphaTweener m_AlphaTweener;
	
	/// <summary>
	/// The child tweener is looked up on first use and cached, so later calls skip the search.
	/// </summary>
	ScaleTweener scaleTweener {
		get {
			if(m_ScaleTweener == null)
				m_ScaleTweener = GetComponentInChildren<ScaleTweener>();
			return m_ScaleTweener;
		}
	}
	
	AlphaTweener alphaTweener {
		get {
			if(m_AlphaTweener == null)
				m_AlphaTweener = GetComponentInChildren<AlphaTweener>();
			return m_AlphaTweener;
		}
	}

	void Awake ()
	{
		Instance = this;
		bg.SetActive(false);
	}
	
	void OnEnable(){
		bg.SetActive(false);
	}

	/// <summary>
	/// The replacement only goes into the localized description; when localize is false it is
	/// ignored and every string is shown as given.
	/// </summary>
	public void Message(string titleLocalize, string descriptionLocalize, string replacement, System.Action positiveAction, System.Action negativeAction, bool localize = true, string positiveButtonTitle = "" , string negativeButtonTitle = ""){
		// The close button is hidden because the two action buttons take over dismissing the
		// dialog.
		closeButton.SetActive(false);

		if(localize){
			title.text = Custom.GetLocalizeStr(titleLocalize, string.Empty);
			descrption.text = Custom.GetLocalizeStr(descriptionLocalize, replacement);

			if(!string.IsNullOrEmpty(positiveButtonTitle)){
				positiveButton.SetTitle(Custom.GetLocalizeStr(positiveButtonTitle, string.Empty));
			} else {
				positiveButton.SetTitle("Accept");
			}
			
			if(!string.IsNullOrEmpty(negativeButtonTitle)){
				negativeButton.SetTitle(Custom.GetLocalizeStr(negativeButtonTitle, string.Empty));
			} else {
				negativeButton.SetTitle("Cancel");
			}
		} else {
			title.text = titleLocalize;
			descrption.text = descriptionLocalize;

			if(!string.IsNullOrEmpty(positiveButtonTitle)){
				positiveButton.SetTitle(positiveButtonTitle);
			} else {
				positiveButton.SetTitle("Accept");
			}
			
			if(!string.IsNullOrEmpty(negativeButtonTitle)){
				negativeButton.SetTitle(negativeButtonTitle);
			} else {
				negativeButton.SetTitle("Cancel");
			}
		}

		positiveButton.gameObject.SetActive(true);
		negativeButton.gameObject.SetActive(true);

		// Each call overwrites the callbacks from the previous message. A null action is allowed,
		// since PopUpMsgButton checks for it before invoking.
		positiveButton.action = positiveAction;
		negativeButton.action = negativeAction;

		scaleTweener.Tween();
		alphaTweener.Tween();
		bg.SetActive(true);


	}

	/// <summary>
	/// Hides both action buttons but leaves their action fields as the previous Message set them.
	/// </summary>
	public void MessageNoButton(string titleLocalize, string descriptionLocalize, string replacement, bool localize = true){
		closeButton.SetActive (true);
		if(localize){
			title.text = Custom.GetLocalizeStr(titleLocalize, string.Empty);
			descrption.text = Custom.GetLocalizeStr(descriptionLocalize, replacement);
		} else {
			title.text = titleLocalize;
			descrption.text = descriptionLocalize;
		}

		positiveButton.gameObject.SetActive(false);
		negativeButton.gameObject.SetActive(false);

		scaleTweener.Tween();
		alphaTweener.Tween();
		bg.SetActive(true);
	}

	public void Close(){
		// With -1 as the delay, ScaleTweener.Reverse uses its own configured delay.
		scaleTweener.Reverse(-1f);
		alphaTweener.Reverse(-1f);
		// The background goes at once, while the reverse tweens are still playing.
		bg.SetActive(false);
	}
}
