// The GameManager prefab: AllSettings and the databases read from 002_Epoch/Data through JsonUtility.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class Data
	{
		static string Text(string file)
		{
			return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file));
		}

		public static T Asset<T>() where T : ScriptableObject
		{
			T asset = ScriptableObject.CreateInstance<T>();
			asset.name = typeof(T).Name;
			JsonUtility.FromJsonOverwrite(Text(typeof(T).Name + ".json"), asset);
			return asset;
		}

		public static GameObject GameManagerPrefab()
		{
			AllSettings settings = JsonUtility.FromJson<AllSettings>(Text("Settings.json"));
			AssetsDB a = settings.assets;
			a.vehicleDB = Asset<VehicleDB>();
			a.trackDB = Asset<TrackDB>();
			a.modeDB = Asset<ModeDB>();
			a.achievementsDB = Asset<AchievementsDB>();
			a.leaderboardsDB = Asset<LeaderboardsDB>();
			// The store's coin icons, found by FindAtlasOfSprite.
			a.atlases = new[] { Add<UIAtlas>(EngineLoop.CreatePrefab("StoreAtlas"), "spriteNames", "Coin1 Coin2 Coin3 Coin4".Split(' ').ToList()) };
			LinkModes(a);
			foreach (VehicleObj car in a.vehicleDB.userVehicles)
				Art(car.vehicle);

			GameObject go = EngineLoop.CreatePrefab("GameManager");
			Add<GameManager>(go, "allSettings", settings);
			// The managers that live across scenes with GameManager.
			Add<StoreManager>(go);
			Add<AdManager>(go);
			Add<FirebaseManager>(go);
			Add<FirebaseInviteManager>(go);
			// AudioController finds its sources by field; each is a silent placeholder named after it.
			GameObject audio = Obj("AudioController", go);
			AudioController controller = Add<AudioController>(audio);
			foreach (FieldInfo f in typeof(AudioController).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(AudioSource)))
				f.SetValue(controller, Add<AudioSource>(Obj(f.Name, audio), "clip", new AudioClip { name = f.Name }));
			return go;
		}

		// A car's art: blank materials and a garage model with the parts the scripts look for.
		static void Art(Vehicle v)
		{
			v.defaultMaterial = v.lowMaterial = new Material { name = v.vehicleId };
			foreach (VehicleStyle sticker in v.stickers)
				sticker.mat = sticker.lowMat = new Material { name = sticker.id };
			v.garagePrefab = EngineLoop.CreatePrefab(v.vehicleId);
			Add<SetVehicleStyle>(v.garagePrefab);
			Add<VehicleVisualsFX>(v.garagePrefab);
			foreach (string part in new[] { "kasa", "glass", "FX", "Upgrade" })
				Add<MeshRenderer>(Obj(part, v.garagePrefab, part != "FX")).sharedMaterial = part == "kasa" ? v.defaultMaterial : new Material { name = part };
		}

		// References between assets (a mode's tracks and cars) are written by name: trackObj and vehicleIds.
		static void LinkModes(AssetsDB a)
		{
			JToken modes = JObject.Parse(Text("ModeDB.json"))["allModes"]["modes"];
			for (int i = 0; i < a.modeDB.allModes.modes.Count; i++)
			{
				ModeCore core = a.modeDB.allModes.modes[i].modeCore;
				JToken json = modes[i]["modeCore"];
				core.vehicles = json["vehicleIds"].Select(id => a.vehicleDB.userVehicles.First(v => v.vehicle.vehicleId == (string)id)).ToArray();
				for (int j = 0; j < core.trackInfos.Length; j++)
					core.trackInfos[j].trackObj = a.trackDB.allTracks.tracks.First(t => t.m_track.sceneName == (string)json["trackInfos"][j]["trackObj"]);
			}
		}
	}
}
