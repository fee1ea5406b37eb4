// The Menu scene's track list, the garage's upgrade and paint panels, and the loading screen shown as a race loads.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static partial class Scenes
	{
		// The chosen mode's tracks, a node each (CreateNodeList); a node makes the race and opens the garage.
		static MenuTree Tracks(GameObject root, GameObject header, WindowUI garage)
		{
			MenuTree tracks = Window("Tracks", root, header, "SELECT TRACK");
			GameObject node = EngineLoop.CreatePrefab("Track");
			Add<CreatedListNode>(node);
			GameObject select = Sprite("Select", node, false).gameObject;
			Add<UIButton>(select);
			Add<TrackNode>(select, "windowUI", garage, "title", Label("Name", select, ""), "km", Label("Km", select, ""), "laps", Label("Laps", select, ""),
				"time", Label("Time", select, ""), "icon", Sprite("Icon", select));
			Add<UIGrid>(Obj("Grid", tracks.gameObject));
			Add<CreateNodeList>(tracks.gameObject, "prefab", node, "nodeType", CreateNodeList.NodeType.Track, "reCreate", true);
			return tracks;
		}

		// The upgrade preview: the next level, its price, accept and cancel.
		static GameObject Upgrade(GameObject panel)
		{
			GameObject go = Obj("Upgrade", panel, false);
			Add<GarageVehicleUpgradeInfo>(go, "nextLevelNum", Label("NextLevel", go, ""));
			GameObject accept = Button("Accept", go, "ACCEPT");
			Add<GarageAcceptUpgradeButton>(accept, "priceLabel", Label("Price", accept, ""));
			Add<GarageCancelUpgradeButton>(Button("Cancel", go, "CANCEL"));
			return go;
		}

		// The paint panel (opened from the default panel): a button per colour and sticker, the paint button with its price, cancel.
		static GameObject Paint(GameObject panel, GameObject info)
		{
			Add<GarageOpenPaintPanelButton>(Button("PaintButton", info, "PAINT"));
			GameObject go = Obj("Paint", panel, false);
			GameObject apply = Button("Apply", go, "PAINT");
			Add<GaragePaintButton>(apply);
			GameObject price = Obj("Price", apply);
			Add<GarageCancelPaintButton>(Button("Cancel", go, "CANCEL"));
			Add<GaragePaintList>(go, "colorGrid", Add<UIGrid>(Obj("Colors", go)), "paintButtonText", apply.GetComponentInChildren<UILabel>(true), "priceObj", price,
				"paintButton", apply.GetComponent<UIButton>(), "priceLabel", Label("Value", price, ""), "cashIcon", Label("Cash", price, "MONEY").gameObject,
				"coinIcon", Label("Coin", price, "GOLD").gameObject, "colorPrefab", PaintStyle("Color"), "stylePrefab", PaintStyle("Sticker"));
			return go;
		}

		// A colour or sticker button; its stroke marks the chosen one.
		static GameObject PaintStyle(string name)
		{
			GameObject go = EngineLoop.CreatePrefab(name);
			Add<UISprite>(go);
			Add<UIButton>(go);
			Add<GaragePaintStyleButton>(go, "stroke", Sprite("Stroke", go, false).gameObject);
			return go;
		}

		// Over the menu while the race loads (outside the garage panel, which it turns off): the mode's picture and the player's totals in it.
		static GameObject LevelLoading(GameObject root, GameObject garageScene)
		{
			GameObject go = Obj("Loading", root, false);
			LevelLoading loading = Add<LevelLoading>(go, "garageObj", garageScene, "modeBg", Add<UITexture>(Obj("ModeBg", go)),
				"asphalt", Picture("asphalt"), "rally", Picture("rally"), "offroad", Picture("offroad"));
			foreach (string stat in new[] { "totalCups", "bestDrift", "bestDistance", "totalOvertake" })
				Set(loading, stat, Label(stat, go, ""), stat + "Golge", Label(stat + "Shadow", go, ""));
			return go;
		}

		static Texture Picture(string name)
		{
			return new Texture2D(1, 1, TextureFormat.ETC_RGB4, false) { name = name };
		}
	}
}
