/*
 * Asset for one track. Init turns the timers and aiCount arrays into lookups keyed by vehicle
 * level, with the first entry for each level winning, so repeated calls add nothing; AI counts are
 * cast to int.
 */
using UnityEngine;



public class TrackObj : ScriptableObject {

	[HideInInspector]
	[SerializeField]
	UIAtlas mAtlas;

	[HideInInspector]
	[SerializeField]
	string mSpriteName;

	public Track m_track = new Track();

	public void Init () {
		for(var i = 0; i < m_track.timers.Length;i++){
			var trackVal = m_track.timers[i];

			if( !m_track.timersByVehicleLevel.ContainsKey(trackVal.vehicleLevel) ){
				m_track.timersByVehicleLevel.Add(trackVal.vehicleLevel,trackVal.val);
			}
		}

		for(var i = 0; i < m_track.aiCount.Length;i++){
			var aiVal = m_track.aiCount[i];

			if( !m_track.aiCountByVehicleLevel.ContainsKey(aiVal.vehicleLevel) ){
				m_track.aiCountByVehicleLevel.Add(aiVal.vehicleLevel,(int)aiVal.val);
			}
		}
	}
}
