/*
 * Shows a level number for the garage's current vehicle when enabled: the user's last upgrade
 * level plus one if it can be upgraded, else the vehicle's own level.
 */
using UnityEngine;

public class GarageVehicleUpgradeInfo : MonoBehaviour {
    [SerializeField]
    private UILabel nextLevelNum;

    void OnEnable()
    {
        Vehicle vehicle = GarageBase.Instance.currentVehicle;

        if(vehicle != null)
        {
            int nextLevelInd = 0;

            if(GarageBase.Instance.canUpgrade)
            {
                nextLevelInd = GameManager.Instance.GetUserVehicleLastUpgradeLevel(vehicle.vehicleId); 
                nextLevelInd ++;
            }
            else
            {
                nextLevelInd = vehicle.level;
            }

            nextLevelNum.text = Custom.ToString(nextLevelInd, false, false);
        }
    }
}
