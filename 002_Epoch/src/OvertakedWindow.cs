/*
 * Shows a points and combo popup. FadeIn stores the counts, fades the widget in and runs DoEffect,
 * which enlarges the points label and squashes the combo label, then after 0.15 s writes the new
 * combo text and scales both labels back. FadeOut fades out and deactivates, and WillFinished dims
 * the popup to half alpha. A zero combo or zero points at any of these calls deactivates the
 * window at once. fadeInProcess makes FadeOut leave the popup shown while the effect runs.
 */
using UnityEngine;
using System.Collections;

public class OvertakedWindow : MonoBehaviour {
	[SerializeField]
	private UILabel ptsLabel;
	[SerializeField]
	private UILabel comboLabel;
	
	int currentComboCount = 0;
	int currentPts = 0;

	/// <summary>
	/// The name used with Invoke and CancelInvoke, so a scheduled deactivation can be cancelled by
	/// a later FadeIn or FadeOut.
	/// </summary>
	const string deactivateFunc = "Deactivate";
	
	Transform trans;
	Transform m_transform
	{
		get{
			if (trans == null)
			{
				trans = transform;
			}
			return trans;
		}
	}

	GameObject m_ptsObj;
	GameObject ptsObj
	{
		get{
			if (m_ptsObj == null)
			{
				m_ptsObj = ptsLabel.gameObject;
			}
			return m_ptsObj;
		}
	}

	GameObject m_comboObj;
	GameObject comboObj
	{
		get{
			if (m_comboObj == null)
			{
				m_comboObj = comboLabel.gameObject;
			}
			return m_comboObj;
		}
	}
	
	GameObject m_widgetObj;
	GameObject widgetObj{
		get
		{
			if (m_widgetObj == null)
			{
				m_widgetObj = gameObject;
			}
			return m_widgetObj;
		}
	}
	
	UIWidget m_widget;
	UIWidget widget
	{
		get
		{
			if (m_widget == null)
			{
				m_widget = GetComponent<UIWidget>();
				// The first access also forces the widget transparent.
				m_widget.alpha = 0f;
			}
			return m_widget;
		}
	}


	Vector3 bigPts = new Vector3 (1.45f,1.45f,1f);
	/// <summary>
	/// A y scale of zero squashes the combo label flat before its text changes.
	/// </summary>
	Vector3 smallCombo = new Vector3 (1f,0f,1f);

	void Reset ()
	{
		currentComboCount = 0;
		currentPts = 0;
	}

	void OnEnable ()
	{
		fadeInProcess = true;
		Reset ();
		widget.alpha = 0f;
		ptsLabel.text = string.Empty;
		comboLabel.text = string.Format("{0}x",currentComboCount);
	}

	bool fadeInProcess = false;
	public void FadeIn (int comboCount, int pts)
	{
		if (comboCount == 0 || pts == 0)
		{
			Deactivate ();
			return;
		}
		
		// Cancels any deactivation still pending from an earlier FadeOut, so the new popup stays
		// visible.
		CancelInvoke (deactivateFunc);
		
		fadeInProcess = true;
		
		TweenAlpha.Begin (widgetObj, .3f, 1f, 0f);	
		
		currentComboCount = comboCount;
		currentPts = pts;
		
		try
		{
			// Starting a coroutine on an inactive object fails, so the effect is only started
			// while the object is active.
			if (gameObject.activeInHierarchy)
			{
				StartCoroutine (DoEffect());
			}
		}
		catch
		{
		}
	}
	
	IEnumerator DoEffect ()
	{
		ptsLabel.text = string.Format("{0}",currentPts);
		TweenScale.Begin (ptsObj, .15f, bigPts);
		TweenScale.Begin (comboObj, .2f,smallCombo);
		
		yield return Yielders.Get (.15f);
		comboLabel.text = string.Format("{0}x",currentComboCount);
		
		TweenScale.Begin (comboObj, .15f,Vector3.one);
		TweenScale.Begin (ptsObj, .15f,Vector3.one);
		
		fadeInProcess = false;
	}
	
	public void FadeOut ()
	{
		
		if (currentComboCount == 0 || currentPts == 0)
		{
			Deactivate ();
			return;
		}
		
		// While the effect is running, FadeOut only cancels any pending deactivation and leaves
		// the popup shown.
		if (fadeInProcess)
		{
			CancelInvoke (deactivateFunc);
			return;
		}
		
		fadeInProcess = false;
		TweenAlpha.Begin (widgetObj, .1f, 0f,0.0f);
		// Deactivates 0.2 s later, after the 0.1 s fade to zero has finished.
		Invoke (deactivateFunc, .2f);
	}

	void Deactivate ()
	{
		fadeInProcess = false;
		gameObject.SetActive (false);
		Reset ();
	}

	public void WillFinished ()
	{
		if (currentComboCount == 0 || currentPts == 0)
		{
			Deactivate ();
			return;
		}
		// Dims to half alpha over 1.5 s without deactivating the popup.
		TweenAlpha.Begin (widgetObj, 1.5f, .5f, 0f);
	}
}
