/*
 * On enable, shows the localized round text for the player's current round. It goes through a
 * TweenSetter when one exists, or straight onto the UILabel otherwise.
 */
using UnityEngine;

public class RoundTextUI : MonoBehaviour
{
    private UILabel label;

    private TweenSetter m_setter;
    private TweenSetter setter
    {
        get
        {
            if (m_setter == null)
            {
                m_setter = GetComponent<TweenSetter>();
            }

            // label is only looked up inside this getter, so OnEnable must read setter before
            // falling back to label.
            if (!m_setter)
            {
                label = GetComponent<UILabel>();
            }
            return m_setter;    
        }
    }

    private void OnEnable()
    {
        string roundNum = CachedComponents.Instance.playerTrackingInfo.GetCurrentRound();
        if (setter)
        {
            setter.SetText(Custom.GetLocalizeStr("ROUND %rep_me0%", roundNum));
        }
        else if (label)
        {
            label.text = Custom.GetLocalizeStr("ROUND %rep_me0%", roundNum); 
        }
    }
}
