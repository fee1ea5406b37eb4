/*
 * Plays menu and garage jobs by tapping, as Host.Player takes the taps, and checks what Show
 * prints, the manager's state and the colour of the car's body. Each test gets a fresh start from
 * the constructor; Tap lets 1.5 s of game time run after each tap, so windows finish opening and
 * fading before the next tap or the printout. Costs are checked against a start of 36000 money:
 * the first upgrade costs 8000 and the second colour 2000.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using TypeReferences;
using UnityEngine.SceneManagement;
using Xunit;
using static Host.Build;

// The menu and garage jobs as a player does them through the start program: taps, and what show prints.
public class MenuGarageTests : GameRun
{
	readonly GameManager gm;

	/// <summary>
	/// Started before each test, so gm is this run's manager and the main menu is up.
	/// </summary>
	public MenuGarageTests()
	{
		Host.Player.Start();
		gm = GameManager.Instance;
	}

	// Taps each in turn, letting the menu settle, and returns what show prints.
	static string Tap(params string[] names)
	{
		foreach (string name in names)
		{
			Host.Player.Do("tap " + name);
			// 1.5 s is more than the dialog fade needs, which the first test shows is over by 0.4
			// s.
			EngineLoop.RunSeconds(1.5f);
		}
		return Host.Player.Show();
	}

	/// <summary>
	/// The shared material colour of the garage model's child kasa: a paint preview or Apply
	/// changes it, and Cancel puts the previous colour back.
	/// </summary>
	Color Body(string vehicleId)
	{
		return gm.GetVehicleById(vehicleId).garageObj.transform.Find("kasa").GetComponent<MeshRenderer>().sharedMaterial.color;
	}

	// Close fades the dialog out; a message that a button's action opens stays open.
	[Fact]
	public void DialogFadesOutOnCloseAndAMessageOpenedByItsButtonStays()
	{
		UIPanel dialog = Host.Player.Find("PopUp").GetComponent<UIPanel>();
		PopUpMsg.Instance.MessageNoButton("NOTICE", "Saved.", string.Empty, false);
		EngineLoop.RunSeconds(0.5f);
		Assert.Equal(1f, dialog.alpha);
		Host.Player.Do("tap PopUp/Close");
		EngineLoop.RunSeconds(0.1f);
		// 0.1 s into the fade the alpha is between full and zero, and by 0.4 s it has reached 0.
		Assert.InRange(dialog.alpha, 0.1f, 0.9f);
		EngineLoop.RunSeconds(0.3f);
		Assert.Equal(0f, dialog.alpha);

		// The positive button's action opens a second message, which has to stay at full alpha
		// instead of being faded out along with the first.
		PopUpMsg.Instance.Message("SURE?", "Delete it?", string.Empty, () => PopUpMsg.Instance.MessageNoButton("DONE", "Deleted.", string.Empty, false), null, false);
		EngineLoop.RunSeconds(0.5f);
		Host.Player.Do("tap PopUp/Positive");
		EngineLoop.RunSeconds(0.5f);
		Assert.Contains("PopUp/Title: DONE", Host.Player.Show());
		Assert.Equal(1f, dialog.alpha);
	}

	// Opened again after another mode was played, the panel shows only the window of the mode now played.
	[Fact]
	public void ModeWindowFollowsTheModeBeingPlayed()
	{
		// The panel is inactive while its windows are wired, so ModeTypeWindow first acts when the
		// test activates it after a mode has been played.
		GameObject panel = Obj("Panel", null, false), offroad = Obj("Offroad", panel), rally = Obj("Rally", panel);
		Add<ModeTypeWindow>(panel, "windows", new AllModeWindows { modeWindows = new[] {
			new ModeWindow { mode = new ClassTypeReference(typeof(Offroad)), window = offroad }, new ModeWindow { mode = new ClassTypeReference(typeof(Rally)), window = rally } } });
		// Plays the first track of mode i; the asserts show that index 1 is Offroad and index 0 is
		// Rally.
		Action<int> play = i =>
		{
			ModeCore core = gm.modeDB.allModes.modes[i].modeCore;
			gm.CreateMode(core);
			gm.CreateNewRegularGame(core.trackInfos[0].trackObj.m_track);
		};
		play(1);
		panel.SetActive(true);
		Assert.True(offroad.activeSelf && !rally.activeSelf);
		panel.SetActive(false);
		play(0);
		panel.SetActive(true);
		Assert.True(rally.activeSelf && !offroad.activeSelf);
	}

	[Fact]
	public void PopupAndWindowsCloseBackToTheMainMenuWithoutABackButton()
	{
		// Options is closed with Close and Challenges with Back; both return to the main menu with
		// no Back label left.
		Assert.Contains("windows: Options \"OPTIONS\"", Tap("OptionsButton"));
		string view = Tap("Close");
		Assert.Contains("windows: MainMenu \"Main Menu\"", view);
		Assert.DoesNotContain("Back/Label", view);
		Assert.Contains("windows: Challenges \"CHALLENGES\"", Tap("ChallengesButton"));
		view = Tap("Back");
		Assert.Contains("windows: MainMenu \"Main Menu\"", view);
		Assert.DoesNotContain("Back/Label", view);
	}

	[Fact]
	public void TrackListShowsTheModesTracksAndATapMakesItsRace()
	{
		// Rally's track 1 is 5.8 km long with 2 laps, and its 75 s countdown prints as 01'15.000.
		string view = Tap("PlayButton", "RALLY");
		Assert.Contains("Tracks/Grid/0 Track/Select/Name: Forest Trail", view);
		Assert.Contains("Tracks/Grid/1 Track/Select/Km: 5.8 KM", view);
		Assert.Contains("Tracks/Grid/1 Track/Select/Laps: 2", view);
		Assert.Contains("Tracks/Grid/1 Track/Select/Time: 01'15.000", view);

		// Tapping the track opens the garage and sets up Rally on Desert with 2 laps, a 75 s
		// countdown, a 25 s bonus stage and the five missions in the asserted order.
		view = Tap("1 Track/Select");
		Assert.Contains("windows: Garage \"GARAGE\"", view);
		Assert.IsType<Rally>(gm.mode);
		Assert.Equal(("Desert", 2, 75f, 25f), (gm.levelTrackName, gm.levelLaps, gm.levelCountDownTimer, gm.bonusStageTimer));
		Assert.Equal(new[] { MissionType.Distance, MissionType.Survival, MissionType.Overtake, MissionType.Classic, MissionType.TimeTrial }, gm.missions.Select(m => m.missionType));
	}

	[Fact]
	public void CarSpinsTheWayItIsDragged()
	{
		Tap("GarageButton");
		Transform turntable = Host.Player.Find("Turntable").transform;
		float before = turntable.localEulerAngles.y;
		EngineLoop.RunSeconds(0.2f);
		// Left alone, the turntable's angle grows; DeltaAngle allows for the wrap at 360.
		Assert.True(Mathf.DeltaAngle(before, turntable.localEulerAngles.y) > 0f);

		before = turntable.localEulerAngles.y;
		// Dragging 100 to the right turns it the other way, by more than a degree.
		Host.Player.Do("drag SpinArea 100 0");
		Assert.True(Mathf.DeltaAngle(before, turntable.localEulerAngles.y) < -1f);
	}

	[Fact]
	public void UpgradePreviewShowsTheNextLevelCancelKeepsItAcceptPaysIt()
	{
		Tap("GarageButton");
		string view = Tap("UpgradeButton");
		// The preview shows level 2 with engine 50 while the car is still level 1 with engine 40;
		// Cancel pays nothing and leaves lastUpgradeInd at -1, and Accept takes 8000 from 36000.
		Assert.Contains("Garage/Upgrade/NextLevel: 2", view);
		Assert.Contains("Garage/Upgrade/Accept/Price: 8,000", view);
		Assert.Contains("Garage/Specs/engine/Value: 50", view);

		view = Tap("Cancel");
		Assert.Contains("Garage/Default/Level: 1", view);
		Assert.Contains("Garage/Specs/engine/Value: 40", view);
		Assert.Equal((36000, -1), (gm.finance.money, gm.GetUserCurrentVehicle().lastUpgradeInd));

		view = Tap("UpgradeButton", "Accept");
		Assert.Contains("Garage/Default/Level: 2", view);
		Assert.Contains("Garage/Specs/engine/Value: 50", view);
		Assert.Equal((28000, 0), (gm.finance.money, gm.GetUserCurrentVehicle().lastUpgradeInd));
	}

	[Fact]
	public void UpgradeIsRefusedOnShortFunds()
	{
		// One short of the 8000 upgrade: the refusal appears in the top message, and neither money
		// nor level changes.
		gm.finance.money = 7999;
		Tap("GarageButton", "UpgradeButton");
		string view = Tap("Accept");
		Assert.Contains("TopMessage/Description: Insufficient funds", view);
		Assert.Contains("Garage/Default/Level: 1", view);
		Assert.Equal((7999, -1), (gm.finance.money, gm.GetUserCurrentVehicle().lastUpgradeInd));
	}

	[Fact]
	public void PaintPreviewsCancelRestoresAndPaintPaysForANewStyle()
	{
		Vehicle subaru = gm.GetVehicleById("SubaruXV");
		// Color(Clone)#2 is colours index 1, and previewing it paints the body before anything is
		// paid.
		string view = Tap("GarageButton", "PaintButton", "Color(Clone)#2");
		Assert.Equal(subaru.colors[1].color, Body("SubaruXV"));
		Assert.Contains("Garage/Paint/Apply/Price/Value: 2,000", view);
		Assert.Contains("Garage/Paint/Apply/Price/Cash: MONEY", view);

		Tap("Cancel");
		Assert.Equal(subaru.colors[0].color, Body("SubaruXV"));

		// Applying takes 2000 from 36000 and sets the style to colour 1.
		view = Tap("PaintButton", "Color(Clone)#2", "Apply");
		Assert.Contains("Wallet/Money: 34,000", view);
		UserVehicle car = gm.GetUserCurrentVehicle();
		Assert.Equal((VehiclePaintStyle.Color, 1), (car.currentPaintStyle, car.currentStyleId));
		Assert.Equal(subaru.colors[1].color, Body("SubaruXV"));
	}

	[Fact]
	public void OwnedStyleAppliesFreeAndAnUnaffordableOneIsRefused()
	{
		VehicleColor red = gm.GetVehicleById("SubaruXV").colors[1];
		// Bought beforehand and then switched back to colour 0, so choosing colour 1 again shows
		// no price and Apply leaves money at 34000.
		Assert.True(gm.BuyVehiclePaintStyle(VehiclePaintStyle.Color, 1, red.price, red.priceType, "SubaruXV"));
		gm.SetVehiclePaintStyle("SubaruXV", VehiclePaintStyle.Color, 0);
		string view = Tap("GarageButton", "PaintButton", "Color(Clone)#2");
		Assert.DoesNotContain("Price/Value", view);
		Tap("Apply");
		Assert.Equal((34000, 1), (gm.finance.money, gm.GetUserCurrentVehicle().currentStyleId));

		// Seven gold does not pay for the second sticker, and the refusal leaves the gold, the
		// colour style and the body colour as they were.
		gm.finance.gold = 7;
		view = Tap("PaintButton", "Sticker(Clone)#2", "Apply");
		Assert.Contains("TopMessage/Description: Insufficient funds", view);
		Assert.Equal((7, VehiclePaintStyle.Color, 1), (gm.finance.gold, gm.GetUserCurrentVehicle().currentPaintStyle, gm.GetUserCurrentVehicle().currentStyleId));
		Assert.Equal(red.color, Body("SubaruXV"));
	}

	[Fact]
	public void SelectAndGoSelectsTheCarShowsTheModeAndLoadsTheTrack()
	{
		// The second car is unlocked first so that Next can select it; SelectAndGo makes it
		// current, shows the Rally loading screen and then loads Desert.
		Assert.True(gm.UnlockVehicle(gm.GetVehicleById("LancerEvo")));
		Tap("PlayButton", "RALLY", "1 Track/Select", "Next");
		Host.Player.Do("tap SelectAndGo");
		EngineLoop.RunSeconds(1f);
		string view = Host.Player.Show();
		Assert.Equal("LancerEvo", gm.vehicleInventory.currentVehicleId);
		Assert.Contains("Loading/totalCups: 0", view);
		Assert.Equal("rally", Host.Player.Find("Loading/ModeBg").GetComponent<UITexture>().mainTexture.name);
		// About 1 s after the tap the loading screen is up, and 1.5 s later the track's scene is
		// active.
		EngineLoop.RunSeconds(1.5f);
		Assert.Equal("Desert", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void SelectAndGoFromTheMainMenusGarageSelectsAnOwnedCarAndOpensTheModes()
	{
		Assert.True(gm.UnlockVehicle(gm.GetVehicleById("LancerEvo")));
		string view = Tap("GarageButton", "Next");
		// In the garage opened from the main menu the paint button is disabled, and SelectAndGo
		// opens mode selection instead of a track.
		Assert.Contains("Garage/Default/PaintButton (disabled)", view);
		view = Tap("SelectAndGo");
		Assert.Equal("LancerEvo", gm.vehicleInventory.currentVehicleId);
		Assert.Contains("windows: Modes \"SELECT MODE\"", view);
		// Back returns to the garage with the chosen car shown and no button left disabled.
		view = Tap("Back");
		Assert.Contains("Garage/Default/Name: Mitsubishi Lancer Evo", view);
		Assert.DoesNotContain("(disabled)", view);
	}

	[Fact]
	public void WalletLabelsFollowEachChange()
	{
		// 36000 + 500 and 20 - 5, with the money printed using a thousands separator.
		gm.UpdateMoney(500, PriceType.Money, Operation.Add);
		gm.UpdateMoney(5, PriceType.Gold, Operation.Sub);
		EngineLoop.RunSeconds(1f);
		string view = Host.Player.Show();
		Assert.Contains("Wallet/Money: 36,500", view);
		Assert.Contains("Wallet/Gold: 15", view);
	}
}
