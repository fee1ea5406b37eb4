/*
 * Asset holding one vehicle's settings. InitializeSpecs copies level specs into its upgrade slots
 * and default specs, then resets currentSpec from the defaults.
 */
using System.Collections.Generic;
using UnityEngine;


public class VehicleObj : ScriptableObject {
    [HideInInspector]
    [SerializeField]
    UIAtlas mAtlas;

    [HideInInspector]
    [SerializeField]
    string mSpriteName;

    WheelCollider[] wheels;

    [SerializeField]
    public VehicleSettings vehicleSettinngs = new VehicleSettings();

   

    public Vehicle vehicle {
        get {
            return vehicleSettinngs.vehicle;
        }
    }

    public CameraSettings cameraSettings {
        get {
            return vehicleSettinngs.vehicle.cameraSettings;
        }
    }

    public void InitializeSpecs (List<VehicleLevelSpec> vehicleLevels) {
        if(vehicle.upgrades.Length > 0){
            int upgradeInd = 0;
            // Slot k gets vehicleLevels[level + k], the spec one level above the current one. For
            // example, level 2 with maxUpgradeLevel 5 fills upgrades 0 to 2 from indexes 2, 3 and
            // 4; a failing copy is only logged and the loop goes on.
            for(int i = vehicle.level;i<vehicle.maxUpgradeLevel;i++){
                try{
                vehicle.upgrades[upgradeInd++].technicSpec.Clone(vehicleLevels[i]);
                }catch{
                    Debug.Log(vehicle.vehicleId+" hata");
                }
            }
        }

        try{
        vehicle.defaultSpecs.technicSpec.Clone(vehicleLevels[vehicle.level - 1]);
        }catch{
            Debug.Log(vehicle.vehicleId+" "+vehicle.level);
        }

        vehicle.currentSpec.Clone(vehicle.defaultSpecs);

    }

}
