/*
 * Every frame, writes the player's countdown timer to the label with one decimal, for example 3.46
 * becomes "3.5". It shows "0.0" while no CachedComponents instance exists.
 */
using UnityEngine;

public class CountDownTimerUI : MonoBehaviour {

    private UILabel m_label;

    private UILabel label {
        get {
            if(m_label == null) {
                m_label = GetComponent<UILabel>();
                m_label.text = format;
            }

            return m_label;
        }
    }

	// Update is called once per frame
	void Update () {
        label.text = format;
    }

    string format {
        get {
            return string.Format("{0:0.0}", CachedComponents.Instance != null ? CachedComponents.Instance.playerTrackingInfo.countDownTimer : 0);
        }
    }
}
