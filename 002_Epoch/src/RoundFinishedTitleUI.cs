/*
 * On each enable, sets the results title. Normal rounds get the localized round title with the
 * finished round count formatted to two digits, so 3 becomes "03". Bonus stages get the localized
 * bonus title.
 */
using UnityEngine;

public class RoundFinishedTitleUI : MonoBehaviour {

    private UILabel m_label;

    private UILabel label {
        get {
            if(m_label == null) {
                m_label = GetComponent<UILabel>();
            }
            return m_label;
        }
    }

    void OnEnable() {
        Debug.Log("+++ RoundFinishedTitleUI.OnEnable");
        if(!LevelManager.Instance.isBonusStage) {
            label.text = Custom.GetLocalizeStr("ROUND %rep_me0% RESULTS", string.Format("{0:00}", CachedComponents.Instance.playerTrackingInfo.GetFinishedRounds()));
        } else {
            label.text = Custom.GetLocalizeStr("BONUS RESULTS", string.Empty);
        }
    }

    public void OnDisable() {
        Debug.Log("+++ RoundFinishedTitleUI.ondisable");
    }
}
