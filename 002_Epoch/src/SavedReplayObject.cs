/*
 * Storable form of a replay, holding SavedSnapshot entries built on Position and Rotation. It can
 * be made from fields, decoded from a string-keyed dictionary via the object constructor or Parse,
 * and turned into runtime ReplayData with toReplayData.
 */
using System;
using System.Collections.Generic;
using Prime31;

[Serializable]
public class SavedReplayObject {
	public RacerType racerType;
	public String vehicleId;
	public VehiclePaintStyle vehicleStyle;
	public int vehicleStyleInd;
	public List<SavedSnapshot> snapshots = new List<SavedSnapshot>();
	public List<float> times = new List<float>();

	public SavedReplayObject () { }

	public SavedReplayObject(List<SavedSnapshot> _snapshots, List<float> _times, String _vehicleId, VehiclePaintStyle _vehicleStyle, int _vehicleStyleInd, RacerType _racerType) {
		this.snapshots = _snapshots;
		this.times = _times;
		this.racerType = _racerType;
		this.vehicleId = _vehicleId;
		this.vehicleStyle = _vehicleStyle;
		this.vehicleStyleInd = _vehicleStyleInd;
	}

	public SavedReplayObject(object obj) {
		// obj must be a Dictionary<string, object>, and absent keys leave defaults, so snapshots
		// and times stay empty. The snapshots value is decoded to a list of objects, and each one
		// is parsed with SavedSnapshot.Parse and appended. The enum fields arrive as numbers and
		// are cast after Custom.ToInt32, and vehicleId must be a string.
		var dict = obj as Dictionary<string, object>;
		object outSnapshots = null;
		if(dict.TryGetValue("snapshots", out outSnapshots)) {
			List<object> l_list = Json.decodeObject<List<object>>(outSnapshots);
			foreach(object snapObj in l_list) {
				snapshots.Add(SavedSnapshot.Parse(snapObj));
			}
		}
		object outTimes = null;
		if(dict.TryGetValue("times", out outTimes)) {
			times = Json.decodeObject<List<float>>(outTimes);
		}
		object outRacerType = null;
		if(dict.TryGetValue("racerType", out outRacerType)) {
			racerType = (RacerType) Custom.ToInt32(outRacerType);
		}
		object outVehicleId = null;
		if(dict.TryGetValue("vehicleId", out outVehicleId)) {
			vehicleId = (String) outVehicleId;
		}
		object outVehicleStyle = null;
		if(dict.TryGetValue("vehicleStyle", out outVehicleStyle)) {
			vehicleStyle = (VehiclePaintStyle) Custom.ToInt32(outVehicleStyle);
		}
		object outVehicleStyleInd = null;
		if(dict.TryGetValue("vehicleStyleInd", out outVehicleStyleInd)) {
			vehicleStyleInd = Custom.ToInt32(outVehicleStyleInd);
		}
	}
	
	public static SavedReplayObject Parse (object obj) {
		return new SavedReplayObject(obj);
	}

	/// <summary>
	/// Gives the same result as ReplayData.FromSavedReplayObject(this): player built from this
	/// object and ais empty.
	/// </summary>
	public ReplayData toReplayData() {
		ReplayData l_ret = new ReplayData();
		l_ret.player = ReplayObject.FromSavedReplayObject(this);
		l_ret.ais = new List<ReplayObject>();
		return l_ret;
	}
}
