/*
 * While enabled, listens to Delegates.OnSomethingLoading. When loading starts it fades its panel
 * in, with an optional localized message; when loading stops it fades the panel out. With
 * autoHide, the panel alpha drops to zero after hideDelay seconds. Every event cancels any pending
 * auto-hide first.
 */
using UnityEngine;

public class ProcessingWindowUI : MonoBehaviour {

	UIPanel processingPanel;
	UILabel processingLocalize;

	void OnEnable () {
		// The references are fetched on every enable, and the label only when a UIPanel is
		// present.
		processingPanel = GetComponent<UIPanel>();
		if(processingPanel){
			processingLocalize = GetComponentInChildren<UILabel>();
		}
		Delegates.OnSomethingLoading += OnSomethingLoading;
	}

	void OnDisable () {
		Delegates.OnSomethingLoading -= OnSomethingLoading;
	}

	void OnSomethingLoading (bool isLoading, string localizeKey = "", string replacement = "", float panelAlpha = 1f, bool autoHide = true, float hideDelay = 5f)
	{
		// Every loading event, start or stop, sets the time scale back to 1.
		Time.timeScale = 1f;
		if(!processingPanel){
			// With no panel the window deactivates itself, and OnDisable then unsubscribes it from
			// further events.
			gameObject.SetActive(false);
			return;
		}

		CancelInvoke("AutoHideProcessWindow");
		if (isLoading) {
			TweenAlpha.Begin(gameObject, 0.12f, panelAlpha, 0f);
			if(!string.IsNullOrEmpty(localizeKey)){
				processingLocalize.text = Custom.GetLocalizeStr(localizeKey, new string[]{replacement});
			}
			if(autoHide)
				Invoke("AutoHideProcessWindow", hideDelay);
		} else {
			TweenAlpha.Begin(gameObject, 0.20f, 0f, 0f);
		}
	}
	
	void AutoHideProcessWindow(){
		processingPanel.alpha = 0f;
	}
	
	public void HideProcessingUI(){
		processingPanel.alpha = 0f;
	}
}
