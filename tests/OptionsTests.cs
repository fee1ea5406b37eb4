/*
 * Tests that options changed in the options popup are saved and applied. Each test changes
 * settings, boots again on the same saved data through StartWithOptions, then checks gm.options
 * and the popup's controls. Some tests then build race objects by hand with Obj and Add from
 * Host.Build to see that the components apply the options. Others drive a full race from the menu
 * with Player.Do scripts. Dispose restores English and a 1280x720 windowed screen, because both
 * settings are global.
 */
using System;
using System.IO;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static Host.Build;

public class OptionsTests : GameRun
{
	public override void Dispose()
	{
		Localization.language = "English";
		Screen.SetResolution(1280, 720, false);
		base.Dispose();
	}

	// Boots (again, on the same saved data) to the menu and opens the options popup.
	static GameManager StartWithOptions()
	{
		Host.Player.Start();
		Tap("OptionsButton");
		EngineLoop.RunSeconds(1f);
		return GameManager.Instance;
	}

	static void Tap(string path)
	{
		// Asserting the result makes a missing control fail at the tap itself, not at a later
		// check.
		Assert.True(Host.Player.Do("tap " + path));
	}

	static T Control<T>(string path) where T : Component
	{
		return Host.Player.Find(path).GetComponent<T>();
	}

	// The race's camera rig, its player car and its speed meters, as LevelManager leaves them, without the track.
	static VehicleCamera RaceCamera(out GameObject fixedMeter, out GameObject followingMeter, out GameObject shadow)
	{
		// The car and CachedComponents are created inactive, and CachedComponents.Instance is set
		// by hand, so the camera finds the car's visual and tire effects through it.
		GameObject car = Obj("Car", null, false);
		CachedComponents.Instance = Add<CachedComponents>(Obj("CachedComponents", null, false));
		CachedComponents.Instance.vehicleFx = Add<VehicleVisualsFX>(car);
		CachedComponents.Instance.vehicleTireFX = Add<VehicleTireEffects>(car);
		shadow = Obj("StaticShadow", car);
		GameObject rig = Obj("CameraRig");
		Add<PivotVibration>(Obj("Pivot", rig));
		// The camera settings carry the static shadow object, and
		// CameraViewsWrapBackToTheFollowingView checks that the shadow is active in the following
		// view.
		VehicleCamera camera = Add<VehicleCamera>(rig, "settings", new CameraSettings { staticShadow = shadow });
		// The camera is disabled so it does no per-frame work; the test calls ChangeCamera
		// directly.
		camera.enabled = false;
		// The HUD is activated only after ChooseSpeedMeter has both meters assigned.
		GameObject hud = Obj("SpeedMeter", null, false);
		fixedMeter = Obj("Fixed", hud);
		followingMeter = Obj("Following", hud);
		Add<ChooseSpeedMeter>(hud, "fixedSpeedMeter", fixedMeter, "followingSpeedMeter", followingMeter);
		hud.SetActive(true);
		return camera;
	}

	[Fact]
	public void ControlTypeAndAssistAreKeptAndDriveTheRace()
	{
		StartWithOptions();
		Tap("Controls/Tilt");
		Tap("Assist");
		// The selected control type shows as a disabled button, and one tap on Assist turns assist
		// off.
		Assert.False(Control<UIButton>("Controls/Tilt").isEnabled);

		GameManager gm = StartWithOptions();
		Assert.Equal(ControlType.Tilt, gm.options.ctrlType);
		Assert.False(gm.options.assist);
		Assert.False(Control<UIButton>("Controls/Tilt").isEnabled);
		Assert.True(Control<UIButton>("Controls/Easy").isEnabled);
		// The player's car steers by tilting the device; the racing line stays hidden.
		Add<VehicleController>(Obj("Player", null, false)).StartAuto(false);
		Assert.True(Input.gyro.enabled);
		GameObject line = Obj("RacingLine");
		line.tag = "Assist";
		LevelManager.Instance = Add<LevelManager>(Obj("LevelManager", null, false));
		// The line is tagged Assist, and with assist off SetAssistState hides it.
		Add<CachedComponents>(Obj("CachedComponents", null, false)).SetAssistState();
		Assert.False(line.activeSelf);
	}

	[Fact]
	public void LowQualityAndResolutionAreKeptAndTheRaceDrawsLow()
	{
		GameManager gm = StartWithOptions();
		Tap("Quality/Prev");
		Tap("Resolution/Prev");
		// One Prev step from the default brings quality to level 0 and resolution to MEDIUM, which
		// is two thirds of the original width. For example, an original width of 1920 gives 1280.
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Equal(Mathf.RoundToInt(gm.options.orgScreenSize[0] * 2f / 3f), Screen.width);

		gm = StartWithOptions();
		Assert.Equal(GraphicQuality.LOW, gm.options.graphicQuality);
		Assert.Equal(ScreenResolution.MEDIUM, gm.options.resolution);
		Light sun = Add<Light>(Obj("Sun"));
		sun.shadows = LightShadows.Hard;
		GameObject grass = Obj("Grass");
		// QualityManager receives the sun and the grass object; at low quality the sun loses its
		// shadows and the grass is deactivated within the half second run below.
		Add<QualityManager>(Obj("QualityManager"), "sceneLight", sun, "sceneObjects", new[] { grass });
		Material low = new Material { name = "low" };
		GameObject road = Obj("Road");
		Add<MeshRenderer>(road).sharedMaterial = new Material { name = "road" };
		// MaterialSetter swaps the road's material for its "low" one, and Assert.Same checks that
		// it is that exact instance.
		Add<MaterialSetter>(road, "normal", new Material { name = "normal" }, "low", low);
		EngineLoop.RunSeconds(0.5f);
		Assert.Equal(LightShadows.None, sun.shadows);
		Assert.False(grass.activeSelf);
		Assert.Same(low, road.GetComponent<MeshRenderer>().sharedMaterial);
	}

	[Fact]
	public void ColourEffectsAndDepthOfFieldAreKeptAndTheRaceCameraFollows()
	{
		StartWithOptions();
		// One tap on each toggle leaves colour effects on and depth of field off, as the reboot
		// shows.
		Tap("ColorFx");
		Tap("DOF");

		GameManager gm = StartWithOptions();
		Assert.True(gm.options.colorFx);
		Assert.False(gm.options.dof);
		Assert.True(Host.Player.Find("ColorFx/On").activeSelf);
		// The camera is built inactive with the colour effect disabled, so SetCameraOptions
		// applies the saved options when the camera is activated.
		GameObject camera = Obj("RaceCamera", null, false);
		AmplifyColorEffect colour = Add<AmplifyColorEffect>(camera);
		colour.enabled = false;
		VignetteAndChromaticAberration dof = Add<VignetteAndChromaticAberration>(camera);
		Add<SetCameraOptions>(camera);
		camera.SetActive(true);
		Assert.True(colour.enabled);
		Assert.False(dof.enabled);
		// Tapping DOF while the camera exists switches the effect on at once and also stores it in
		// the options.
		Tap("DOF");
		Assert.True(dof.enabled);
		Assert.True(gm.options.dof);
	}

	// RALLY, the first track and Select & Go, from the menu.
	static void Race()
	{
		// Each step is a Player.Do command and must succeed; the last wait gives the race time to
		// load and start.
		foreach (string line in "tap Options/Close;wait 1;tap PlayButton;wait 1;tap RALLY;wait 2;tap 0 Track/Select;wait 1;tap SelectAndGo;wait 12".Split(';'))
			Assert.True(Host.Player.Do(line));
	}

	[Fact]
	public void QualityColourFxAndCameraViewReachTheTrackAndTheNextRace()
	{
		StartWithOptions();
		Tap("Quality/Prev");
		Tap("ColorFx");
		Race();
		Assert.Equal(LightShadows.None, Control<Light>("Sun").shadows);
		// The track's own objects follow the saved quality: no trees and the low road material.
		Assert.Null(Host.Player.Find("Trees"));
		Assert.Equal("RoadLow", Control<MeshRenderer>("Ground").sharedMaterial.name);
		Assert.True(Control<AmplifyColorEffect>("MainCamera").enabled);
		Assert.NotNull(Host.Player.Find("Ingame/SpeedMeter"));
		// Changing to the front view swaps the HUD's speed meter for the fixed one, and that view
		// is saved for the next race.
		Tap("CameraButton");
		Assert.NotNull(Host.Player.Find("Ingame/FixedSpeedMeter"));

		GameManager gm = StartWithOptions();
		Assert.Equal((int)CamMode.FrontView, gm.options.currentCamInd);
		Race();
		Assert.NotNull(Host.Player.Find("Ingame/FixedSpeedMeter"));
		Assert.Null(Host.Player.Find("Ingame/SpeedMeter"));
	}

	[Fact]
	public void VolumeMusicAndLanguageAreKeptAndTheSoundtrackFollows()
	{
		StartWithOptions();
		AudioSource music = Control<AudioSource>("AudioController/menuSoundtrack");
		Assert.True(music.isPlaying);
		Tap("Volume/Up");
		Tap("Music");
		Tap("Language/Turkish");
		// One Up step gives 0.7, compared to three decimal places; turning music off stops the
		// menu soundtrack.
		Assert.Equal(0.7f, music.volume, 3);
		Assert.False(music.isPlaying);
		Assert.Equal("Turkish", Localization.language);

		// English is set before the reboot so that the reboot has to restore Turkish from the
		// saved options.
		Localization.language = "English";
		GameManager gm = StartWithOptions();
		Assert.Equal("Turkish", Localization.language);
		Assert.Equal(0.7f, gm.options.volume, 3);
		Assert.False(gm.options.music);
		Assert.Equal("Turkish", gm.options.language);
		music = Control<AudioSource>("AudioController/menuSoundtrack");
		Assert.False(music.isPlaying);
		Tap("Music");
		Assert.True(music.isPlaying);
		Assert.Equal(0.7f, music.volume, 3);
	}

	[Fact]
	public void SteppingStopsAtBothEndsWithTheButtonInactive()
	{
		GameManager gm = StartWithOptions();
		// At boot both Next buttons are inactive, and a tap on them leaves NORMAL and HIGH
		// unchanged.
		Assert.False(Control<ChangeGraphicQualityButton>("Quality/Next").isActive);
		Assert.False(Control<ChangeResolutionButton>("Resolution/Next").isActive);
		Tap("Quality/Next");
		Tap("Resolution/Next");
		Assert.Equal(GraphicQuality.NORMAL, gm.options.graphicQuality);
		Assert.Equal(ScreenResolution.HIGH, gm.options.resolution);
		// Three Prev steps go past the lowest value, which shows that stepping stops at LOW.
		for (int i = 0; i < 3; i++)
		{
			Tap("Quality/Prev");
			Tap("Resolution/Prev");
		}
		Assert.Equal(GraphicQuality.LOW, gm.options.graphicQuality);
		Assert.Equal(ScreenResolution.LOW, gm.options.resolution);
		Assert.False(Control<ChangeGraphicQualityButton>("Quality/Prev").isActive);
		Assert.False(Control<ChangeResolutionButton>("Resolution/Prev").isActive);
		Assert.True(Control<ChangeGraphicQualityButton>("Quality/Next").isActive);
		Assert.True(Control<ChangeResolutionButton>("Resolution/Next").isActive);
		// Six Up steps stop at exactly 1.
		for (int i = 0; i < 6; i++)
			Tap("Volume/Up");
		Assert.Equal(1f, gm.options.volume);
	}

	[Fact]
	public void CameraViewsWrapBackToTheFollowingView()
	{
		GameManager gm = StartWithOptions();
		VehicleCamera camera = RaceCamera(out GameObject fixedMeter, out GameObject followingMeter, out GameObject shadow);
		// Two changes wrap from the front view back to the following view; the stored index, the
		// following meter and the shadow all follow.
		Assert.Equal(CamMode.FrontView, camera.ChangeCamera(true));
		Assert.Equal(CamMode.SmoothFollow, camera.ChangeCamera(true));
		Assert.Equal((int)CamMode.SmoothFollow, gm.options.currentCamInd);
		Assert.True(followingMeter.activeSelf);
		Assert.True(shadow.activeSelf);
		Assert.Equal(CamMode.FrontView, camera.ChangeCamera(true));
	}
}
