using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Android_GameServices : GSObject {

	static bool isFirstLogin = true;

	public override bool isLoginFinished {
	    get {
	        return isLoginCallFinished && isFriendsCallFinished
	                && isScoresCallFinished;
	    }
	}

	public override void Init () {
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
		
	}
	
	public override void ShowLeaderboardUI (string id) {
		
	}

	public override void Login () {
	}

	public override void AbortLogin () {
		isLoginCallFinished = true;
		isFriendsCallFinished = true;
		isScoresCallFinished = true;
		isAchievementsCallFinished = true;
	}
	
	void OnLoginProgress(bool success) {
	}

	public override void TryGetEmail () {
	}

	 public override void OnLoggedIn() {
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
	}
	
	public override void GetPlayerScore (string _leaderboardId) {
	}

    void GetPlayerAllScores () {
	}

	public override void RetrieveScores (string _leaderboardId, bool _friendsOnly) {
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
	}
	
	public override void ShowCustomMsg (string title, string message, float duraction) {
	}
	
	void OnLeaderboardScoreLoaded () {
	}

	void OnScoresRetrieved () {
	}

	void AddRetrievedScores () {
	}
	
	int loadedScores = 0;

	public override void AttachListeners () {
	}

	public override void DetachListeners () {
	}


}
