// The garage (UI panel and turntable scene) and the top message banner of the Menu scene and the race HUD.
using System;
using System.Reflection;
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static partial class Scenes
	{
		// Returns the window that opens the garage: its panel and its scene on, the menu background off.
		// Opened from the main menu (no mode), SELECT & GO selects the car and goes on to the modes.
		static WindowUI Garage(GameObject root, GameObject bg, WindowUI modes)
		{
			GameObject panel = Obj("Garage", root, false);
			GameObject scene = Obj("GarageScene", null, false);
			GameObject cam = Obj("Camera", scene);
			cam.tag = "MainCamera";
			Add<Camera>(cam);
			GameObject turntable = Obj("Turntable", scene);
			Add<SpinGarage>(turntable, "autoRotate", true);
			Add<GarageBase>(turntable, "vehiclesContainer", turntable.transform);
			Add<SpinGarageArea>(Obj("SpinArea", panel));

			GameObject info = Obj("Default", panel, false);
			Add<GaragePrevNextButton>(Button("Prev", info, "<"), "action", "Prev");
			Add<GaragePrevNextButton>(Button("Next", info, ">"), "action", "Next");
			GameObject upgrade = Button("UpgradeButton", info, "UPGRADE");
			Add<GarageUpgradeVehicleButton>(upgrade);
			GameObject price = Obj("Price", info);
			Label("Value", price, "");
			Add<GarageVehicleDefaultInfo>(info, "vehicleName", Label("Name", info, ""), "levelNum", Label("Level", info, ""), "upgradeButton", upgrade, "price", price);
			GameObject action = Obj("Action", info);
			GameObject unlock = Button("Unlock", action, "UNLOCK");
			Add<GarageUnlockButton>(unlock);
			GameObject go = Button("SelectAndGo", action, "SELECT & GO");
			Add<SelectAndGoButton>(go, "windowUI", modes);
			Add<GarageSelectActionButton>(action, "unlockButton", unlock, "selectAndGoButton", go);

			GameObject specs = Obj("Specs", panel, false);
			GarageVehicleSpecs bars = Add<GarageVehicleSpecs>(specs);
			foreach (string name in new[] { "engine", "torque", "tire", "chasis" })
			{
				FieldInfo f = typeof(GarageVehicleSpecs).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
				object style = Activator.CreateInstance(f.FieldType, true);
				GameObject bar = Obj(name, specs);
				Label("Name", bar, name.ToUpperInvariant());
				Set(style, "defaultFill", Sprite("Fill", bar), "upgradeFill", Sprite("UpgradeFill", bar), "specVal", Label("Value", bar, ""));
				f.SetValue(bars, style);
			}
			Add<GarageUIManager>(panel, "loadingScreen", LevelLoading(root, scene), "defaultVisual", info, "upgradeVisual", Upgrade(panel),
				"paintVisual", Paint(panel, info), "specs", bars);

			WindowUI window = Add<WindowUI>(panel);
			window.window = new MenuWindow { objsToActive = new[] { panel, scene }, objsToDeactive = new[] { bg }, titleLocalizeKey = "GARAGE" };
			return window;
		}

		// The banner for errors, news and achievements: always active (it keeps TopMsgUI.Instance), faded out until a message comes.
		static void TopMessage(GameObject root)
		{
			GameObject go = Obj("TopMessage", root);
			Add<UIPanel>(go).alpha = 0f;
			GameObject achievement = Obj("Achievement", go, false);
			Add<TopMsgUI>(go, "errorObj", Sprite("Error", go, false).gameObject, "infoObj", Sprite("Info", go, false).gameObject, "achievementObj", achievement,
				"achievementIcon", Sprite("Icon", achievement), "title", Label("Title", go, ""), "description", Label("Description", go, ""), "topAnchor", Obj("TopAnchor", root).transform);
			go.transform.localPosition = new Vector3(0f, 700f, 0f);
		}
	}
}
