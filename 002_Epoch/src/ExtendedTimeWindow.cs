/*
 * Pops up a small window showing an amount of time. FadeIn clears the window to transparent,
 * writes the time, fades it in over 0.2 seconds, and deactivates the GameObject 1.8 seconds later.
 */
using UnityEngine;

public class ExtendedTimeWindow : MonoBehaviour
{
    [SerializeField]
    private UILabel m_timeLabel;

    private UIWidget m_widget;
    private UIWidget widget
    {
        get
        {
            if (m_widget == null)
            {
                m_widget = GetComponent<UIWidget>();
            }
            return m_widget;
        }
    }

    /// <summary>
    /// If no label is assigned, it falls back to the first UILabel among this object's children.
    /// </summary>
    private UILabel timeLabel
    {
        get
        {
            if (m_timeLabel == null)
            {
                m_timeLabel = GetComponentInChildren<UILabel>();
            }
            return m_timeLabel;
        }
    }

    private string disable = "Disable";

    private void OnEnable()
    {
        widget.alpha = 0;
        timeLabel.text = string.Empty;
    }

    public void FadeIn(float _time)
    {
        // Calling OnEnable directly resets alpha and text before the new value is written.
        OnEnable();
        // One decimal place, so for example 12.34 shows as "12.3".
        timeLabel.text = string.Format("{0:0.0}", _time);
        TweenAlpha.Begin(gameObject, 0.2f, 1f);
        // A repeated FadeIn postpones the earlier Disable.
        CancelInvoke(disable);
        Invoke(disable, 1.8f);
    }

    private void Disable()
    {
        gameObject.SetActive(false);
    }
}
