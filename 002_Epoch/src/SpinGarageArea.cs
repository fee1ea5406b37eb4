/*
 * Passes drags on this area to SpinGarage and clears the touch's click notification so a drag does
 * not also count as a click.
 */
using UnityEngine;

public class SpinGarageArea : MonoBehaviour {

    public void OnDrag(Vector2 delta)
    {
        UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
        SpinGarage.Instance.ManualRotate(delta);
    }
    
    void OnPress(bool pressed)
    {
        if (!pressed)
        {
            SpinGarage.Instance.OnDragEnd();
        }
    }
}
