/*
 * Base for game-services backends. It holds the login-progress flags, the signed-in profile and
 * per-leaderboard score caches keyed by leaderboard id, and declares the operations each backend
 * implements. Backends push rows through AddToLeaderboardFriends or AddToAllScores, which create a
 * board's list on its first row and drop later rows for a player already present.
 * GetLeaderboardUsers then copies the friend or global list for currentLeaderboardId, chosen by
 * getOnlyFriends, into currentLeaderboardUsers for display.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class GSObject {

	public Dictionary <string,ServiceFriend> serviceFriends = new Dictionary<string, ServiceFriend>();

	/// <summary>
	/// One flag per asynchronous stage of login; each backend decides which of them make
	/// isLoginFinished true.
	/// </summary>
	public bool isLoginCallFinished = false;
	public bool isScoresCallFinished = false;
	public bool isAchievementsCallFinished = false;
	public bool isFriendsCallFinished = false;

	public bool isAuthenticating = false;

	public bool shouldGetFriends = true;
	
	public bool isTryLoadingMail = false;

	public abstract bool isLoginFinished { get; }

	public List<string> completedAchievements = new List<string>();
	
	public Dictionary<string,Achievement>allAchievements = new Dictionary<string, Achievement>();
	
    public bool shouldSyncServices = true;
    
	public ServiceUserProfile profile;

	public string[] friendIds;

    public abstract void Init();

	public Dictionary<string,long> playerLeaderScores = new Dictionary<string, long>();
	//LEADER SCORES
	public Dictionary<string,List<LeaderboardUser>> myScores = new Dictionary<string, List<LeaderboardUser>>();
	//FRIENDSCORES
	public Dictionary<string,List<LeaderboardUser>> friendScores = new Dictionary<string, List<LeaderboardUser>>();
	//ALL SCORES
	public Dictionary<string,List<LeaderboardUser>> allScores = new Dictionary<string, List<LeaderboardUser>>();
	//Selected leaderboard Id 
	public string currentLeaderboardId;
	
	/// <summary>
	/// Selects whether GetLeaderboardUsers reads friendScores or allScores.
	/// </summary>
	public bool getOnlyFriends = false;

	public List<LeaderboardUser> currentLeaderboardUsers = new List<LeaderboardUser>();

	/// <summary>
	/// A fresh list copied from the cache is assigned every time, so a list handed out earlier is
	/// not changed by later adds; an empty id, or a board with no cached rows, yields an empty
	/// list.
	/// </summary>
	public void GetLeaderboardUsers () {
		currentLeaderboardUsers = new List<LeaderboardUser>();
		if(!getOnlyFriends){
			if(!string.IsNullOrEmpty(currentLeaderboardId) && allScores != null && allScores.ContainsKey(currentLeaderboardId)){
				currentLeaderboardUsers = new List<LeaderboardUser>(allScores[currentLeaderboardId]);
			}
		} else if (getOnlyFriends){
			if(!string.IsNullOrEmpty(currentLeaderboardId) && friendScores != null && friendScores.ContainsKey(currentLeaderboardId)){
				currentLeaderboardUsers = new List<LeaderboardUser>(friendScores[currentLeaderboardId]);
			}
		}
	}

	public List<LeaderboardUser> GetLeaderboardCurrentUsers () {
		GetLeaderboardUsers();
		return currentLeaderboardUsers;
	}

	/// <summary>
	/// Besides the playerId test this also skips the very same instance. For example, rows A (p1),
	/// B (p2) and C (p1) on one board leave [A, B].
	/// </summary>
	public void AddToLeaderboardFriends (LeaderboardUser u) {
		if(!friendScores.ContainsKey(u.leaderboardId)){
			friendScores.Add(u.leaderboardId, new List<LeaderboardUser>{u});
		} else {
			var users = friendScores[u.leaderboardId];
			if(!users.Contains(u) && !users.Exists(_u => _u.playerId == u.playerId)){
				users.Add(u);
			}
		}
	}
	
	/// <summary>
	/// Same rule as the friend cache: the first row for each player on a board is kept and later
	/// ones are ignored.
	/// </summary>
	public void AddToAllScores (LeaderboardUser u) {
		if(!allScores.ContainsKey(u.leaderboardId)){
			allScores.Add(u.leaderboardId, new List<LeaderboardUser>{u});
		} else {
			var users = allScores[u.leaderboardId];
			if(!users.Exists(_u => _u.playerId == u.playerId)){
				users.Add(u);
			}
		}
	}

	public abstract void OnLoggedIn();
	public abstract void AttachListeners();
    public abstract void DetachListeners();

	/// <summary>
	/// The Android backend returns null here, so callers must handle a missing photo.
	/// </summary>
	public abstract Texture2D profilePhoto { get; }
	public abstract bool IsUserLoggedIn();
    public abstract void Login();
    public abstract void LoginAndShowLeaderboard(string leaderboardId);

    public abstract void Logout();
    public abstract void AbortLogin();
    public abstract void TryGetEmail();
	public abstract void ShowCustomMsg(string title, string message, float duraction);

	public abstract void ShowLeaderboardUI(string leaderboardId);

	public abstract void GetLocalUserPhoto();
	public abstract void GetFriends();
    public abstract void LoadFriendPhoto(string userId, UITexture uiTexture);

	public abstract void CompleteAchievement(string identifier, bool showBanner);
    public abstract void GetPlayerAchievements();
    public abstract void GetAchievementsMetadata();
    public abstract void ResetPlayerAchievements();

	public abstract void GetPlayerScore(string _leaderboardId);
	public abstract void SubmitScore(long _score, string _leaderboardId, bool getPlayerScore);
	public abstract void RetrieveScores(string leaderboardId, bool friendsOnly);
}
