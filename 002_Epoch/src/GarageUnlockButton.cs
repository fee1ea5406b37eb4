/// <summary>
/// Unlocks the garage's current vehicle. An owned vehicle goes straight to the failure path;
/// otherwise GameManager.UnlockVehicle decides. Success selects the car, returns to the default
/// panel and reports analytics, swallowing any exception. Failure shows an error and, when windowUI
/// is set, runs the base click one second later through ParanYok. Each click first cancels any
/// pending ParanYok.
/// </summary>
public class GarageUnlockButton : MenuButton
{
    private const string ParanYokFunc = "ParanYok";

    
    public override void OnClick()
    {
        CancelInvoke(ParanYokFunc);
        bool canUnlock = !GarageBase.Instance.isOwned;
        if (!canUnlock)
        {
            this.CannotUnlock();
            return;
        }
        Vehicle currentVehicle = GarageBase.Instance.currentVehicle;
        if (GameManager.Instance.UnlockVehicle(currentVehicle))
        {
            GameManager.Instance.SelectVehicle(GarageBase.Instance.currentVehicle.vehicleId);
            GarageUIManager.Instance.SetVisuals(false, false);
            AudioController.Instance.Unlock(true);
            try
            {
                FirebaseManager.Instance.VehicleUnlocked(currentVehicle.vehicleId, currentVehicle.price);
            }
            catch
            {
            }
            return;
        }
        this.CannotUnlock();
    }

    private void CannotUnlock()
    {
        TopMsgUI.Instance.Message(TopMsgType.Error, "ERROR", "Insufficient funds", string.Empty, true);
        if (this.windowUI != null)
        {
            Invoke(ParanYokFunc, 1f);
        }
    }

    private void ParanYok()
    {
        base.OnClick();
    }

}
