/*
 * Serializable snapshots and times lists for a vehicle intro. The constructor keeps the given
 * lists themselves, so the caller shares them.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class VehicleIntroData {
	public List<Snapshot> snapshots = new List<Snapshot>();
	public List<float> times = new List<float>();

	public VehicleIntroData(List<Snapshot> _snapshots, List<float> _times) {
		this.snapshots = _snapshots;
		this.times = _times;
	}

	public VehicleIntroData () {}
}
