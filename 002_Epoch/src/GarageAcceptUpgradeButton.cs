/*
 * Confirms the upgrade shown in the garage upgrade panel. OnEnable caches the current vehicle, the
 * user's last upgrade index and the next upgrade spec, and shows that spec's price. If no further
 * upgrade exists, OnEnable leaves upgrade mode instead. OnClick reads those cached fields, so it
 * must follow OnEnable: it asks GameManager to buy index lastLevel + 1, closing the panel and
 * playing the upgrade effect on success. On failure it shows an error and, when windowUI is set,
 * runs the base click a second later.
 */
using UnityEngine;
public class GarageAcceptUpgradeButton : MenuButton
{
    [SerializeField]
    private UILabel priceLabel;
    private VehicleSpec upgradeSpec;
    private Vehicle currentVehicle;
    private int lastLevel;
    private const string ParanYokFunc = "ParanYok";

    public GarageAcceptUpgradeButton()
    {
    }

    public override void OnEnable()
    {
        // Drops any ParanYok still pending from an earlier failed purchase, so it cannot fire
        // after the panel reopens.
        CancelInvoke(ParanYokFunc);
        this.currentVehicle = GarageBase.Instance.currentVehicle;
        this.lastLevel = GameManager.Instance.GetUserVehicleLastUpgradeInd(this.currentVehicle.vehicleId);
        int nextUpgradeInd = this.lastLevel + 1;
        // Example: with 4 upgrades and lastLevel 2, 2 < 3 so index 3 is offered; at lastLevel 3
        // nothing is left and the panel closes.
        if (this.lastLevel < this.currentVehicle.upgrades.Length - 1)
        {
            this.upgradeSpec = this.currentVehicle.upgrades[nextUpgradeInd];
            this.priceLabel.text = Custom.ToCurrency(this.upgradeSpec.price);
            return;
        }
        GarageUIManager.Instance.Upgrade(false);
    }

    public override void OnClick()
    {
        CancelInvoke(ParanYokFunc);
        if (GarageBase.Instance.canUpgrade)
        {
            if (GameManager.Instance.UpgradeVehicle(this.currentVehicle.vehicleId, this.lastLevel + 1, this.upgradeSpec.price, this.upgradeSpec.priceType))
            {
                GarageUIManager.Instance.Upgrade(false);
                GarageBase.Instance.ShowFxUpgrade(true);
                try
                {
                    FirebaseManager.Instance.VehicleUpgraded(this.currentVehicle.vehicleId, this.currentVehicle.level, this.upgradeSpec.price);
                }
                catch
                {
                }
                return;
            }
            TopMsgUI.Instance.Message(TopMsgType.Error, "ERROR", "Insufficient funds", string.Empty, true);
            if (this.windowUI != null)
            {
                Invoke(ParanYokFunc, 1f);
                return;
            }
            GarageUIManager.Instance.Upgrade(false);
            return;
        }
        else
        {
            GarageUIManager.Instance.Upgrade(false);
        }
    }

    private void ParanYok()
    {
        base.OnClick();
    }

}
