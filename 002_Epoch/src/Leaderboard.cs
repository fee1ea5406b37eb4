/*
 * Serializable description of one leaderboard: the mode and score type it ranks, its scene and
 * platform ids. The convenience constructor defaults both ids to empty strings and leaves gsId and
 * leaderboardId unset.
 */
using System;

[Serializable]
public class Leaderboard {

	public String mode;
	public ScoreType scoreType;
	public String sceneName;
	//Mod leaderboardlar覺n覺 tespit etmek icin gerekli
	public int gsId;
	public String androidId;
	public String iosId;

	public String leaderboardId;

	public Leaderboard () { }
	
	public Leaderboard (String _mode, ScoreType _scoreType, String _sceneName, String _android_id = "", String _ios_id = "") {
		this.mode = _mode;
		this.scoreType = _scoreType;
		this.sceneName = _sceneName;
		this.androidId = _android_id;
		this.iosId = _ios_id;
	}
}
