/*
 * Tests the end of a race, a paid continue and the pay callback, building only the scene parts
 * that LevelManager reads, on inactive objects, around a manager from Host.Player.Start. The
 * listener added in the constructor collects every level-state change during the test, and Dispose
 * removes it before the base class deletes the save folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using paycom.payoctnew;
using UnityEngine;
using Xunit;
using static Host.Build;

public class ManagersTests : GameRun
{
	readonly List<LevelState> states = new List<LevelState>();

	public ManagersTests()
	{
		Delegates.OnLevelStateChanged += states.Add;
	}

	public override void Dispose()
	{
		Delegates.OnLevelStateChanged -= states.Add;
		base.Dispose();
	}

	static GameManager Start()
	{
		Host.Player.Start();
		return GameManager.Instance;
	}

	// The first Rally race with its time up, without its track scene: only the parts LevelManager reads then, left asleep.
	// The player has driven `distance` and earned `roundsPts` in the rounds before.
	static LevelManager TimeUp(GameManager gm, float distance, int roundsPts)
	{
		// The first mode and its first track, so hi-scores are kept under Forest.
		gm.CreateMode(gm.modeDB.allModes.modes[0].modeCore);
		gm.CreateNewRegularGame(gm.currentModeCore.trackInfos[0].trackObj.m_track);
		GameObject track = Obj("Track", null, false);
		TrackingCarInfo player = Add<TrackingCarInfo>(track, "totalDistance", distance);
		player.mainMission.mission = gm.missions[0];
		LevelUIs.Instance = Add<LevelUIs>(track, "wrongWay", Obj("WrongWay", track));
		CheckpointTrigger checkpoint = Add<CheckpointTrigger>(Obj("Checkpoint", track), "waypointInd", 0);
		CachedComponents.Instance = Add<CachedComponents>(track, "checkpoints", new List<CheckpointTrigger> { checkpoint }, "playerRecorder", Add<ObjectRecorder>(track));
		CachedComponents.Instance.playerTrackingInfo = player;
		// Created already in Timeout, with one waypoint time of 2 s, so the race counts as having
		// run out of time without being driven.
		LevelManager.Instance = Add<LevelManager>(track, "levelState", LevelState.Timeout, "maxTimePerWaypoint", new List<float> { 2f });
		LevelManager.Instance.gameOverResults.roundsPts = roundsPts;
		return LevelManager.Instance;
	}

	[Theory]
	[InlineData(1000, 2000)]
	[InlineData(3000, 3000)]
	public void FinishedGamePaysTheRewardAndKeepsABetterHiScoreOnly(long hiScore, long kept)
	{
		GameManager gm = Start();
		gm.AddHiScore("Forest", ScoreType.Distance, hiScore);
		LevelManager race = TimeUp(gm, 2000f, 4000);
		// The reward is roundsPts times moneyPerPts, rounded and added to 36000; the saved
		// hi-score becomes 2000 only if it beats the one already stored, and GameOver is the only
		// state announced.
		race.GameFinished();

		Assert.Equal(36000 + Mathf.RoundToInt(4000 * gm.moneyPerPts), gm.finance.money);
		Assert.Contains(ES2.LoadList<UserHiScore>(Db.playerHiScores), h => h.sceneName == "Forest" && h.scoreType == ScoreType.Distance && h.score == kept);
		Assert.Equal(new[] { LevelState.GameOver }, states);
	}

	[Fact]
	public void PaidContinueIsRefusedOnShortFunds()
	{
		GameManager gm = Start();
		LevelManager race = TimeUp(gm, 2000f, 0);
		int price = race.CalculateTryAgainPrice().amount;
		gm.finance.money = price - 1;
		// With money one short, PurchaseContinue charges nothing and gives no revive, and the race
		// goes from Timeout to GameOver.
		TimeUpWindowUI window = Add<TimeUpWindowUI>(Obj("TimeUp", null, false), "counter", Add<TryAgainCounter>(Obj("Counter", null, false)));
		window.PurchaseContinue();

		Assert.Equal(price - 1, gm.finance.money);
		Assert.Equal(0, race.playerInfo.revives);
		Assert.Equal(LevelState.GameOver, race.levelState);
	}

	// The billing stand-in answers unpaid; a paid answer is forced only to show what AdPayCallback grants then.
	[Theory]
	[InlineData(false, 0)]
	[InlineData(true, 50000)]
	public void PayRequestGrantsCoinsOnlyWhenPaid(bool paid, int coins)
	{
		GameManager gm = Start();
		// Reset in finally, so a Pay that throws does not leave later tests answered as paid.
		PayCallOctOnline.paid = paid;
		try
		{
			Adunion4Unity.Instance.Pay("com.solnetro.coin50");
		}
		finally
		{
			PayCallOctOnline.paid = false;
		}
		// One frame runs before the check, so the pay answer reaches the wallet: paid adds 50000
		// to 36000.
		EngineLoop.Step();
		Assert.Equal(36000 + coins, gm.finance.money);
	}
}
