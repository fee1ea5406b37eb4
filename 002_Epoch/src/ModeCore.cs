/*
 * Settings shared by every mode: title, mode type, leaderboard score types, menu sprite, active
 * flag, per-track overrides and vehicles.
 */
using UnityEngine;
using System;

//Tum modlarda ortak olarak kullanilan alt objelerin yer aldigi sinif.
[Serializable]
public class ModeCore {

	public String title;
	public TypeReferences.ClassTypeReference modeType;

	public ScoreType[] leaderboardScoreTypes;

	public UIAtlas menuAtlas;
	public String menuSpriteName;
	public bool active = true;

	public ModeTrackInfo[] trackInfos = new ModeTrackInfo[1];

	public VehicleObj[] vehicles = new VehicleObj[3];

	public ModeCore () {}


	public ModeTrackInfo FindTrackInfo(Track _track) {
		// Returns the first entry whose trackObj.m_track.sceneName equals the track's sceneName,
		// or null if none does. Every entry and its trackObj must be non-null up to the match.
		for(int i = 0; i < trackInfos.Length; i++) {
			ModeTrackInfo l_info = trackInfos[i];
			if(l_info.trackObj.m_track.sceneName.Equals(_track.sceneName)) {
				return l_info;
			}
		}
		return null;
	}

	/// <summary>
	/// Arrays are assigned, not copied, so both instances share the same trackInfos, vehicles and
	/// leaderboardScoreTypes afterwards.
	/// </summary>
	public void Clone(ModeCore _clone) {
		this.title = _clone.title;
		this.trackInfos = _clone.trackInfos;
		this.vehicles = _clone.vehicles;
		this.modeType = _clone.modeType;
		this.leaderboardScoreTypes = _clone.leaderboardScoreTypes;
		this.menuAtlas = _clone.menuAtlas;
		this.menuSpriteName = _clone.menuSpriteName;
		this.active = _clone.active;
	}
}
