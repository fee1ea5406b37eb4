/*
 * After each enable, and after a 0.35 s delay, resets the scroll view position and centres it on
 * the first child found under UICenterOnChild.
 */
using UnityEngine;

public class ResetScrollView : MonoBehaviour {

	private UIScrollView scrollView;
	private UICenterOnChild center;
	private Transform child;

	// Use this for initialization
	void Awake () {
		if( scrollView == null ){
			scrollView = GetComponent<UIScrollView>();
		}
		if( center == null ){
			center = GetComponentInChildren<UICenterOnChild>();
			if(center)
			{
				// GetComponentsInChildren lists the centre's own transform first, so index 1 is
				// its first descendant.
				Transform[] trans = center.GetComponentsInChildren<Transform>();
				if(trans.Length > 1)
				{
					child = trans[1];
				}
			}
		}
	}


	void OnEnable(){
		// Cancelling first keeps quick re-enables from queuing several resets.
		CancelInvoke ("Reset");
		Invoke ("Reset", 0.35f);
	}


	public void Reset(){		
		
		// The lookups are repeated because this public method can run before Awake has found the
		// components.
		if( scrollView == null ){
			scrollView = GetComponent<UIScrollView>();
		}
		if( center == null ){
			center = GetComponentInChildren<UICenterOnChild>();
			if(center)
			{
				Transform[] trans = center.GetComponentsInChildren<Transform>();
				if(trans.Length > 1)
				{
					child = trans[1];
				}
			}
		}
		
		scrollView.ResetPosition ();
		
		if(child){
			center.CenterOn (child);
		}
	}
}
