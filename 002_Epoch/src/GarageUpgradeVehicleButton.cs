/*
 * Enables the upgrade-panel button only while GarageBase allows an upgrade; the UIButton is
 * fetched on first access and cached.
 */
using UnityEngine;

public class GarageUpgradeVehicleButton : MonoBehaviour
{
    private UIButton m_button;

    private UIButton button
    {
        get
        {
            if (this.m_button == null)
            {
                this.m_button = GetComponent<UIButton>();
            }
            return this.m_button;
        }
    }

    private void OnEnable()
    {
        this.button.isEnabled = GarageBase.Instance.canUpgrade;
    }

    private void OnClick()
    {
        GarageUIManager.Instance.Upgrade(true);
    }
}
