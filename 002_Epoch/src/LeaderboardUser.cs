/*
 * One leaderboard row for display: player id, rank, name, photo texture, score as text and a
 * friend flag.
 */
using UnityEngine;
using System;

[Serializable]
public class LeaderboardUser {
	public String playerId;
	public String leaderboardId;
	public int rank;
	public String username;
	public Texture2D photo;
	public String score;
	public bool isFriend;
}
