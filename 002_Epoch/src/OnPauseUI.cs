/*
 * Drives the pause overlay. On enable it clears all three panels, opens the pause panel (through
 * its MenuTree if it has one) and fades the overlay in over half a second. TapToPlayClicked fades
 * it out over 0.3 s and schedules Disable, which cancels the pause ad and deactivates the object.
 */
using UnityEngine;

public class OnPauseUI : MonoBehaviour {
	[SerializeField]
	private GameObject pausePanel;
	[SerializeField]
	private GameObject tapToPlayPanel;
	[SerializeField]
	private GameObject optionsPanel;

	MenuTree m_pauseTree = null;
	
	private MenuTree pauseTree
	{
		get	
		{
			if(m_pauseTree==null)
			{
				m_pauseTree = pausePanel.GetComponent<MenuTree>();
			}			
			return m_pauseTree;
		}
	}
	
	void OnEnable () {
		AdVedioCallBack.Instance.ShowDelayFullScreen ("11");
		Debug.Log ("+++ OnPauseUI.OnEnable()");
		// Pausing again within 0.3 s of resuming would otherwise let the pending Disable hide the
		// new overlay.
		CancelInvoke ("Disable");
		Reset ();
		if (pauseTree)
        {
        	pauseTree.Open (true, null);
        }
		else
		{
			pausePanel.SetActive(true);
		}

		tapToPlayPanel.SetActive (false);
		optionsPanel.SetActive (false);
		TweenAlpha.Begin (gameObject, .5f, 1f, 0f);
	}

	public void TapToPlayClicked () {
		tapToPlayPanel.SetActive (false);
		TweenAlpha.Begin (gameObject, .3f, 0f, 0f);
		Invoke ("Disable", .3f);
	}

	void Reset () {
		pausePanel.SetActive (false);
		tapToPlayPanel.SetActive (false);
		optionsPanel.SetActive (false);
		
		// Starts fully transparent so the fade-in in OnEnable begins from zero.
		GetComponent<UIPanel>().alpha = 0;
	}

	void Disable () {
		AdVedioCallBack.Instance.CancelPauseAd ();
		Debug.Log ("+++ OnPauseUI.OnDisable()");
		// Returns early when this component is disabled, leaving the object active.
		if (!enabled)
			return;
		
		gameObject.SetActive (false);
		Reset ();
	}
	
}
