/*
 * Runtime record of one racer's replay: Unity-typed snapshots, a times list, racer type, vehicle
 * id and paint style. It is built directly or from a SavedReplayObject.
 */
using UnityEngine;
using System;
using Prime31;
using System.Collections.Generic;

[Serializable]
public class ReplayObject {
	public RacerType racerType;
	public String vehicleId;
	public VehiclePaintStyle vehicleStyle;
	public int vehicleStyleInd;
	public List<Snapshot> snapshots = new List<Snapshot>();
	public List<float> times = new List<float>();

	public ReplayObject () { }

	/// <summary>
	/// The given lists are stored as they are, so the caller and this object share them.
	/// </summary>
	public ReplayObject(List<Snapshot> _snapshots, List<float> _times, String _vehicleId, VehiclePaintStyle _vehicleStyle, int _vehicleStyleInd, RacerType _racerType) {
		this.snapshots = _snapshots;
		this.times = _times;
		this.racerType = _racerType;
		this.vehicleId = _vehicleId;
		this.vehicleStyle = _vehicleStyle;
		this.vehicleStyleInd = _vehicleStyleInd;
	}

	public static ReplayObject FromSavedReplayObject(SavedReplayObject obj) {
		ReplayObject l_ret = new ReplayObject();
		// A null object or one without snapshots yields an empty ReplayObject with default racer
		// and vehicle fields, never null. Otherwise each saved snapshot is converted with null
		// results skipped, and times is the same list object as obj.times.
		if(obj == null || obj.snapshots == null || obj.snapshots.Count == 0) return l_ret;

		l_ret.snapshots = new List<Snapshot>();
		for(int i = 0; i < obj.snapshots.Count; i++) {
			SavedSnapshot l_saved = obj.snapshots[i];
			Snapshot l_snp = Snapshot.FromSavedSnapshot(l_saved);
			if(l_snp != null) l_ret.snapshots.Add(l_snp);
		}
		l_ret.times = obj.times;
		l_ret.racerType = obj.racerType;
		l_ret.vehicleId = obj.vehicleId;
		l_ret.vehicleStyle = obj.vehicleStyle;
		l_ret.vehicleStyleInd = obj.vehicleStyleInd;
		return l_ret;
	}
}
