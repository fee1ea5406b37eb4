/*
 * Runtime replay model with one player ReplayObject and a list for AI racers.
 * FromSavedReplayObject builds it from the stored form with ais left empty. toSavedReplayObject
 * converts only the player back.
 */
using System;
using System.Collections.Generic;
using Prime31;

//Replaylar覺n tutuldugu model.
//Replayleri bu formata cevirip kullan覺yoruz.
[Serializable]
public class ReplayData {
	public ReplayObject player;
	//ai'lar icin henuz implemente edilmedi
	public List<ReplayObject> ais = new List<ReplayObject>();
	
	public ReplayData () { }

	//SavedReplaydan internup formata cevrilir
	public static ReplayData FromSavedReplayObject(SavedReplayObject obj) {
		ReplayData l_ret = new ReplayData();
		l_ret.player = ReplayObject.FromSavedReplayObject(obj);
		l_ret.ais = new List<ReplayObject>();
		return l_ret;
	}

	//internup replay formatindan kayit edilecek formata cevrilir.
	public SavedReplayObject toSavedReplayObject() {
		ReplayObject l_ro = this.player;
		// Returns null when there is no player or it has no snapshots, so callers must check
		// before saving. Otherwise each Snapshot is converted and non-null results are kept, and
		// the times list is the player's own list, not a copy.
		if(l_ro != null && l_ro.snapshots != null && l_ro.snapshots.Count > 0) {
			SavedReplayObject l_srp = new SavedReplayObject();
			l_srp.snapshots = new List<SavedSnapshot>();
			foreach(Snapshot s in l_ro.snapshots) {
				SavedSnapshot l_snp = SavedSnapshot.FromSnapshot(s);
				if(l_snp != null) l_srp.snapshots.Add(l_snp);
			}
			l_srp.times = l_ro.times;
			l_srp.racerType = l_ro.racerType;
			l_srp.vehicleId = l_ro.vehicleId;
			l_srp.vehicleStyle = l_ro.vehicleStyle;
			l_srp.vehicleStyleInd = l_ro.vehicleStyleInd;
			
			return l_srp;
		} else
		{
			return null;
		}
	}
}
