/*
 * On enable, shows the extra survival time as " + amount". The label is blank when the game has no
 * survival mission.
 */
using UnityEngine;

public class TryAgainExtraTime : MonoBehaviour 
{
    private UILabel m_label;
    private UILabel label
    {
        get
        {
            if (m_label == null)
            {
                m_label = GetComponent<UILabel>();
            }
            return m_label;
        }
    }

    private void OnEnable()
    {

        if (!GameManager.Instance.HasSurvivalMission())
        {
            label.text = string.Empty;
        }
        else
        {
            label.text = " + " + Custom.ToString(LevelManager.Instance.CalculateSurvivalExtraTime());
        }
    }
}
