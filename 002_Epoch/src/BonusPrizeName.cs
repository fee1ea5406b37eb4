/*
 * On each enable, shows the title of the first prize whose limit is at least the current bonus
 * score. If the score is above every limit, the last prize's title is used.
 */
using UnityEngine;

public class BonusPrizeName : MonoBehaviour {

    #region Variables

    private UILabel m_label;
    [System.Serializable]
    private class BonusPrize {
        public string title;
        public int limit;
    }
    [SerializeField, Header("--- KUCUK LiMiTTEN BASLAYARAK ---")]
    private BonusPrize[] prizes = new BonusPrize[5];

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
        bool found = false;
        for(int i = 0; i < prizes.Length; i++) {
            BonusPrize prize = prizes[i];
            if(LevelManager.Instance.results.bonusScore <= prize.limit) {
                found = true;
                label.text = prize.title;
                break;
            }
        }

        if(!found) {
            label.text = prizes[prizes.Length - 1].title;
        }
    }
}
