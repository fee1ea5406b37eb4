/*
 * Asset of mode objects; Init rebuilds modes with only the ModeCore entries whose active flag is
 * set.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModeDB : ScriptableObject {

	
	[System.Serializable] public class AllModes {
		public List<ModeObj> modes = new List<ModeObj>();
	};
	
	public AllModes allModes = new AllModes();

	public List<ModeCore> modes = new List<ModeCore>();	

	public void Init () {
		RemoveNullObjects();
		modes = new List<ModeCore>();
		for(var i = 0 ; i < allModes.modes.Count; i++) {
			var mode = allModes.modes[i];
			if(mode.modeCore.active)
				modes.Add(mode.modeCore);
		}

	}

	/// <summary>
	/// Counts the list Init built, so inactive modes are not included.
	/// </summary>
	public int ModeCount {
		get
		{
			return modes.Count;
		}
	}

	void RemoveNullObjects () {
	}

	void SaveAsset () {
	}
}
