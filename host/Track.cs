// The track scenes, one for each track of TrackDB: a small closed circuit with its triggers, AI traffic and cones, the camera rig,
// the race root (ModeSelector, CachedComponents, AIManager, LevelManager), the player's car prefab of VehicleDB and the race HUD.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Host.Build;

namespace Host
{
	public static partial class Scenes
	{
		// The circuit's corners, driven counter-clockwise (left turns) from the start straight at x = 0.
		static readonly Vector3[] corners = { new Vector3(0f, 0f, -20f), new Vector3(0f, 0f, 220f), new Vector3(-140f, 0f, 220f), new Vector3(-140f, 0f, -20f) };
		const float WaypointGap = 20f;

		// After the menu's build indexes, one scene each for the tracks in the data files.
		static void RegisterTracks()
		{
			List<TrackObj> tracks = Data.Asset<TrackDB>().allTracks.tracks;
			for (int i = 0; i < tracks.Count; i++)
				SceneManager.Register(2 + i, tracks[i].m_track.sceneName, Track);
		}

		static void Track()
		{
			if (!gameManager)
				gameManager = Data.GameManagerPrefab();
			GameManager gm = GameManager.Instance != null ? GameManager.Instance : gameManager.GetComponent<GameManager>();
			foreach (VehicleObj car in gm.vehicleDB.userVehicles)
				PlayerCar(car.vehicle, gm.vehicleDB);

			GameObject ground = Obj("Ground");
			ground.layer = Layers.roadLayer;
			Add<BoxCollider>(ground, "center", new Vector3(0f, -0.5f, 0f), "size", new Vector3(2000f, 1f, 2000f));
			Add<MeshRenderer>(ground).sharedMaterial = new Material { name = "Road" };
			Add<MaterialSetter>(ground, "normal", new Material { name = "RoadNormal" }, "low", new Material { name = "RoadLow" });
			// The sun's shadows and the scenery that only the normal quality draws.
			Light sun = Add<Light>(Obj("Sun"), "shadows", LightShadows.Hard);
			Add<QualityManager>(Obj("QualityManager"), "sceneLight", sun, "sceneObjects", new[] { Obj("Trees") });

			List<(Vector3 position, Vector3 forward)> route = Route();
			GameObject circuit = Obj("WaypointCircuit");
			circuit.tag = "WaypointCircuit";
			Add<WaypointCircuit>(circuit);
			List<WaypointTrigger> waypoints = new List<WaypointTrigger>();
			for (int i = 0; i < route.Count; i++)
			{
				GameObject wp = Trigger("Waypoint" + i.ToString("00"), circuit, route[i].position, route[i].forward);
				wp.layer = Layers.waypoint;
				waypoints.Add(Add<WaypointTrigger>(wp));
				// A checkpoint in the middle of each side after the start straight; each extends the countdown.
				if (i == 15 || i == 25 || i == 34)
					Add<CheckpointTrigger>(wp);
			}
			// The AIs wait some waypoints ahead of the spawner that lets them go; the first spawner is on the start straight.
			for (int s = 0; s < 2; s++)
			{
				int at = 3 + s * 22;
				GameObject spawner = Trigger("AISpawner" + s, circuit, route[at].position, route[at].forward);
				Add<AISpawner>(spawner, "spawnpoints", new List<WaypointTrigger> { waypoints[at + 4], waypoints[at + 6] }, "ilkSpawner", s == 0);
			}

			// The race root, turned on by ModeSelector in a race only: the race's triggers and cones below are under it, off in Demo and Replay.
			GameObject selector = Obj("ModeSelector");
			GameObject race = Obj("Race", selector, false);

			// The player starts right of the AIs' centre line; the round, get-ready and lap triggers follow on the start straight.
			GameObject start = Obj("Respawn");
			start.tag = "Respawn";
			start.transform.position = new Vector3(5f, 0f, -10f);
			Add<RoundTrigger>(Trigger("RoundTrigger", race, new Vector3(0f, 0f, 0f), Vector3.forward));
			Add<GetReadyTrigger>(Trigger("GetReadyTrigger", race, new Vector3(0f, 0f, 10f), Vector3.forward));
			GameObject lap = Trigger("StartFinish", race, new Vector3(0f, 0f, 120f), Vector3.forward); // where the car is as the lights end: its first crossing starts the race
			lap.tag = "LapTrigger";
			lap.layer = Layers.lapTrigger;
			Add<StartAndFinishTrigger>(lap);
			Add<BonusFinishTrigger>(Trigger("BonusFinish", race, new Vector3(-140f, 0f, 100f), Vector3.back));
			GameObject assist = Obj("RacingLine");
			assist.tag = "Assist";

			// The bonus stage's traffic cones on the player's lane of the start straight, past the round's start and clear of the lap trigger, and on the first bend.
			GameObject cones = Obj("DubaParent", race);
			cones.tag = "DubaParent";
			for (int i = 0; i < 8; i++)
			{
				GameObject cone = Obj("Duba" + i, cones);
				cone.layer = Layers.duba;
				cone.transform.position = i < 4 ? new Vector3(i % 2 == 0 ? 4.5f : 5.5f, 0.4f, 160f + i * 12f) : new Vector3(-20f - (i - 4) * 25f, 0.4f, i % 2 == 0 ? 218.5f : 221.5f);
				Add<BoxCollider>(cone, "size", new Vector3(0.6f, 0.8f, 0.6f));
				Add<Rigidbody>(cone).mass = 5f;
				Add<TrafficConeCollision>(cone);
			}

			GameObject cup = Obj("Cup");
			cup.tag = "Cup";
			GameObject cup3D = Obj("Cup3D", cup);
			Add<MeshRenderer>(cup3D).sharedMaterial = new Material { name = "Cup" };
			Add<Cup3D>(cup3D);
			Add<RotateBonusObj>(Obj("BonusObj", cup));

			// The camera rig: VehicleCamera, a tilt pivot (its first child) and the main camera with the vibration pivot.
			GameObject rig = Obj("CameraRig");
			Add<VehicleCamera>(rig, "settings", new CameraSettings());
			GameObject pivot = Obj("PivotTilt", rig);
			Add<PivotVibration>(pivot, "curve", AnimationCurve.Linear(0f, 0f, 1f, 0.5f));
			GameObject cam = Obj("MainCamera", pivot);
			cam.tag = "MainCamera";
			Add<Camera>(cam);
			Add<AmplifyColorEffect>(cam);
			Add<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>(cam);
			Add<SetCameraOptions>(cam);

			// The race root, turned on by ModeSelector: CachedComponents and AIManager wake before LevelManager.
			GameObject demo = Obj("Demo", selector, false);
			Add<DemoModeNode>(demo);
			Add<CachedComponents>(race, "levelPrefabs", new[] { Hud() });
			Traffic(race);
			Add<LevelManager>(race, "maxTimePerWaypoint", new List<float> { 1.5f, 1.3f, 1.1f });
			Add<ModeSelector>(selector, "gameManagerPrefab", gameManager, "gameMode", race, "demoMode", demo, "replayMode", ReplayRoot(selector), "defaultMode", "");
		}

		// The centre line: a point every WaypointGap along each side of the rectangle, none on a corner, facing along the side.
		static List<(Vector3 position, Vector3 forward)> Route()
		{
			List<(Vector3, Vector3)> route = new List<(Vector3, Vector3)>();
			for (int c = 0; c < corners.Length; c++)
			{
				Vector3 a = corners[c], b = corners[(c + 1) % corners.Length];
				int n = Mathf.RoundToInt(Vector3.Distance(a, b) / WaypointGap);
				for (int i = 0; i < n; i++)
					route.Add((Vector3.Lerp(a, b, (i + 0.5f) / n), b - a));
			}
			return route;
		}

		// A tall trigger across the road (60 m, the road has no edges), facing the driving direction.
		static GameObject Trigger(string name, GameObject parent, Vector3 at, Vector3 direction)
		{
			GameObject go = Obj(name, parent);
			go.transform.position = at;
			go.transform.rotation = Quaternion.LookRotation(direction);
			Add<BoxCollider>(go, "isTrigger", true, "center", new Vector3(0f, 2f, 0f), "size", new Vector3(60f, 4f, 2f));
			return go;
		}

		// The traffic under AIManager: one AI car for each spawnpoint of the spawners.
		static void Traffic(GameObject race)
		{
			GameObject go = Obj("AIManager", race);
			Array slots = Slots(typeof(AIManager), "OvertakeAI", 4);
			IList cars = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(slots.GetType().GetElementType()), slots);
			Material[] paints = { new Material { name = "AI0" }, new Material { name = "AI1" } };
			// The AIs race at the first car level's top speed; they steer for the corner ahead (the tracker turns their target along the route)
			// and take it no slower than half that speed, which keeps them in the full-lock cornering of VehicleAIControl.
			float topSpeed = Data.Asset<VehicleDB>().vehicleLevelSpecs[0].maxSpeed;
			for (int i = 0; i < 4; i++)
			{
				GameObject ai = Car(Obj("AI" + i, go), "AI", Layers.aiRefreshLayer, paints[0]);
				Add<VehicleAIControl>(ai, "detectCollision", (LayerMask)((1 << Layers.aiLayer) | (1 << Layers.playerLayer)), "m_BrakeCondition", "TargetDirectionDifference", "m_CautiousSpeedFactor", 0.5f);
				Add<WaypointProgressTracker>(ai, "target", Obj("Target", ai).transform);
				Add<VehicleController>(ai, "maxSpeed", topSpeed);
			}
			Add<AIManager>(go, "toplamAISayisi", 4, "ayniAndaKacAktif", 4, "kacFarkliAI", 2, "aiVehicles", cars,
				"qualitySettings", new[] { new QualitySetting { graphicQuality = GraphicQuality.LOW, materials = paints }, new QualitySetting { graphicQuality = GraphicQuality.NORMAL, materials = paints, shadowActive = true } });
		}

		// VehicleDB's player prefab (filled by an editor script in the project) and the motor curves of the level specs.
		static void PlayerCar(Vehicle v, VehicleDB db)
		{
			foreach (VehicleLevelSpec spec in db.vehicleLevelSpecs.Concat(new[] { v.currentSpec.technicSpec, v.defaultSpecs.technicSpec }).Concat(v.upgrades.Select(u => u.technicSpec)))
				if (spec.motorCurve.length == 0)
					spec.motorCurve.keys = MotorCurve();
			if (v.playerPrefab)
				return;
			GameObject car = Car(EngineLoop.CreatePrefab(v.vehicleId), "Player", Layers.playerLayer, v.defaultMaterial);
			v.playerPrefab = car;
			Add<ObjectRecorder>(car);
			Add<ObjectReplayer>(car);
			Add<IntroRecorder>(car);
			Add<IntroReplayer>(car);
			Add<SetVehicleStyle>(car);
			// CameraSettings' bones: front view, look back, the follow target, cockpit, interior, static shadow.
			string[] bones = { "FrontViewPos", "BackViewPos", "DriverFrontPos", "CocpitCamPos", "Interior", "Static" };
			float[] z = { 1f, 3f, 0f, 0.2f, 0f, 0f };
			for (int i = 0; i < bones.Length; i++)
			{
				Transform bone = Obj(bones[i], car).transform;
				bone.localPosition = new Vector3(0f, 1.2f, z[i]);
				bone.localRotation = Quaternion.Euler(0f, i == 1 ? 180f : 0f, 0f);
			}
		}

		// Six gears: the torque falls as the speed nears the top speed.
		static Keyframe[] MotorCurve()
		{
			return new[] { new Keyframe(0f, 1f), new Keyframe(0.2f, 0.9f), new Keyframe(0.4f, 0.8f), new Keyframe(0.6f, 0.65f), new Keyframe(0.8f, 0.5f), new Keyframe(1f, 0.3f) };
		}

		// New elements of a script's private serializable class, as the editor makes them for an array or list field.
		static Array Slots(Type owner, string type, int n)
		{
			Type slot = owner.GetNestedType(type, System.Reflection.BindingFlags.NonPublic);
			Array slots = Array.CreateInstance(slot, n);
			for (int i = 0; i < n; i++)
				slots.SetValue(Activator.CreateInstance(slot), i);
			return slots;
		}

		// A car on four wheels: body collider, centre of mass, body mesh (kasa), glass, FX, stop lights, and the driving scripts.
		static GameObject Car(GameObject car, string tag, int layer, Material paint)
		{
			car.tag = tag;
			Add<Rigidbody>(car).mass = 1200f;
			GameObject body = Obj("Collider", car);
			body.layer = layer;
			Add<BoxCollider>(body, "center", new Vector3(0f, 0.9f, 0f), "size", new Vector3(1.8f, 0.8f, 4.2f));
			Add<MeshRenderer>(Obj("kasa", car)).sharedMaterial = paint;
			Add<MeshRenderer>(Obj("glass", car)).sharedMaterial = new Material { name = "glass" };
			Add<MeshRenderer>(Obj("FX", car, false)).sharedMaterial = new Material { name = "FX" };
			GameObject flares = Obj("LensFlare", car);
			foreach (string side in new[] { "1", "2" })
				Add<MeshRenderer>(Obj("Body", Obj(side, flares))).sharedMaterial = new Material { name = "Stop" + side };
			Wheel[] wheels = new Wheel[4];
			for (int i = 0; i < 4; i++)
			{
				GameObject wheel = Obj("Wheel" + i, car);
				wheel.transform.localPosition = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0.35f, i < 2 ? 1.3f : -1.3f);
				wheels[i] = new Wheel { wheelCollider = Add<WheelCollider>(wheel, "radius", 0.35f, "suspensionDistance", 0.2f), wheelMeshTransform = Obj("Mesh" + i, car).transform };
			}
			GameObject com = Obj("COM", car);
			com.transform.localPosition = new Vector3(0f, 0.5f, 0f);
			Add<VehicleController>(car, "com", com.transform, "wheels", wheels, "easyCtrlSteerAngle", 15f, "steerCurve", AnimationCurve.Linear(0f, 1f, 1f, 0.7f),
				"motorCurve", new AnimationCurve(MotorCurve()), "maxSpeed", 60f);
			Add<TrackingCarInfo>(car);
			Add<VehicleVisualsFX>(car);
			Add<VehicleTireEffects>(car);
			Array gears = Slots(typeof(VehicleAudioController), "GearValue", 3);
			foreach (object gear in gears)
				Set(gear, "start", 0f, "end", 1f);
			Add<VehicleAudioController>(car, "engineSoundPath", "event:/Engine", "crashValues", new[] { 10f, 20f, 30f }, "gearValues", gears,
				"engineCurve", new AnimationCurve(Enumerable.Range(0, 10).Select(k => new Keyframe(k / 9f, k / 9f)).ToArray()));
			return car;
		}

		// The race HUD prefab (CachedComponents.levelPrefabs): LevelUIs, the windows it shows and the top message banner.
		static GameObject Hud()
		{
			GameObject hud = EngineLoop.CreatePrefab("LevelUI");
			GameObject intro = Obj("Intro", hud);
			Add<UIPanel>(intro);

			GameObject ingame = Obj("Ingame", hud, false);
			Add<CountDownTimerUI>(Label("Timer", ingame, "").gameObject);
			Add<LapsTextUI>(Label("Laps", ingame, "").gameObject);
			Add<InGameLabels>(ingame, "posText", Label("Position", ingame, ""), "unit", true, "distanceText", Label("Distance", ingame, ""), "totalPosText", Label("Racers", ingame, ""));
			// The speed meter following the car (the follow view) and the fixed one (the other views).
			GameObject[] meters = { Obj("FixedSpeedMeter", ingame), Obj("SpeedMeter", ingame) };
			foreach (GameObject speed in meters)
			{
				Add<UIWidget>(speed);
				Add<SpeedMeterUI>(speed, "filledSprite", Sprite("Fill", speed), "speedLabel", Label("Speed", speed, ""));
			}
			Add<ChooseSpeedMeter>(ingame, "fixedSpeedMeter", meters[0], "followingSpeedMeter", meters[1]);
			GameObject drift = Obj("Drift", ingame);
			Add<UIWidget>(drift);
			Add<DriftPanelUI>(drift, "currentDriftPoints", Label("Points", drift, ""), "currentDriftPoints2", Label("Points2", drift, ""), "totalDriftPoints", Label("Total", drift, ""),
				"driftCounterFill", Sprite("Fill", drift), "driftTitle", Label("Title", drift, ""), "bg", Sprite("Bg", drift));
			Add<BestScoreTextUI>(Label("Best", ingame, "").gameObject, "scoreType", ScoreType.Distance);

			GameObject bonus = Obj("BonusHUD", hud, false);
			Add<AlphaTweener>(bonus);
			Add<BonusHUD>(bonus);
			GameObject cones = Label("Cones", bonus, "").gameObject;
			Add<PlayUISound>(cones);
			BonusScoreTextUI duba = Add<BonusScoreTextUI>(cones);

			GameObject messages = Obj("StartMessages", hud);
			StartMessagesUI start = Add<StartMessagesUI>(messages, "activeObj", new[] { Label("GetReady", messages, "GET READY", false).gameObject },
				"showFunc", new EventDelegate[0], "hideFunc", new EventDelegate[0], "hideDelay", 1f);

			GameObject round = Obj("NewRound", hud, false);
			Add<RoundTextUI>(Label("Round", round, "").gameObject);
			GameObject handicap = Obj("Handicap", round, false);
			Add<TimeHandicapUI>(round, "handicapObj", handicap, "secondLabel", Label("Seconds", handicap, ""));
			GameObject lights = Obj("Lights", round, false);
			Add<CounterUI>(lights, "lights", new[] { "3", "2", "1" }.Select(n => Label("Light" + n, lights, n, false).gameObject).ToArray());
			Add<NewRoundContainter>(round, "counter", lights);

			GameObject overtake = Obj("Overtake", hud, false);
			Add<UIWidget>(overtake);
			OvertakedWindow overtaked = Add<OvertakedWindow>(overtake, "ptsLabel", Label("Points", overtake, ""), "comboLabel", Label("Combo", overtake, ""));
			GameObject extended = Obj("ExtendedTime", hud, false);
			Add<UIWidget>(extended);
			ExtendedTimeWindow extendedTime = Add<ExtendedTimeWindow>(extended, "m_timeLabel", Label("Seconds", extended, ""));

			LevelUIs ui = Add<LevelUIs>(hud);
			GameObject timeUp = Obj("TimeUp", hud, false);
			Label("Title", timeUp, "TIME UP");
			GameObject video = Button("WatchVideo", timeUp, "WATCH A VIDEO TO CONTINUE");
			GameObject pay = Button("PayInstead", video, "PAY TO CONTINUE");
			pay.GetComponent<UIButton>().onClick.Add(new EventDelegate(ui, "SwitchToPayment"));
			GameObject purchase = Button("Purchase", timeUp, "CONTINUE");
			GameObject icon = Label("Money", purchase, "$").gameObject;
			Add<TryAgainPriceUI>(purchase, "price", Label("Price", purchase, ""), "moneyIcon", icon);
			Add<TryAgainExtraTime>(Label("ExtraTime", purchase, "").gameObject);
			TimeUpWindowUI timeUpUI = Add<TimeUpWindowUI>(timeUp, "watchVideoButton", video, "purchaseButton", purchase, "counter", Add<TryAgainCounter>(Label("Counter", timeUp, "").gameObject));
			video.GetComponent<UIButton>().onClick.Add(new EventDelegate(timeUpUI, "WatchVideo"));
			purchase.GetComponent<UIButton>().onClick.Add(new EventDelegate(timeUpUI, "PurchaseContinue"));

			GameObject results = Obj("Results", hud, false);
			Add<RoundFinishedTitleUI>(Label("Title", results, "").gameObject);
			Add<RoundPosText>(Label("Position", results, "").gameObject);
			Cups(results);
			GameObject next = ResultList(results, null);
			Add<RoundNextButton>(Button("Next", next, "NEXT"));
			Add<GameOverButton>(Button("End", next, "END RACE"));

			GameObject gameOver = Obj("GameOver", hud, false);
			Label("Title", gameOver, "GAME OVER");
			GameObject hiScore = Label("HiScore", gameOver, "", false).gameObject;
			GameObject score = Label("Score", gameOver, "", false).gameObject;
			Add<DecideScoreUI>(gameOver, "hiScoreObj", hiScore, "normalScoreObj", score);
			Add<CountToValue>(hiScore, "label", hiScore.GetComponent<UILabel>());
			Add<CountToValue>(score, "label", score.GetComponent<UILabel>());
			Add<BestScoreTextUI>(Label("Best", gameOver, "").gameObject, "scoreType", ScoreType.Distance);
			Cups(gameOver);
			ResultList(gameOver, Label("Money", gameOver, "", false).gameObject);
			Add<TryAgainButton>(Button("PlayAgain", gameOver, "PLAY AGAIN"), "purchaseWindow", Obj("Purchase", gameOver, false));
			Button("Menu", gameOver, "MENU").GetComponent<UIButton>().onClick.Add(new EventDelegate(() => ModeSelector.Instance.CloseReplay()));

			GameObject pause = Obj("Pause", hud, false);
			Add<UIPanel>(pause);
			GameObject panel = Obj("PausePanel", pause, false);
			Label("Title", panel, "PAUSED");
			OnPauseUI paused = Add<OnPauseUI>(pause, "pausePanel", panel, "tapToPlayPanel", Obj("TapToPlay", pause, false), "optionsPanel", Obj("Options", pause, false));
			GameObject resume = Button("Resume", panel, "RESUME");
			resume.GetComponent<UIButton>().onClick.Add(new EventDelegate(paused, "TapToPlayClicked"));
			resume.GetComponent<UIButton>().onClick.Add(new EventDelegate(ui, "Resume"));
			Button("PauseButton", ingame, "II").GetComponent<UIButton>().onClick.Add(new EventDelegate(ui, "Pause"));
			Button("CameraButton", ingame, "CAM").GetComponent<UIButton>().onClick.Add(new EventDelegate(() => CachedComponents.Instance.vehicleCameraController.ChangeCamera(true)));

			Set(ui, "dubaTextUI", duba, "intro", Add<Intro>(intro), "ingameUI", ingame, "bonusHUD", bonus.GetComponent<BonusHUD>(), "wrongWay", Label("WrongWay", hud, "WRONG WAY!", false).gameObject,
				"startMessages", start, "newRound", round.GetComponent<NewRoundContainter>(), "overtakedWindow", overtaked, "extendedTimeWindow", extendedTime,
				"timeUpWindow", timeUpUI, "resultsWindow", results, "gameOverWindow", gameOver, "pauseWindow", paused);
			TopMessage(hud);
			return hud;
		}

		// The cups won (gold, silver, bronze), each with its count.
		static void Cups(GameObject window)
		{
			GameObject go = Obj("Cups", window);
			Add<UIGrid>(go);
			Array cups = Slots(typeof(CupsUI), "Cup", 3);
			string[] names = { "Gold", "Silver", "Bronze" };
			for (int i = 0; i < 3; i++)
			{
				GameObject obj = Sprite(names[i], go, false).gameObject;
				Set(cups.GetValue(i), "obj", obj, "count", Label("Count", obj, ""));
			}
			Add<CupsUI>(go, "cups", cups);
		}

		// The rows of the results (ResultListUI) with the total points, the cup or flag and, on game over, the money; returns the list.
		static GameObject ResultList(GameObject window, GameObject money)
		{
			GameObject go = Obj("List", window);
			GameObject rows = Obj("Rows", go);
			Add<UIScrollView>(rows);
			Add<UIGrid>(Obj("Grid", rows));
			GameObject row = EngineLoop.CreatePrefab("Row");
			GameObject content = Obj("Content", row);
			UILabel pts = Label("Pts", content, "");
			Add<ResultNodeUI>(content, "title", Label("Title", content, ""), "score", Label("Score", content, ""), "pts", Add<CountToValue>(pts.gameObject, "label", pts));
			GameObject total = Label("TotalPts", go, "", false).gameObject;
			Add<CountToValue>(total, "label", total.GetComponent<UILabel>());
			Add<ScaleTweener>(total);
			if (money != null)
			{
				money.transform.SetParent(go.transform, false);
				Add<CountToValue>(money, "label", money.GetComponent<UILabel>());
				Add<ScaleTweener>(money);
			}
			GameObject counter = Label("NextRoundIn", go, "", false).gameObject;
			if (money == null)
				Add<RoundFinishedCounterUI>(counter, "timer", 9f);
			GameObject cupAndFlag = Obj("CupAndFlag", go);
			Add<ResultListUI>(go, "scrollArea", Sprite("Frame", go, false).gameObject, "resultNode", row, "totalMoney", money, "totalPts", total, "cup", Label("Cup", cupAndFlag, "CUP", false).gameObject,
				"flag", Label("Flag", cupAndFlag, "FLAG", false).gameObject, "roundWillStartCounter", money == null ? counter : null);
			return go;
		}
	}
}
