/*
 * Shows the replay panel when this object is pressed, and does nothing when no panel exists.
 */
using UnityEngine;

public class ShowReplayPanelArea : MonoBehaviour {

    void OnPress(bool isPressed)
    {
        if (ReplayPanelUI.Instance == null)
        {
            return;
        }
        
        if (isPressed)
        {
            ReplayPanelUI.Instance.ShowPanel(true);
        }

    }
}
