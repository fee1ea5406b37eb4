/*
 * Fills the garage info panel each time it is enabled. Owned vehicles show the user's upgrade
 * level and the upgrade button, while unowned ones show the database level and the purchase price.
 * Every widget except vehicleName is optional and skipped when unassigned.
 */
using UnityEngine;

public class GarageVehicleDefaultInfo : MonoBehaviour
{

    [SerializeField]
    private UILabel vehicleName;
    [SerializeField]
    private UILabel levelNum;
    [SerializeField]
    private GameObject upgradeButton;
    [SerializeField]
    private GameObject price;

    private UILabel priceLabel;

    private void OnEnable()
    {
        if (this.price != null)
        {
            // Found on each enable, including inactive children, because the price object may be
            // hidden at that moment.
            this.priceLabel = this.price.GetComponentInChildren<UILabel>(true);
        }
        Vehicle currentVehicle = GarageBase.Instance.currentVehicle;
        // With no current vehicle nothing is updated, and the previous texts remain.
        if (currentVehicle != null)
        {
            this.vehicleName.text = string.Format("{0} {1}", currentVehicle.firstName, currentVehicle.lastName);
            int level = 0;
            if (GarageBase.Instance.isOwned)
            {
                level = GameManager.Instance.GetUserVehicleLastUpgradeLevel(currentVehicle.vehicleId);
                if (this.upgradeButton != null)
                {
                    this.upgradeButton.SetActive(true);
                }
                if (this.price != null)
                {
                    this.price.SetActive(false);
                }
            }
            else
            {
                level = currentVehicle.level;
                if (this.upgradeButton != null)
                {
                    this.upgradeButton.SetActive(false);
                }
                if (this.price != null)
                {
                    this.priceLabel.text = Custom.ToCurrency(currentVehicle.price);
                    this.price.SetActive(true);
                }
            }
            if (this.levelNum != null)
            {
                this.levelNum.text = Custom.ToString(level, false, false);
            }
        }
    }
}
