/*
 * Enables the paint-panel button only while GarageBase allows painting; a click checks again and
 * disables the button instead of opening paint mode.
 */
using UnityEngine;

public class GarageOpenPaintPanelButton : MonoBehaviour
{
    private UIButton button;

    private void Awake()
    {
        this.button = GetComponent<UIButton>();
    }

    private void OnEnable()
    {
        this.button.isEnabled = GarageBase.Instance.canPaintVehicle;
    }

    private void OnClick()
    {
        if (!GarageBase.Instance.canPaintVehicle)
        {
            this.button.isEnabled = false;
            return;
        }
        GarageUIManager.Instance.Paint(true);
    }
}
