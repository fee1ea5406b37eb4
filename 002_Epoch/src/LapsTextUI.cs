/*
 * Shows laps as "player/level", updated by the lap-triggered event while this component is
 * enabled.
 */
using UnityEngine;

public class LapsTextUI : MonoBehaviour 
{
    private UILabel m_label;
    /// <summary>
    /// The label is fetched on the first lap event. The "0/lapCount" text set here is replaced at
    /// once by that event's values.
    /// </summary>
    private UILabel label
    {
        get
        {
            if (m_label == null)
            {
                m_label = GetComponent<UILabel>();
                m_label.text = "0/" + LevelManager.Instance.lapCount.ToString();
            }
            return m_label;
        }
    }

    private void OnEnable()
    {
        Delegates.OnLapTriggered += ShowLaps;
    }

    private void OnDisable()
    {
        Delegates.OnLapTriggered -= ShowLaps;
    }

    private void ShowLaps(int playerLaps, int levelLaps)
    {
        label.text = playerLaps + "/" + levelLaps;
    }
}
