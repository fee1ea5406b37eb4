// The player's side: starts the game, runs its frames and carries out typed commands (tap, drag, hold, wait, show, quit).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public static class Player
	{
		public static TextWriter Out = Console.Out;

		// Loads the boot scene and runs frames until it has passed to the menu and the menu has settled.
		public static void Start()
		{
			EngineLoop.Reset();
			Scenes.Register();
			SceneManager.LoadScene(0);
			if (!EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 3000))
				throw new InvalidOperationException("the boot scene did not pass to Menu");
			EngineLoop.RunSeconds(1f);
		}

		// Opens another registered scene, as a build started on it would.
		public static void Load(string scene)
		{
			EngineLoop.Reset();
			Scenes.Register();
			SceneManager.LoadScene(scene);
			EngineLoop.RunSeconds(1f);
		}

		// Carries out one command line; false once the game has quit.
		public static bool Do(string line)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words.Length == 0 ? "" : words[0].ToLowerInvariant())
			{
				case "":
					return true;
				case "tap":
					GameObject go = Find(arg);
					if (go == null)
						Out.WriteLine("error: no active object '" + arg + "'");
					else if (go.GetComponent<UIButton>() is UIButton button && !button.isEnabled)
						Out.WriteLine("note: " + arg + " is disabled, the tap does nothing");
					else
						UICamera.Tap(go);
					return true;
				case "hold":
					return Hold(arg);
				case "drag":
					return Drag(arg);
				case "wait":
					if (Seconds(arg, out float s))
						EngineLoop.RunSeconds(s);
					return true;
				case "show":
					Out.Write(Show());
					return true;
				case "quit":
					Quit();
					return false;
				default:
					Out.WriteLine("error: unknown command '" + words[0] + "' (tap, drag, hold, wait, show, quit)");
					return true;
			}
		}

		static bool Seconds(string text, out float s)
		{
			if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out s) && s >= 0f)
				return true;
			Out.WriteLine("error: '" + text + "' is not a number of seconds");
			return false;
		}

		// hold <key or axis[=value]> <seconds>: a KeyCode name is held down, a button on screen is pressed, anything else is an axis and button.
		static bool Hold(string arg)
		{
			int cut = arg.LastIndexOf(' ');
			if (cut < 0 || !Seconds(arg.Substring(cut + 1), out float s))
			{
				Out.WriteLine("error: hold <key or axis[=value]> <seconds>");
				return true;
			}
			string[] input = arg.Substring(0, cut).Trim().Split('=');
			if (Find(input[0]) is GameObject held && held.GetComponent<UIButton>() != null)
			{
				UICamera.Press(held, true);
				EngineLoop.RunSeconds(s);
				UICamera.Press(held, false);
				return true;
			}
			float value = input.Length > 1 && float.TryParse(input[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 1f;
			bool isKey = Enum.TryParse(input[0], true, out KeyCode key) && !int.TryParse(input[0], out _);
			Feed(isKey, key, input[0], value, true);
			EngineLoop.RunSeconds(s);
			Feed(isKey, key, input[0], value, false);
			return true;
		}

		// drag <name or path> <dx> <dy>: a finger put on the object, moved by (dx, dy) pixels and lifted.
		static bool Drag(string arg)
		{
			string[] w = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			GameObject go = w.Length > 2 ? Find(string.Join(" ", w.Take(w.Length - 2))) : null;
			if (go == null || !float.TryParse(w[^2], NumberStyles.Float, CultureInfo.InvariantCulture, out float dx) || !float.TryParse(w[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float dy))
			{
				Out.WriteLine("error: drag <active object> <dx> <dy>");
				return true;
			}
			UICamera.Press(go, true);
			UICamera.Drag(go, new Vector2(dx, dy));
			EngineLoop.Step();
			UICamera.Press(go, false);
			return true;
		}

		static void Feed(bool isKey, KeyCode key, string axis, float value, bool down)
		{
			if (isKey)
				Input.SetKey(key, down);
			else
			{
				Input.SetAxis(axis, down ? value : 0f);
				Input.SetButton(axis, down);
			}
		}

		// Unity's quit: the scripts get OnApplicationPause(true), then OnApplicationQuit.
		public static void Quit()
		{
			foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
				go.SendMessage("OnApplicationPause", true, SendMessageOptions.DontRequireReceiver);
			Application.Quit();
		}

		static string PathOf(GameObject go)
		{
			return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
		}

		// Below the scene's root objects, the path a player reads in show and types in tap.
		static string Short(GameObject go)
		{
			string path = PathOf(go);
			int cut = path.IndexOf('/');
			return cut < 0 ? path : path.Substring(cut + 1);
		}

		// An active object by its full path, the end of its path, or its name; name#n is the n-th of the objects so named, in show's order.
		public static GameObject Find(string name)
		{
			GameObject[] all = UnityEngine.Object.FindObjectsOfType<GameObject>();
			name = name.Trim('/');
			int cut = name.LastIndexOf('#');
			if (cut > 0 && int.TryParse(name.Substring(cut + 1), out int n))
				return all.Where(g => ("/" + PathOf(g)).EndsWith("/" + name.Substring(0, cut))).ElementAtOrDefault(n - 1);
			return all.FirstOrDefault(g => PathOf(g) == name) ?? all.FirstOrDefault(g => PathOf(g).EndsWith("/" + name)) ?? all.FirstOrDefault(g => g.name == name);
		}

		// A faded-out panel (a window closing) is not seen, though still active.
		static bool Seen(GameObject go)
		{
			return go.GetComponentsInParent<UIPanel>().All(p => p.alpha > 0.01f);
		}

		public static string Show()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("scene: " + SceneManager.GetActiveScene().name);
			if (LevelManager.Instance != null)
				sb.AppendLine("race: " + LevelManager.Instance.levelState + (Time.timeScale == 0f ? " (paused)" : ""));
			if (GameObject.FindGameObjectWithTag("Player") is GameObject car && car.GetComponent<VehicleController>() is VehicleController vehicle)
				sb.AppendLine("car: at " + car.transform.position.x.ToString("0", CultureInfo.InvariantCulture) + ", " + car.transform.position.z.ToString("0", CultureInfo.InvariantCulture) + ", " + Mathf.RoundToInt(vehicle.currentSpeedKMH) + " km/h");
			if (ReplayLevelManager.Instance != null)
				sb.AppendLine("replay: " + ReplayLevelManager.Instance.replayState + ", camera " + ReplayLevelManager.Instance.currentCamMode + ": " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Camera>().Select(c => Short(c.gameObject))));
			WindowUI[] windows = UnityEngine.Object.FindObjectsOfType<WindowUI>().Where(w => Seen(w.gameObject)).ToArray();
			sb.AppendLine("windows: " + string.Join(", ", windows.Select(w => Short(w.gameObject) + (w.window != null && !string.IsNullOrEmpty(w.window.titleLocalizeKey) ? " \"" + w.window.titleLocalizeKey + "\"" : ""))));
			sb.AppendLine("labels:");
			foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.enabled && l.text != "" && Seen(l.gameObject)))
				sb.AppendLine("  " + Short(label.gameObject) + ": " + label.text.Replace("\n", " / "));
			UIButton[] buttons = UnityEngine.Object.FindObjectsOfType<UIButton>().Where(b => Seen(b.gameObject)).ToArray();
			sb.AppendLine("buttons: " + string.Join(", ", buttons.Select(b => Short(b.gameObject) + (b.isEnabled ? "" : " (disabled)"))));
			return sb.ToString();
		}
	}
}
