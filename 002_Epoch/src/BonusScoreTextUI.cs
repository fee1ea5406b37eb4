/*
 * Shows the bonus score, reset to 0 on every enable. BonusPlus plays a sound and scales the label
 * to 1.45 over 0.1 s. After that 0.1 s wait it writes the new value and scales back to 1. The
 * value passed in is displayed as is, not added to the shown number.
 */
using UnityEngine;
using System.Collections;

public class BonusScoreTextUI : MonoBehaviour {

    #region Variables

    private GameObject m_obj;
    private PlayUISound m_sound;
    private UILabel m_label;

    Vector3 bigPts = new Vector3(1.45f, 1.45f, 1f);

    #endregion

    private PlayUISound sound {
        get {
            if(m_sound == null) {
                m_sound = GetComponent<PlayUISound>();
            }

            return m_sound;
        }
    }

    private GameObject obj {
        get {
            if(m_obj == null) {
                m_obj = gameObject;
            }

            return m_obj;
        }
    }

    private UILabel label {
        get {
            if(m_label == null) {
                m_label = GetComponent<UILabel>();
            }
            return m_label;
        }
    }

    void OnEnable() {
        label.text = string.Format("{0}", 0);
    }

    public void BonusPlus(int bonus) {
        // StartCoroutine cannot run on an inactive object, so calls made while hidden are ignored;
        // the next enable shows 0 anyway.
        if(gameObject.activeInHierarchy)
            StartCoroutine(DoEffect(bonus));
    }

    IEnumerator DoEffect(int bonus) {
        sound.PlayIfCan();
        TweenScale.Begin(obj, 0.1f, bigPts);

        yield return Yielders.Get(0.1f);

        label.text = string.Format("{0}", bonus);
        TweenScale.Begin(obj, 0.1f, Vector3.one);
    }
}
