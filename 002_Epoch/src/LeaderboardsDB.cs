using System.Collections.Generic;
using System;

using UnityEngine;

public class LeaderboardsDB : ScriptableObject {

	public AllLeaderboards allLeaderboards = new AllLeaderboards();

	public List<Leaderboard> leaderboards {
		get {
			return allLeaderboards.leaderboards;
		}
	}

	public void Init () {
		for(var i = 0; i < leaderboards.Count;i++){
			var leaderboardRef = leaderboards[i];
			leaderboardRef.leaderboardId = leaderboardRef.androidId;
			if(string.IsNullOrEmpty(leaderboardRef.leaderboardId)){
				#if UNITY_EDITOR
				Debug.Log("GOOGLE PLAY LEADERBOARD ID NULL, LUTFEN ANDROID ID ATAYIN, "  + leaderboardRef.itemId + " - "+leaderboards[i].sceneName );
				#endif
			}
		}
	}

	public string GetTrackNameByLeaderboardId (string _leaderboardId) {
		for(var i = 0; i < leaderboards.Count;i++){
			var leaderboard = leaderboards[i];
			if(leaderboard.leaderboardId.Equals(_leaderboardId)){
				return leaderboard.sceneName;
			}
		}
		return string.Empty;
	}
}
