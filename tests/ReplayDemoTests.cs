using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.Apple.ReplayKit;
using UnityEngine.SceneManagement;
using Xunit;

public class ReplayDemoTests : GameRun
{
	// One lap of the Forest circuit from the first bend on, as in RaceTests.
	const string Lap = "hold LeftArrow 0.48;wait 4.5;hold LeftArrow 0.5;wait 8;hold LeftArrow 0.48;wait 4.5;hold LeftArrow 0.5;wait 8";

	// The replay kept by the first recorded race, given to the later replay tests.
	static string keptReplay;

	// What the game logs in the scene started last, as stderr shows it ("Exception: ..." for an exception).
	static readonly List<string> log = new List<string>();

	public ReplayDemoTests()
	{
		Application.logMessageReceived += Log;
		Host.Player.Start();
	}

	static void Log(string message, string stack, LogType type) => log.Add(type + ": " + message);

	public override void Dispose()
	{
		Application.logMessageReceived -= Log;
		base.Dispose();
	}

	static GameManager GM => GameManager.Instance;
	static ReplayState State => ReplayLevelManager.Instance.replayState;
	static Vector3 Car => ReplayModeNode.Instance.playerTransform.position;

	// A one-lap RALLY race on Forest, ended from the round's results.
	static void RecordedRace()
	{
		Do("tap PlayButton;wait 1;tap RALLY;wait 2;tap 0 Track/Select;wait 1");
		GM.levelValues.laps = 1;
		Do("tap SelectAndGo;wait 2;wait 9;" + Lap + ";wait 5;tap End");
	}

	static SavedReplayObject Kept()
	{
		return SavedReplayObject.Parse(Json.decode(ES2.Load<string>(Db.gameReplays)));
	}

	// A build started on a track's Demo or Replay scene: it has had no race.
	static void StartOn(string scene)
	{
		CachedComponents.Instance = null;
		LevelManager.Instance = null;
		log.Clear();
		Host.Player.Load(scene);
	}

	// The Forest scene started in Replay mode on the kept replay, playing.
	static ReplayObject WatchKeptReplay()
	{
		if (keptReplay == null)
		{
			RecordedRace();
			Do("wait 1;tap Menu;wait 1");
			keptReplay = ES2.Load<string>(Db.gameReplays);
		}
		ES2.Save(keptReplay, Db.gameReplays);
		StartOn("ForestReplay");
		Do("wait 1.5");
		return GM.currentReplayData.player;
	}

	// The recorded time of the snapshot nearest to a position on the start straight (the lap comes back to it after 25 s).
	static float TimeAt(ReplayObject replay, Vector3 position)
	{
		int i = Enumerable.Range(0, replay.snapshots.Count).Where(k => replay.times[k] < 20f).OrderBy(k => Vector3.Distance(replay.snapshots[k].position, position)).First();
		return replay.times[i];
	}

	[Fact]
	public void ARaceFromTheMenuIsRecordedAndKeptThoughMenuIsTappedASecondAfterTheGameOver()
	{
		RecordedRace();
		Do("wait 1");
		Vector3 end = CachedComponents.Instance.playerTransform.position;
		Do("tap Menu;wait 1");
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		SavedReplayObject kept = Kept();
		Assert.Equal(RacerType.Player, kept.racerType);
		Assert.Equal("SubaruXV", kept.vehicleId);
		Assert.Equal(VehiclePaintStyle.Color, kept.vehicleStyle);
		Assert.Equal(kept.times.Count, kept.snapshots.Count);
		// Snapshots 0.2 s apart, less the part of a frame that the finish's slow motion (time scale 0.6) takes off.
		Assert.True(kept.times.Zip(kept.times.Skip(1), (a, b) => b - a).All(d => d >= 0.2f - 0.4f * 0.02f - 1e-4f));
		// From the get-ready line, round the circuit, to where the car stands after the game over.
		Assert.InRange(kept.snapshots[0].position.z, 5f, 20f);
		Assert.True(kept.snapshots.Min(s => s.position.x) < -130f);
		Assert.True(Vector3.Distance(end, Custom.toVector3(kept.snapshots.Last().position)) < 1f);
		Assert.InRange(kept.times.Last(), 30f, 45f);
	}

	[Fact]
	public void TheReplaySceneReplaysTheKeptRaceWithTheTrackSideCamerasWithoutAnExceptionAndClosesToTheMenu()
	{
		ReplayObject replay = WatchKeptReplay();
		Assert.Equal(ReplayState.Playback, State);
		List<string> cameras = new List<string>();
		for (int i = 0; i < 120 && State == ReplayState.Playback; i++)
		{
			Vector3 car = Car;
			Assert.True(replay.snapshots.Min(s => Vector3.Distance(s.position, car)) < 4f);
			Transform view = UnityEngine.Object.FindObjectsOfType<Camera>().Single().transform;
			string camera = view.parent.name;
			// The last track-side camera keeps its own aim at the car (ReplayCamera).
			if (camera == "ReplayCamera3")
				Assert.True(Vector3.Dot(view.forward, (car - view.position).normalized) > 0.99f);
			if (camera.StartsWith("ReplayCamera") && cameras.LastOrDefault() != camera)
				cameras.Add(camera);
			Do("wait 0.5");
		}
		Assert.Equal(new[] { "ReplayCamera0", "ReplayCamera1", "ReplayCamera2", "ReplayCamera3" }, cameras.Take(4));
		Assert.Equal(ReplayState.PlaybackFinished, State);
		Assert.Equal(replay.snapshots.Last().position, Car);
		// The race's triggers and cones are off, and the replayed car's race tracking does not run.
		Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
		Do("wait 1");
		string over = Show();
		Assert.Contains("ReplayOver/Title: REPLAY OVER", over);
		Assert.DoesNotContain("ReplayPanel", over);
		Do("tap Menu;wait 1");
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void PauseRewindFastForwardPlayAndTheCameraButtonActOnThePlayback()
	{
		ReplayObject replay = WatchKeptReplay();
		Do("wait 4;tap TapArea;wait 0.5");
		Assert.Contains("ReplayPanel/Buttons/Pause/Label: II", Show());
		Do("tap Pause;wait 0.2");
		Vector3 paused = Car;
		Do("wait 1");
		Assert.Equal(ReplayState.Pause, State);
		Assert.Equal(paused, Car);
		float t = TimeAt(replay, paused);

		// Held, rewind and fast-forward run the replay's clock backward and forward at twice the speed; released, it is paused again.
		Do("hold Rewind 1");
		Assert.InRange(TimeAt(replay, Car), t - 2.5f, t - 1.5f);
		Assert.Equal(ReplayState.Pause, State);
		// Nothing is being recorded: the panel keeps its record button.
		Assert.Contains("Buttons/Record,", Show());
		Do("hold FastForward 1.5");
		Assert.InRange(TimeAt(replay, Car), t + 0.5f, t + 1.5f);
		Assert.Equal(ReplayState.Pause, State);
		Do("tap Play;wait 1");
		Assert.Equal(ReplayState.Playback, State);
		Assert.True(TimeAt(replay, Car) > t + 1.5f);

		// The camera button goes through the car's cameras (main camera) and back to the track-side ones.
		Do("tap Camera;wait 0.5");
		Assert.Contains("replay: Playback, camera SmoothFollow: PivotTilt/MainCamera", Show());
		Do("tap Camera;wait 0.5");
		Transform front = Custom.SearchHierarchyForBone(ReplayModeNode.Instance.playerTransform, "FrontViewPos", false);
		Assert.True(Vector3.Distance(front.position, Camera.main.transform.position) < 1f);
		Do("tap Camera;wait 0.5");
		Assert.Contains("camera AutoReplayView: Replay/Roadside", Show());

		Do("tap Quit;wait 1");
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void RewindToTheStartHoldsTheFirstSnapshotAndFastForwardToTheEndFinishesThePlayback()
	{
		ReplayObject replay = WatchKeptReplay();
		Do("wait 3;tap Pause;hold Rewind 3");
		Assert.Equal(replay.snapshots[0].position, Car);
		Do("hold FastForward 30");
		Assert.Equal(ReplayState.PlaybackFinished, State);
		Assert.Equal(replay.snapshots.Last().position, Car);
		Do("wait 0.5");
		Assert.Equal(ReplayState.PlaybackFinished, State);
	}

	[Fact]
	public void TheScreenRecorderRecordsThePlaybackAndItsRecordingIsSharedOrDiscarded()
	{
		WatchKeptReplay();
		Do("wait 3;tap Record;wait 0.5");
		Assert.Equal(ReplayState.Pause, State);
		Assert.Contains("ReplayPanel/GetReadyToRecord: RECORDING STARTS", Show());
		Assert.False(ReplayKit.isRecording);
		Do("wait 2.5");
		Assert.True(ReplayKit.isRecording);
		Assert.Equal(ReplayState.Playback, State);
		Assert.Contains("ReplayPanel/Recording/Label: Recording", Show());

		Do("tap StopRecording;wait 0.5");
		Assert.False(ReplayKit.isRecording);
		Assert.True(ReplayKit.recordingAvailable);
		string stopped = Show();
		Assert.DoesNotContain("Recording/Label", stopped);
		Assert.Contains("Buttons/ShareReplayKit,", stopped);
		Do("tap ShareReplayKit;wait 0.5");
		Assert.Equal(ReplayState.Pause, State);
		Assert.Contains("Log: screen recorder: preview and share sheet of the recording", log);

		Do("tap Quit;wait 1");
		Assert.False(ReplayKit.recordingAvailable);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TheFirstRoundStartKeepsTheCarsIntroAndTheNextRaceStartsWithIt()
	{
		Do("tap PlayButton;wait 1;tap RALLY;wait 2;tap 0 Track/Select;wait 1");
		GM.levelValues.countDownTimer = 3f;
		Vehicle car = GM.GetUserCurrentVehicleDetails();
		Assert.Empty(car.introData.snapshots);
		Do("tap SelectAndGo;wait 2;wait 12");
		VehicleIntroData intro = car.introData;
		Assert.True(intro.snapshots.Count > 20);
		Assert.Equal(intro.times.Count, intro.snapshots.Count);

		GM.finance.money = 10;
		Do("tap PayInstead;wait 0.5;tap PlayAgain;wait 2.6");
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Assert.False(player.GetComponent<IntroRecorder>().enabled);
		Assert.Same(intro, car.introData);
		Vector3 at = player.transform.position;
		Assert.True(intro.snapshots.Min(s => Vector3.Distance(s.position, at)) < 1f);
	}

	[Fact]
	public void ADemoSceneMakesTheDemoGameAndItsCarIsDrivenOnTheCircuit()
	{
		StartOn("ForestDemo");
		Assert.Equal(typeof(Demo), GM.currentGameMode);
		Assert.Equal(typeof(Rally), GM.currentModeCore.modeType.Type);
		Assert.Equal("ForestDemo", GM.levelTrackName);
		Assert.Null(GameObject.FindGameObjectWithTag("WaypointCircuit"));
		Assert.Null(UnityEngine.Object.FindObjectOfType<LevelManager>());
		Transform car = GameObject.FindGameObjectWithTag("Player").transform;
		Assert.Equal(5f, car.position.x, 1);
		// Past the round's, get-ready and lap triggers, then round the bend; no race runs, and nothing throws.
		Do("wait 14");
		Assert.True(car.position.z > 200f);
		Do("hold LeftArrow 1;wait 1");
		Assert.True(car.position.x < -10f);
		Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
	}
}
