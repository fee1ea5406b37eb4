/*
 * On each enable, shows the current results' position score formatted by Custom.ToPosScore.
 */
using UnityEngine;

public class RoundPosText : MonoBehaviour {

    #region Variables

    private UILabel m_label;

    #endregion

    private UILabel label {
        get {
            if(m_label == null) {
                m_label = GetComponent<UILabel>();
            }
            return m_label;
        }
    }

    void OnEnable() {
        label.text = Custom.ToPosScore(LevelManager.Instance.results.positionScore);
    }
}
