/*
 * Asset wrapping one AI vehicle description and exposing its fields as properties.
 */
using System.Collections.Generic;
using UnityEngine;

public class VehicleAIObj : ScriptableObject {
    public VehicleAI self;

    public bool isOvertake {
        get {
            return self.overtake;
        }
    }

    public string vehicleId {
        get {
            return self.vehicleId;
        }
    }

    public GameObject prefab {
        get {
            return self.prefab;
        }
    }

    public int level {
        get {
            return self.level;
        }
        set {
            self.level = value;
        }
    }

    public VehicleLevelSpec technicSpec {
        get {
            return self.technicSpec;
        }
    }

    /// <summary>
    /// level is 1-based: level 1 copies vehicleLevels[0] into technicSpec, and a level outside
    /// 1..Count throws from the list indexer.
    /// </summary>
    public void InitializeSpecs(List<VehicleLevelSpec> vehicleLevels) {
        self.technicSpec.Clone(vehicleLevels[self.level - 1]);
    }
}
