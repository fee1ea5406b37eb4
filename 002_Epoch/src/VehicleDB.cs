/*
 * Asset holding user and AI vehicle objects plus shared per-level spec lists. Prepare and Init
 * both fill each user vehicle's specs from vehicleLevelSpecs and index the vehicles in vehicleList
 * and by id; Init also sorts the AI vehicles into overtake and normal arrays. UpdateSpecs later
 * copies a chosen upgrade into a vehicle's current spec, so one of the two must have built
 * vehiclesById first.
 */
using System.Collections.Generic;
using UnityEngine;

public class VehicleDB : ScriptableObject {

    [System.Serializable]
    public class VehicleList {
        public VehicleObj[] userVehicles;
        public VehicleAIObj[] aiVehicles;
    }

    public VehicleList vehicles = new VehicleList();


    public VehicleObj[] userVehicles {
        get {
            return vehicles.userVehicles;
        }
    }

    VehicleAIObj[] m_aiVehicles {
        get {
            return vehicles.aiVehicles;
        }
    }

    [HideInInspector]
    public VehicleAIObj[] aiVehicles;

    [HideInInspector]
    public VehicleAIObj[] overtakeAiVehicles;

    [HideInInspector]
    public List<Vehicle> vehicleList = new List<Vehicle>();

    public Dictionary<string, Vehicle> vehiclesById = new Dictionary<string, Vehicle>();

    [HideInInspector]
    public List<VehicleLevelSpec> vehicleLevelSpecs = new List<VehicleLevelSpec>();

    [HideInInspector]
    public List<VehicleLevelSpec> aiVehicleLevelSpecs = new List<VehicleLevelSpec>();

    //maxUpgradeLevellere göre spec doldurur!
    public void UpdateSpecs (string _vehicleId, int _lastUpgradeInd) {

        // A negative index means no upgrade and leaves the current spec as it is; an unknown id,
        // or an index past the upgrades, throws from the indexers.
        if(_lastUpgradeInd < 0)
            return;

        if(vehiclesById[_vehicleId].upgrades.Length > 0 && vehiclesById[_vehicleId].upgrades[_lastUpgradeInd] != null){
            vehiclesById[_vehicleId].currentSpec.Clone(vehiclesById[_vehicleId].upgrades[_lastUpgradeInd]);
        }
    }

    bool prepared = false;

    /// <summary>
    /// Runs once per asset instance, because the flag is set before any work; a later call returns
    /// at once even if this one threw. Unlike Init, it strips null entries first and leaves the AI
    /// arrays untouched.
    /// </summary>
    public void Prepare () {
        if(prepared) return;
        prepared = true;

        RemoveNullObjects();
        //Normal Vehicles
        vehiclesById = new Dictionary<string, Vehicle>();
        vehicleList = new List<Vehicle>();
        for (int i = 0; i < userVehicles.Length; i++) {
            var vehicleObj = userVehicles[i];
            vehicleObj.InitializeSpecs(vehicleLevelSpecs);
            vehicleList.Add(vehicleObj.vehicle);
            // Dictionary.Add throws on a repeated vehicleId.
            vehiclesById.Add(vehicleObj.vehicle.vehicleId, vehicleObj.vehicle);
        }
    }

	/// <summary>
	/// Init does not look at prepared, so every call rebuilds the lookups and runs InitializeSpecs
	/// again.
	/// </summary>
	public void Init () {
        //Normal Vehicles
        vehiclesById = new Dictionary<string, Vehicle>();
		vehicleList = new List<Vehicle>();
		aiVehicles = new VehicleAIObj[0];
		overtakeAiVehicles = new VehicleAIObj[0];
		for(var i = 0; i < userVehicles.Length;i++){
			var vehicleObj = userVehicles[i];
            vehicleObj.InitializeSpecs(vehicleLevelSpecs);

			vehicleList.Add(vehicleObj.vehicle);
			vehiclesById.Add(vehicleObj.vehicle.vehicleId,vehicleObj.vehicle);
		}
        for(var i = 0; i < m_aiVehicles.Length;i++){
			// Each match grows its array by one element, copying the array into a list and back.
			if(m_aiVehicles[i].isOvertake){
				var list = new List<VehicleAIObj>(overtakeAiVehicles);
				list.Add(m_aiVehicles[i]);
				overtakeAiVehicles = list.ToArray();
			}
			if(!m_aiVehicles[i].isOvertake){
				var list = new List<VehicleAIObj>(aiVehicles);
				list.Add(m_aiVehicles[i]);
				aiVehicles = list.ToArray();
			}
		}
    }

	void RemoveNullObjects () {
		var userVehicleList = new List<VehicleObj>();
		userVehicleList = new List<VehicleObj>(vehicles.userVehicles);
		for(var i = 0 ; i < vehicles.userVehicles.Length; i++) {
			var userVehicle = vehicles.userVehicles[i];
			if(!userVehicle) userVehicleList.Remove(userVehicle);
		}
		vehicles.userVehicles = userVehicleList.ToArray();

		var aiVehicleList = new List<VehicleAIObj>();
		aiVehicleList = new List<VehicleAIObj>(vehicles.aiVehicles);
		for(var i = 0 ; i < vehicles.aiVehicles.Length; i++) {
			var ai = vehicles.aiVehicles[i];
			// AI entries are removed when the object, its self data or its prefab is missing; user
			// vehicles are removed only when the object itself is.
			if(ai == null || ai.self == null || ai.self.prefab == null) {
				aiVehicleList.Remove(ai);
				}
		}
		vehicles.aiVehicles = aiVehicleList.ToArray();
		
		
	}
}
