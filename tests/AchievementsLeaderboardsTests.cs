/*
 * Drives achievements, leaderboards and analytics through a started game and checks three things:
 * completions caught by listeners on Delegates, the records held by the Social module in memory
 * and in social.json, and the UI, read through Host.Player taps and lookups. Each test begins from
 * a new save folder set by GameRun and a reset engine loop, then calls Host.Player.Start so that
 * GameManager.Instance is this run's manager before anything is asked of it. One test builds the
 * leaderboards window by hand with the Host.Build helpers; the others open it from the menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;
using static Host.Build;

public class AchievementsLeaderboardsTests : GameRun
{

	/// <summary>
	/// GameRun's constructor runs before this body, so EPOCH_DATA already names the test's own
	/// folder when the engine loop is reset.
	/// </summary>
	public AchievementsLeaderboardsTests()
	{
		EngineLoop.Reset();
	}

	/// <summary>
	/// A second call in the same test makes a new start on the data saved so far, which the
	/// leaderboard test uses to read its score back.
	/// </summary>
	static GameManager Start()
	{
		Host.Player.Start();
		return GameManager.Instance;
	}

	/// <summary>
	/// Paths are as Host.Player.Find takes them, e.g. PlayerScore/Rank.
	/// </summary>
	static string Text(string path)
	{
		return Host.Player.Find(path).GetComponent<UILabel>().text;
	}

	// The leaderboards window as its prefab has it: tabs, the users tab with the player's row first.
	static GSLeaderboardsUI Window()
	{
		// The root is made inactive and only activated at the end, so the window wakes with all of
		// its fields already set.
		GameObject go = Obj("Leaderboards", null, false);
		GameObject users = Obj("Users", go, false);
		GameObject row = Obj("PlayerScore", users);
		Obj("Row", row);
		// Add takes name and value pairs after the object: the row's PlayerScoreUI gets its rank,
		// username and score labels, each starting empty.
		Add<PlayerScoreUI>(row, "rank", Label("Rank", row, ""), "username", Label("Name", row, ""), "score", Label("Score", row, ""));
		// ScoreTypes, Tracks and Users start inactive, so the last test can tell which panel
		// SelectMode opened by whether Find returns it.
		GSLeaderboardsUI ui = Add<GSLeaderboardsUI>(go, "main", Obj("Main", go), "scoreTypes", Obj("ScoreTypes", go, false), "tracks", Obj("Tracks", go, false),
			"users", users, "loadingLabel", Label("Loading", go, ""));
		go.SetActive(true);
		return ui;
	}

	[Fact]
	public void AchievementIsCompletedOnceSavedReportedAndShown()
	{
		Start();
		List<string> completed = new List<string>();
		// The listener records each completion in order, so a repeated completion would show up as
		// a second entry.
		Delegates.AchievementCompleteDelegate listen = a => completed.Add(a.achievementId);
		Delegates.OnAchievementCompleted += listen;
		// No track scene here: LevelManager wakes without a car to spawn (logged), then its Start sorts the achievements.
		LevelManager race = new GameObject("LevelManager").AddComponent<LevelManager>();
		// One step lets LevelManager's Start run; it is then disabled so the frame loop does
		// nothing more with it beside the direct CheckAchievement calls.
		EngineLoop.Step();
		race.enabled = false;
		// 120 does not complete the speed achievement; 160 does, and 170 must not complete it
		// again, so the list holds it once.
		race.CheckAchievement(AchievementCheckTime.Runtime, Parameter.Speed, 120f);
		Assert.Empty(completed);
		race.CheckAchievement(AchievementCheckTime.Runtime, Parameter.Speed, 160f);
		race.CheckAchievement(AchievementCheckTime.Runtime, Parameter.Speed, 170f);
		Delegates.OnAchievementCompleted -= listen;

		Assert.Equal(new[] { "ach_speed_demon" }, completed);
		// The completion is kept in three places: the saved list under Db.achievements, the top
		// message, and Social, where completed means a percentCompleted of at least 100.
		Assert.Equal(new[] { "ach_speed_demon" }, ES2.LoadList<string>(Db.achievements));
		Assert.Equal("SPEED DEMON", Text("TopMessage/Title"));
		IAchievement[] reported = null;
		Social.LoadAchievements(a => reported = a);
		Assert.Contains(reported, a => a.id == "ach_speed_demon" && a.completed);
		// In the achievements window the speed achievement is node 2 and shows its Completed mark,
		// while node 0 does not.
		Host.Player.Do("tap AchievementsButton");
		EngineLoop.RunSeconds(1f);
		Assert.NotNull(Host.Player.Find("2 AchievementNode/Content/Completed"));
		Assert.Null(Host.Player.Find("0 AchievementNode/Content/Completed"));
	}

	[Fact]
	public void TypedRaceCompletesItsAchievementAndItsScoreIsInTheLeaderboard()
	{
		Start();
		List<string> completed = new List<string>();
		Delegates.AchievementCompleteDelegate listen = a => completed.Add(a.achievementId);
		Delegates.OnAchievementCompleted += listen;
		// Menu path to the first Rally track; laps is then set to 1 so that the typed driving
		// below finishes the race.
		foreach (string line in "tap PlayButton;wait 1;tap RALLY;wait 2;tap 0 Track/Select;wait 1".Split(';'))
			Host.Player.Do(line);
		GameManager.Instance.levelValues.laps = 1;
		// SelectAndGo, up to the first bend, one lap of RaceTests' Lap, the results, END RACE.
		foreach (string line in "tap SelectAndGo;wait 11;hold LeftArrow 0.48;wait 4.5;hold LeftArrow 0.5;wait 8;hold LeftArrow 0.48;wait 4.5;hold LeftArrow 0.5;wait 13;tap End;wait 1".Split(';'))
			Host.Player.Do(line);
		// Removed before asserting, so a failing assert leaves no listener on the shared
		// Delegates.
		Delegates.OnAchievementCompleted -= listen;
		Assert.Equal(new[] { "ach_first_cup" }, completed);
		Assert.Contains("TopMessage/Title: FIRST CUP", Show());
		// This distance score is what the race reported to the board, and the player's row is
		// compared with it after the restart.
		long score = LevelManager.Instance.results.distanceScore;

		// Back to the menu (a new start on the saved data).
		Start();
		// Node 0 is the first cup achievement: it was completed in the earlier run and is read
		// back from the saved data.
		Host.Player.Do("tap AchievementsButton");
		EngineLoop.RunSeconds(1f);
		Assert.NotNull(Host.Player.Find("0 AchievementNode/Content/Completed"));
		// Back from achievements, then the Rally distance board for Forest; the player is the only
		// user to have reported to it, so the player's rank is 1.
		foreach (string line in "tap Back;wait 1;tap LeaderboardsButton;wait 1;tap RALLY;tap DISTANCE;tap Forest;wait 1".Split(';'))
			Host.Player.Do(line);
		Assert.Equal(new[] { "1.", Social.localUser.userName, score.ToString() }, new[] { Text("PlayerScore/Rank"), Text("PlayerScore/Name"), Text("PlayerScore/Score") });
	}

	/// <summary>
	/// Every row compares against a target of 5 and pairs a score that meets the condition with one
	/// that does not, e.g. Kucuk is met at 4 but not at 5.
	/// </summary>
	[Theory]
	[InlineData(CustomOperator.Esit, 5f, true)]
	[InlineData(CustomOperator.Esit, 6f, false)]
	[InlineData(CustomOperator.Buyuk, 6f, true)]
	[InlineData(CustomOperator.Buyuk, 5f, false)]
	[InlineData(CustomOperator.BuyukEsit, 5f, true)]
	[InlineData(CustomOperator.BuyukEsit, 4f, false)]
	[InlineData(CustomOperator.Kucuk, 4f, true)]
	[InlineData(CustomOperator.Kucuk, 5f, false)]
	[InlineData(CustomOperator.KucukEsit, 5f, true)]
	[InlineData(CustomOperator.KucukEsit, 6f, false)]
	public void AchievementOperatorCompareTheUsersScoreWithTheTarget(CustomOperator op, float userScore, bool met)
	{
		// The object is inactive, so this LevelManager does not wake; only the comparison is
		// called.
		LevelManager race = Obj("LevelManager", null, false).AddComponent<LevelManager>();
		Assert.Equal(met, race.CompareAchievementCondition(5f, userScore, op));
	}

	[Fact]
	public void SubmittedScoreComesBackInTheLeaderboardBesideTheOtherPlayers()
	{
		// Written before Start; Social reads the file on first use, so the player's 1234 is ranked
		// among 5000 and 300 as 1, 2, 3 by score, highest first.
		File.WriteAllText(Path.Combine(data, "social.json"), "{ \"scores\": { \"lb_offroad_desert_overtake\": { \"rival_one\": 5000, \"rival_two\": 300 } } }");
		// The board's scores arrive one frame after LoadScores is asked, so the waits after the
		// taps let them come in.
		Start().gameServices.SubmitScore(1234, "lb_offroad_desert_overtake", false);
		// Offroad has one score type on one track: its users list opens at once.
		Do("tap LeaderboardsButton;wait 1;tap OFFROAD;wait 1");
		Assert.Equal(new[] { "2.", Social.localUser.userName, "1234" }, new[] { Text("PlayerScore/Rank"), Text("PlayerScore/Name"), Text("PlayerScore/Score") });
		// The grid holds the other users' rows as rank, name, score in label order; the player's
		// own row is the separate PlayerScore.
		Assert.Equal(new[] { "1.", "rival_one", "5000", "3.", "rival_two", "300" },
			Host.Player.Find("Users/Grid").GetComponentsInChildren<UILabel>().Select(l => l.text));

		// The player has no friends at the stand-in: only the own row.
		Do("tap Global;wait 1");
		// The Global toggle switches the window to friends only, where Social keeps just the
		// player's own score, so the grid is left empty.
		Assert.True(GSLeaderboardsUI.Instance.friendsOnly);
		Assert.Equal("1234", Text("PlayerScore/Score"));
		Assert.Empty(Host.Player.Find("Users/Grid").GetComponentsInChildren<UILabel>());
	}

	[Fact]
	public void LeaderboardIsSelectedByModeScoreTypeAndTrack()
	{
		GameManager gm = Start();
		// These ids join mode, track and score type; a combination with no board, such as Rally
		// distance on Desert or Offroad drift, gives null.
		Assert.Equal("lb_rally_forest_distance", gm.SelectLeaderboard(typeof(Rally), ScoreType.Distance, "Forest").leaderboardId);
		Assert.Equal("lb_rally_desert_drift", gm.SelectLeaderboard(typeof(Rally), ScoreType.Drift, "Desert").leaderboardId);
		Assert.Null(gm.SelectLeaderboard(typeof(Rally), ScoreType.Distance, "Desert"));
		Assert.Null(gm.SelectLeaderboard(typeof(Offroad), ScoreType.Drift, "Desert"));
		// Rally has two score types: the window asks for one first.
		Window().SelectMode(gm.modeDB.allModes.modes[0].modeCore);
		Assert.NotNull(Host.Player.Find("Leaderboards/ScoreTypes"));
		Assert.Null(Host.Player.Find("Leaderboards/Users"));
	}

	[Fact]
	public void AnalyticsEventsReachTheStandInWithTheirParameters()
	{
		// FirebaseManager sits on the GameManager prefab, as the other managers (Add keeps the prefab's own one if it has it).
		GameManager gm = Start();
		Add<FirebaseManager>(gm.gameObject);
		// Cleared after Start so that only events from the taps and the new game are looked up.
		FirebaseAnalytics.loggedEvents.Clear();
		Host.Player.Do("tap PlayButton");
		EngineLoop.RunSeconds(1f);
		Host.Player.Do("tap RALLY");
		// What a track node does (its script is not in the game): the race of the mode's first track.
		gm.CreateNewRegularGame(gm.currentModeCore.trackInfos[0].trackObj.m_track);
		// Finds the first logged event with that name and maps its parameters from name to value;
		// First throws if the event was never logged.
		Func<string, Dictionary<string, object>> e = name => FirebaseAnalytics.loggedEvents.First(l => l.Key == name).Value.ToDictionary(p => p.name, p => p.value);
		Assert.Equal("SELECT MODE", e("screen_view")["screen_name"]);
		Dictionary<string, object> race = e("new_game_started");
		// vehicle_level is logged as a long, so the expected 1 is written 1L; a boxed int would
		// not equal it.
		Assert.Equal(new object[] { "Rally", "Forest Trail", "SubaruXV", 1L }, new[] { race["mode"], race["track_name"], race["vehicle_id"], race["vehicle_level"] });
	}
}
