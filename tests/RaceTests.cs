using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RaceTests : GameRun
{
	// One lap of the Forest circuit from the first bend on: four left turns, throttle held by the control type (SemiAuto).
	const string TwoBends = "hold LeftArrow 0.48;wait 4.5;hold LeftArrow 0.5;wait 8", Lap = TwoBends + ";" + TwoBends;

	public RaceTests()
	{
		Host.Player.Start();
	}

	static GameManager GM => GameManager.Instance;
	static TrackingCarInfo Player => CachedComponents.Instance.playerTrackingInfo;

	// RALLY, the first track (Forest) and Select & Go; the race's laps and start time may be shortened first.
	static void Race(int laps = 0, float startTime = 0f)
	{
		Do("tap PlayButton;wait 1;tap RALLY;wait 2;tap 0 Track/Select;wait 1");
		if (laps > 0)
			GM.levelValues.laps = laps;
		if (startTime > 0f)
			GM.levelValues.countDownTimer = startTime;
		Do("tap SelectAndGo;wait 2");
	}

	// Drives up to the first bend, then the given laps.
	static void Drive(int laps)
	{
		Do("wait 9");
		for (int i = 0; i < laps; i++)
			Do(Lap);
	}

	[Fact]
	public void RaceSetupSpawnsTheStyledCarTheAIAndTheHUD()
	{
		Race();
		Do("wait 0.5");
		Assert.Equal("Forest", SceneManager.GetActiveScene().name);
		GameObject car = GameObject.FindGameObjectWithTag("Player");
		Vehicle subaru = GM.GetUserCurrentVehicleDetails();
		Assert.Same(car.transform, CachedComponents.Instance.playerTransform);
		Assert.Equal(subaru.colors[0].color, subaru.defaultMaterial.GetColor("_Color"));
		Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<VehicleAIControl>().Length);
		Assert.NotNull(LevelUIs.Instance);
		Assert.Equal(1, GM.statics.totalPlayed);
		Assert.Contains("race: None", Show());
	}

	[Fact]
	public void RoundStartsWithGetReadyTheThreeLightsThenStarted()
	{
		Race();
		Do("wait 2");
		string ready = Show();
		Assert.Contains("race: Ready", ready);
		Assert.Contains("StartMessages/GetReady: GET READY", ready);
		Assert.Contains("NewRound/Round: ROUND 01", ready);
		Do("wait 3.2");
		Assert.Contains("NewRound/Lights/Light3: 3", Show());
		Do("wait 3");
		string started = Show();
		Assert.Contains("race: Started", started);
		Assert.Contains("Ingame/Timer: ", started);
		Assert.DoesNotContain("GET READY", started);
	}

	[Fact]
	public void ThrottleBrakeAndSteeringMoveTheCarAndTheCameraFollows()
	{
		Race();
		Do("wait 7.5");
		VehicleController car = CachedComponents.Instance.vehicleController;
		Assert.True(car.currentSpeedKMH > 100f);
		Assert.Contains("Ingame/SpeedMeter/Speed: 1", Show());
		Do("hold S 1");
		Assert.True(car.currentSpeedKMH < 20f);
		float yaw = car.transform.eulerAngles.y;
		Do("wait 2;hold LeftArrow 0.5");
		Assert.InRange(Mathf.DeltaAngle(yaw, car.transform.eulerAngles.y), -120f, -15f);
		Transform camera = Camera.main.transform;
		Assert.InRange(Vector3.Distance(camera.position, car.transform.position), 2f, 10f);
	}

	[Fact]
	public void AnUpsideDownCarIsPutBackOnItsWaypointBesideAnAICarAndDrivesOn()
	{
		Race();
		Do("wait 7.5");
		bool refreshed = false;
		Transform ai = UnityEngine.Object.FindObjectsOfType<VehicleAIControl>()[0].transform;
		// An AI car stands on the waypoint the car is put back on.
		Delegates.WithoutParameterDelegate onRefresh = () =>
		{
			refreshed = true;
			Transform waypoint = CachedComponents.Instance.GetWaypoint(Player.latestWaypointInd);
			ai.position = waypoint.position;
			ai.rotation = waypoint.rotation;
			ai.GetComponent<Rigidbody>().velocity = Vector3.zero;
		};
		Delegates.OnCarRefresh += onRefresh;
		try
		{
			// The car rolls over onto its roof.
			Transform car = CachedComponents.Instance.playerTransform;
			car.position += Vector3.up * 2f;
			car.rotation = Quaternion.Euler(0f, 0f, 180f);
			Do("wait 2.5");
			Assert.False(refreshed);
			Do("wait 1");
			Assert.True(refreshed);
			// Back on its wheels beside the start straight's waypoint line (x = 0), facing along it, and driving on.
			Assert.InRange(car.position.x, -1f, 1f);
			Assert.True(Vector3.Dot(car.up, Vector3.up) > 0.99f);
			float z = car.position.z;
			Do("wait 2");
			Assert.Equal(4, CachedComponents.Instance.vehicleController.groundedWheelCount);
			Assert.True(car.position.z > z + 20f);
		}
		finally
		{
			Delegates.OnCarRefresh -= onRefresh;
		}
	}

	// Played again after a game over: the car has lost its low-quality paint and a brake light, the track its traffic cones.
	[Fact]
	public void ACarWithoutItsLowPaintOrABrakeLightRacesOnATrackWithoutCones()
	{
		Race(startTime: 3f);
		GM.finance.money = 10;
		Do("wait 12;tap PayInstead;wait 0.1");
		Vehicle car = GM.GetUserCurrentVehicleDetails();
		car.lowMaterial = null;
		UnityEngine.Object.DestroyImmediate(car.playerPrefab.transform.Find("LensFlare/2/Body").gameObject);
		GM.levelValues.countDownTimer = 60f;
		SceneManager.sceneLoaded += (scene, mode) => UnityEngine.Object.DestroyImmediate(GameObject.FindGameObjectWithTag("DubaParent"));
		int exceptions = 0;
		System.Action<string, string, LogType> count = (message, stack, type) => exceptions += type == LogType.Exception ? 1 : 0;
		Application.logMessageReceived += count;
		Do("tap PlayAgain;wait 8");
		Application.logMessageReceived -= count;
		Assert.Equal(0, exceptions);
		Assert.Equal(LevelState.Started, LevelManager.Instance.levelState);
		Assert.True(CachedComponents.Instance.vehicleController.currentSpeedKMH > 50f);
	}

	[Fact]
	public void DrivingTheWrongWayShowsTheWarning()
	{
		Race();
		Do("wait 9;hold LeftArrow 0.48;wait 1;hold LeftArrow 1;wait 1");
		Assert.DoesNotContain("WRONG WAY!", Show());
		Do("wait 0.9");
		Assert.Contains("WrongWay: WRONG WAY!", Show());
	}

	[Fact]
	public void CheckpointsExtendTheTimerAndTheLapLabelCounts()
	{
		Race();
		Do("wait 9");
		Assert.Contains("Ingame/Laps: 1/2", Show());
		float before = Player.countDownTimer;
		Do("hold LeftArrow 0.48;wait 3.5");
		// 10 waypoints to the next checkpoint x 1.5 s (maxTimePerWaypoint of the first round), less the 3.98 s driven.
		Assert.Equal(before + 15f - 3.98f, Player.countDownTimer, 1);
		// The first checkpoint's time is not shown; the next ones are.
		Assert.DoesNotContain("ExtendedTime", Show());
		Do("wait 1;hold LeftArrow 0.5;wait 6");
		Assert.Contains("ExtendedTime/Seconds: ", Show());
		Do("wait 2;hold LeftArrow 0.48;wait 4.5;hold LeftArrow 0.5;wait 9");
		Assert.Contains("Ingame/Laps: 2/2", Show());
	}

	[Fact]
	public void PassingTheAIsLowersThePositionAndScoresACombo()
	{
		// The AIs race on ahead: the second is caught at the end of the back straight, the two cars spawned at the next bend right after it, in one combo.
		Race();
		Do("wait 9;hold LeftArrow 0.48;wait 4.5;hold LeftArrow 0.5;wait 1");
		Assert.Equal(5f, Player.GetPosScore());
		Do("wait 7;hold LeftArrow 0.48;wait 2.5");
		string passed = Show();
		Assert.Contains("Ingame/Position: 1st", passed);
		Assert.Contains("Overtake/Combo: 3x", passed);
		Assert.Contains("Overtake/Points: 200", passed);
	}

	[Fact]
	public void SlidingScoresDriftPoints()
	{
		Race();
		Do("wait 9;hold LeftArrow 0.48;wait 1;hold LeftArrow 3;wait 3");
		Assert.Contains("Ingame/Drift/Title: PERFECT", Show());
		Assert.True(Player.GetDriftScore() >= GM.perfectLimit);
	}

	[Fact]
	public void TimeUpOffersAVideoThatContinuesTheRace()
	{
		Race(startTime: 3f);
		Do("wait 12");
		string timeUp = Show();
		Assert.Contains("race: Timeout", timeUp);
		Assert.Contains("TimeUp/WatchVideo/Label: WATCH A VIDEO TO CONTINUE", timeUp);
		float timer = Player.countDownTimer;
		Do("tap WatchVideo;wait 0.1");
		Assert.Equal(LevelState.Ready, LevelManager.Instance.levelState);
		Assert.True(Player.countDownTimer >= timer + 10f);
		Assert.Equal(1, Player.revives);
		Do("wait 5");
		Assert.Equal(LevelState.Started, LevelManager.Instance.levelState);
	}

	[Fact]
	public void TimeUpPaymentIsTakenWhenTheFundsCoverIt()
	{
		Race(startTime: 3f);
		Do("wait 12;tap PayInstead");
		int price = LevelManager.Instance.CalculateTryAgainPrice().amount;
		Assert.True(price > 0);
		Assert.Contains("TimeUp/Purchase/Price: " + Custom.ToString(price), Show());
		Do("tap Purchase;wait 0.1");
		Assert.Equal(36000 - price, GM.finance.money);
		Assert.Equal(LevelState.Ready, LevelManager.Instance.levelState);
	}

	[Fact]
	public void TimeUpPaymentIsRefusedWithoutTheFundsAndTheGameIsOver()
	{
		Race(startTime: 3f);
		GM.finance.money = 10;
		Do("wait 12;tap PayInstead;wait 0.1");
		Assert.Equal(LevelState.GameOver, LevelManager.Instance.levelState);
		Assert.Contains("GameOver/Title: GAME OVER", Show());
	}

	[Fact]
	public void AFinishedRoundShowsResultsTheCupAndGoesOnToTheNextRound()
	{
		Race(laps: 1);
		Drive(1);
		Do("wait 5");
		string results = Show();
		Assert.Contains("Results/Title: ROUND 01 RESULTS", results);
		Assert.Contains("Results/Position: 1st", results);
		Assert.Contains("Results/Cups/Gold/Count: 1", results);
		Assert.Contains("Title: POSITION", results);
		Assert.Contains("Title: ROUND BONUS", results);
		Assert.Equal(new[] { CupType.Gold }, LevelManager.Instance.results.cups);
		// The start line's first crossing started the race: the best lap is the whole lap.
		Assert.InRange(Player.bestLapTime, 20f, 40f);
		Do("tap Next;wait 3");
		Assert.Contains("NewRound/Round: ROUND 02", Show());
	}

	[Fact]
	public void ARoundStartedSlowlyEndsBehindTheAIsWithTheBronzeCup()
	{
		// Braked after the start, the car comes to the first bend slower and turns a little longer; the AIs it lets go stay ahead.
		Race(laps: 1);
		Do("wait 7;hold S 1.5;wait 4.2;hold LeftArrow 0.52" + Lap.Substring(Lap.IndexOf(';')) + ";wait 5");
		string results = Show();
		Assert.Contains("Results/Position: 3rd", results);
		Assert.Contains("Results/Cups/Bronze/Count: 1", results);
		Assert.Equal(new[] { CupType.Bronz }, LevelManager.Instance.results.cups);
	}

	[Fact]
	public void GameOverPaysTheMoneyKeepsTheHiScoreAndUpdatesTheStatics()
	{
		Race(laps: 1);
		Drive(1);
		Do("wait 5;tap End;wait 0.5");
		LevelResults results = LevelManager.Instance.results;
		Assert.True(results.totalMoney > 0);
		Assert.Equal(Mathf.RoundToInt(results.totalPts * GM.moneyPerPts), results.totalMoney);
		Assert.Equal(36000 + results.totalMoney, GM.finance.money);
		Assert.True(results.isHiScore);
		long best = GM.GetCurrentTrackHiScore(ScoreType.Distance);
		Assert.Equal(results.distanceScore, best);
		Assert.Equal(1, GM.statics.GetTotalCups(typeof(Rally), string.Empty));
		Assert.Equal(1, GM.statics.GetBestPosition());
		Assert.Contains("GameOver/Title: GAME OVER", Show());

		// Play again: a short race that times out keeps the better hi-score.
		GM.levelValues.countDownTimer = 3f;
		Do("tap PlayAgain;wait 26");
		Assert.Equal(LevelState.GameOver, LevelManager.Instance.levelState);
		Assert.False(LevelManager.Instance.results.isHiScore);
		Assert.Equal(best, GM.GetCurrentTrackHiScore(ScoreType.Distance));
	}

	[Fact]
	public void AfterTwoRoundsTheBonusStageCountsTheConesHitThenQuitReturnsToTheMenu()
	{
		Race(laps: 1);
		Drive(1);
		Do("wait 5;tap Next;wait 6.6;" + Lap + ";wait 5;tap Next;wait 6.6");
		Assert.True(LevelManager.Instance.isBonusStage);
		// Driven like a race lap, the bonus stage hits cones and drives on through them, so it crosses its finish line before the time runs out.
		Do(TwoBends);
		Assert.Equal(LevelState.BonusRoundFinished, LevelManager.Instance.levelState);
		Assert.True(Player.countDownTimer > 0f);
		int hits = Player.bonusScore;
		Assert.InRange(hits, 4, 7);
		LevelResults results = LevelManager.Instance.results;
		Assert.Contains("Results/Title: BONUS RESULTS", Show());
		Assert.Equal(hits * GM.ptsPerBonusObj, results.bonusScorePts);
		Assert.Equal(8 - hits, results.bonusMissedScore);
		Do("tap End;wait 0.5;tap Menu;wait 1");
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void PauseStopsTimeAndResumeGoesOn()
	{
		Race();
		Do("wait 7.5;tap PauseButton;wait 1");
		string paused = Show();
		Assert.Contains("race: Started (paused)", paused);
		Assert.Contains("PausePanel/Title: PAUSED", paused);
		float timer = Player.countDownTimer;
		Do("wait 1");
		Assert.Equal(timer, Player.countDownTimer);
		Do("tap Resume;wait 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Player.countDownTimer < timer);
	}
}
