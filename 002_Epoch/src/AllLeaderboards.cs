/*
 * Serializable pair of game settings and leaderboard entries, stored together inside
 * LeaderboardsDB.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AllLeaderboards {
	public GameSettings settings;
	public List<Leaderboard> leaderboards = new List<Leaderboard>();
}
