/*
 * Implements the game-services backend on Unity's Social API. Init starts authentication, and its
 * callback OnLoginProgress clears isAuthenticating. On success it copies the local user's id and
 * name into a new profile and into GameManager's profile; on failure it marks every call flag
 * finished. It then raises OnGameServicesReady with the result. RetrieveScores fills the friend or
 * global cache inherited from GSObject, and scores and achievements are reported to Social with
 * only a debug log of the outcome.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Android_GameServices : GSObject {

	static bool isFirstLogin = true;

	/// <summary>
	/// Login counts as finished once the login, friends and scores flags are all true; in this
	/// class AbortLogin sets them, and a failed login triggers it.
	/// </summary>
	public override bool isLoginFinished {
	    get {
	        return isLoginCallFinished && isFriendsCallFinished
	                && isScoresCallFinished;
	    }
	}

	public override void Init () {
		Login();
	}
	
	public override Texture2D profilePhoto {
		get {
			return null;
		}
	}

	public override bool IsUserLoggedIn () {
		return UnityEngine.Social.localUser.authenticated;
	}


	public override void LoginAndShowLeaderboard (string leaderboardId) {
		// OnLoginProgress runs first, so the profile and OnGameServicesReady are handled before
		// the leaderboard opens, and nothing opens when authentication fails.
		UnityEngine.Social.localUser.Authenticate(success => {
			OnLoginProgress(success);
			if (success)
				ShowLeaderboardUI(leaderboardId);
		});
	}
	
	public override void ShowLeaderboardUI (string id) {
		UnityEngine.Social.ShowLeaderboardUI();
	}

	public override void Login () {
		isAuthenticating = true;
		UnityEngine.Social.localUser.Authenticate(OnLoginProgress);
	}

	/// <summary>
	/// Marks every pending call as finished, achievements included, so isLoginFinished turns true
	/// even though nothing was loaded.
	/// </summary>
	public override void AbortLogin () {
		isLoginCallFinished = true;
		isFriendsCallFinished = true;
		isScoresCallFinished = true;
		isAchievementsCallFinished = true;
	}
	
	void OnLoginProgress(bool success) {
		isAuthenticating = false;
		if (success)
			OnLoggedIn();
		else
			OnLoginFailed();
		if (Delegates.OnGameServicesReady != null)
			Delegates.OnGameServicesReady(success);
	}

	public override void TryGetEmail () {
	}

	 public override void OnLoggedIn() {
		profile = new ServiceUserProfile();
		profile.playerId = UnityEngine.Social.localUser.id;
		profile.username = UnityEngine.Social.localUser.userName;
		profile.media = SocialMediaName.GameServices;
		GameManager.Instance.profile.gs_id = profile.playerId;
		GameManager.Instance.profile.gs_username = profile.username;
	 }
	
	public override void Logout () {
	}

	void OnLoginFailed () {
		AbortLogin();
		Custom.DebugLog("OnLoginFailed() CALISTI", Custom.DebugType.GameServices);
	}

	public override void GetFriends () {
	}
	
	void OnFriendsLoaded (bool success) {
	}
	
	public override void LoadFriendPhoto (string userId, UITexture uiTexture) {
	}
	
	public override void GetLocalUserPhoto () {
	}

	public override void SubmitScore (long _score, string _leaderboardId, bool getPlayerScore) {
		UnityEngine.Social.ReportScore(_score, _leaderboardId, success => Custom.DebugLog("SubmitScore " + _leaderboardId + " " + _score + ": " + success, Custom.DebugType.GameServices));
	}
	
	public override void GetPlayerScore (string _leaderboardId) {
	}

    void GetPlayerAllScores () {
	}

	// The player's own row comes first; the Add methods skip a user already listed.
	public override void RetrieveScores (string _leaderboardId, bool _friendsOnly) {
		(_friendsOnly ? friendScores : allScores).Remove(_leaderboardId);
		// The cached rows for this scope were just dropped, so a failed load leaves the board
		// empty rather than showing old rows, and OnScoresRetrieved then reports false if it is
		// the current board.
		ILeaderboard board = UnityEngine.Social.CreateLeaderboard();
		board.id = _leaderboardId;
		board.userScope = _friendsOnly ? UserScope.FriendsOnly : UserScope.Global;
		board.LoadScores(success => {
			if (!success) {
				OnScoresRetrieved();
				return;
			}
			List<IScore> scores = new List<IScore>(board.scores);
			if (board.localUserScore != null)
				scores.Insert(0, board.localUserScore);
			// One LoadUsers call resolves all ids at once; a score whose user is not returned
			// falls back to its raw userID as the name.
			UnityEngine.Social.LoadUsers(scores.ConvertAll(sc => sc.userID).ToArray(), users => {
				foreach (IScore sc in scores) {
					IUserProfile user = Array.Find(users, u => u.id == sc.userID);
					// rank and the display string formattedValue come straight from the score, and
					// isFriend just mirrors the requested scope.
					LeaderboardUser row = new LeaderboardUser { playerId = sc.userID, leaderboardId = _leaderboardId, rank = sc.rank, score = sc.formattedValue, isFriend = _friendsOnly };
					row.username = user != null ? user.userName : sc.userID;
					if (_friendsOnly)
						AddToLeaderboardFriends(row);
					else
						AddToAllScores(row);
				}
				OnScoresRetrieved();
			});
		});
	}
	
	public override void ResetPlayerAchievements () {
		Custom.DebugLog("ResetPlayerAchievements()", Custom.DebugType.GameServices);
	}
	
	public override void GetPlayerAchievements () {
	}
	
	void OnPlayerAchievementsLoaded (IAchievement[] achs) {
	}
	
	public override void GetAchievementsMetadata () {
	}
	
	void OnAchievementMetadataLoaded (IAchievementDescription[] descriptions) {
		
	}
	
	public override void CompleteAchievement (string identifier, bool showBanner = true) {
		// In the Social API a progress of 100.0 marks the achievement as fully unlocked.
		UnityEngine.Social.ReportProgress(identifier, 100.0, success => Custom.DebugLog("CompleteAchievement " + identifier + ": " + success, Custom.DebugType.GameServices));
	}
	
	public override void ShowCustomMsg (string title, string message, float duraction) {
	}
	
	void OnLeaderboardScoreLoaded () {
	}

	// The list and its window hear of the scores when they have come.
	void OnScoresRetrieved () {
		// GetLeaderboardUsers rebuilds the list for currentLeaderboardId and getOnlyFriends, which
		// may be a different board from the one just loaded; listeners get true only when that
		// list has rows.
		GetLeaderboardUsers();
		if (Delegates.OnLeaderboardLoaded != null)
			Delegates.OnLeaderboardLoaded(currentLeaderboardUsers.Count > 0);
	}

	void AddRetrievedScores () {
	}
	
	int loadedScores = 0;

	public override void AttachListeners () {
	}

	public override void DetachListeners () {
	}


}
