/*
 * Starts play with the garage's current vehicle, but only if that vehicle is owned; otherwise the
 * click does nothing.
 */
using UnityEngine;

public class SelectAndGoButton : MenuButton {

    public override void OnClick()
    {
        if (!GarageBase.Instance.isOwned)
        {
            return;
        }

        // With a mode that has tracks, it selects the vehicle, hides other UI, starts the garage
        // and spin loading state, and schedules the game in 2 s. Otherwise it selects the vehicle
        // and lets the base button open windowUI.
        if(GameManager.Instance.currentModeCore != null && GameManager.Instance.currentModeCore.trackInfos.Length > 0)
        {
            Oyunlarimiz.Instance.Disable();
            FirebaseInviteManager.Instance.Disable();
            GarageBase.Instance.ShowFx();
            GameManager.Instance.SelectVehicle(GarageBase.Instance.currentVehicle.vehicleId);
            SpinGarage.Instance.OnLevelLoading();
            GarageUIManager.Instance.OnLevelLoading();
            GameManager.Instance.StartGameShedule(2f);
        }
        else if (windowUI != null)
        {
            GameManager.Instance.SelectVehicle(GarageBase.Instance.currentVehicle.vehicleId);
            base.OnClick();
        }
    }
}
