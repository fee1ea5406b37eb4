/*
 * On Start, shows the current track's best score for the serialized score type. A positive best
 * goes through Custom.ToScoreFormat; zero or below leaves the plain "0". It runs once per
 * component lifetime, not on each enable.
 */
using UnityEngine;
using System.Collections;

public class BestScoreTextUI : MonoBehaviour {

	#region Variables

	private UILabel label {
		get {
			if(m_label == null) {
				m_label = GetComponent<UILabel>();
			}
			return m_label;
		}
	}

	[SerializeField]
	private ScoreType scoreType;

	private UILabel m_label;

	private long localBest;

	// localize string
	private string bestTxt  = string.Empty;

	// sıfır string
	private string emptyStr = "0";
	#endregion

	IEnumerator Start() {
		label.text   = emptyStr;
		localBest    = GameManager.Instance.GetCurrentTrackHiScore(scoreType);

		if(localBest > 0) {
			label.text = (bestTxt + Custom.ToScoreFormat(scoreType, localBest, false));
		} else {
			label.text = (bestTxt + emptyStr);
		}

		yield return null;
	}
}
