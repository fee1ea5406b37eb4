/*
 * Keeps a UI panel's black background faded out: every enable and every replay state change starts
 * a one-second fade of the panel's alpha to zero.
 */
using UnityEngine;

public class HideBlackBg : MonoBehaviour {
	
	public ReplayState state;
	
	UIPanel m_panel;
	UIPanel panel{
		get
		{
			if (m_panel == null)
			{
				m_panel = GetComponent<UIPanel>();
			}
			return m_panel;
		}
	}
	
	void OnReplayStateChanged (ReplayState _state) {
		
		// Only the change from PlaybackFinished to Playback first snaps alpha back to 1, so the
		// background flashes in before fading.
		if (state == ReplayState.PlaybackFinished && _state == ReplayState.Playback){
			Enable ();
		}else{
			Hide ();
		}
		
		state = _state;
	}

	void OnEnable () {
		Delegates.OnReplayStateChanged += OnReplayStateChanged;
		Enable ();
	}

	void OnDisable () {
		Delegates.OnReplayStateChanged -= OnReplayStateChanged;
		
	}

	void Enable () {
		// If the object has no UIPanel, setting alpha throws and the object is deactivated
		// instead.
		try
		{
			panel.alpha = 1f;
			Hide ();
		}
		catch 
		{
			gameObject.SetActive (false);
		}
	}

	void Hide ()
	{
		TweenAlpha.Begin (gameObject,1f,0f, 0f);
	}
	
}
