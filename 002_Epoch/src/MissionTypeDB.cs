/*
 * Asset listing mission-type objects. Init strips missing entries, copies the rest into the
 * runtime missionTypes array and maps each MissionType to the first object that declares it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionTypeDB : ScriptableObject {

    [System.Serializable] public class AllMissionTypes {
        public List<MissionTypeObj> missionTypes = new List<MissionTypeObj>();
    };

    public AllMissionTypes allMissionTypes = new AllMissionTypes();

    /// <summary>
    /// Runtime-only fields that Init rebuilds; they are not saved with the asset.
    /// </summary>
    [System.NonSerialized]
    public MissionTypeObj[] missionTypes = new MissionTypeObj[0];

    [System.NonSerialized]
    public Dictionary<MissionType, MissionTypeObj> missionTypesByName = new Dictionary<MissionType, MissionTypeObj>();
    
    public void Init() {
        RemoveNullObjects();
        missionTypes = new MissionTypeObj[allMissionTypes.missionTypes.Count];
        var i = 0;
        foreach (var mT in allMissionTypes.missionTypes) {
            missionTypes[i++] = mT;
            if (!missionTypesByName.ContainsKey(mT.type)) {
                missionTypesByName.Add(mT.type, mT);
            }
        }
    }

    public int MissionTypeCount {
        get {
            return missionTypes.Length;
        }
    }

    void RemoveNullObjects() {
        var list = new List<MissionTypeObj>();
        list = new List<MissionTypeObj>(allMissionTypes.missionTypes);
        // ind tracks the position in the copy, and it stays put after a removal because the next
        // entry slides into that slot. For example, with [a, null, b], a moves ind to 1, the null
        // removes index 1, and b, now at index 1, moves ind to 2.
        var ind = 0;
        foreach (var a in allMissionTypes.missionTypes) {
            if (!a) list.RemoveAt(ind);
            else ind++;
        }
        allMissionTypes.missionTypes = new List<MissionTypeObj>(list);
        SaveAsset();
    }

    void SaveAsset () {

    }
}
