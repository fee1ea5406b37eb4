// Stand-in for UnityEngine's Application, Screen, Debug, Random and PlayerPrefs (the engine is not available here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				// Unity gives a per-platform folder for the app; here it is EPOCH_DATA, or else
				// userdata under the working directory, created on each read.
				var env = Environment.GetEnvironmentVariable("EPOCH_DATA");
				var dir = string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "userdata") : env;
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static bool isPlaying => true;
		public static bool isEditor => false;
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static string identifier => "com.example.epoch";
		public static string version => "1.0";
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; } = true;
		public static event Action<string, string, LogType> logMessageReceived;

		public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
		public static void Quit()
		{
			if (EngineLoop.Quit) return;
			EngineLoop.Quit = true;
			EngineLoop.SendToAll("OnApplicationQuit");
		}
		internal static void Report(string message, string stack, LogType type) => logMessageReceived?.Invoke(message, stack, type);
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static float dpi => 96f;
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; }
		public static Resolution currentResolution => new Resolution { width = width, height = height };
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Debug
	{
		static void Write(LogType type, object message, string stack = "")
		{
			var text = message?.ToString() ?? "Null";
			if (type == LogType.Log) Console.WriteLine(text);
			else Console.Error.WriteLine(type + ": " + text);
			Application.Report(text, stack, type);
		}
		public static void Log(object message) => Write(LogType.Log, message);
		public static void Log(object message, Object context) => Write(LogType.Log, message);
		public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
		public static void LogWarning(object message) => Write(LogType.Warning, message);
		public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
		public static void LogError(object message) => Write(LogType.Error, message);
		public static void LogError(object message, Object context) => Write(LogType.Error, message);
		public static void LogException(Exception exception) => LogException(exception, null);
		public static void LogException(Exception exception, Object context)
		{
			var stack = string.Join("\n", (exception.StackTrace ?? "").Split('\n').TakeWhile(l => !l.Contains("System.Reflection.") && !l.Contains("InvokeStub_")));
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + (Object.IsNull(context) ? "" : " (in " + context.name + ")") + "\n" + stack, stack);
		}
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed gives the same sequence on every run until InitState is called; Unity
		/// seeds its generator differently on each start.
		/// </summary>
		static System.Random rng = new System.Random(12345);
		public static void InitState(int seed) => rng = new System.Random(seed);
		public static float value => (float)rng.NextDouble();
		/// <summary>
		/// NextDouble is below 1, so max itself is never returned, whereas Unity's float Range
		/// includes max.
		/// </summary>
		public static float Range(float min, float max) => min + (max - min) * (float)rng.NextDouble();
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f), a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(1f - z * z);
				return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), z);
			}
		}
		public static Vector3 insideUnitSphere => onUnitSphere * Mathf.Pow(value, 1f / 3f);
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		static Dictionary<string, object> Data
		{
			get
			{
				if (data == null)
				{
					try { data = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) : null; }
					catch (Exception e) { Debug.LogWarning("PlayerPrefs: cannot read " + FilePath + ": " + e.Message); }
					data ??= new Dictionary<string, object>();
				}
				return data;
			}
		}
		internal static void Unload() => data = null;

		static void Set(string key, object value)
		{
			Data[key] = value;
			Save();
		}
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) && (v is long || v is int) ? Convert.ToInt32(v) : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Data.TryGetValue(key, out var v) && (v is double || v is float) ? Convert.ToSingle(v) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static void DeleteKey(string key) { Data.Remove(key); Save(); }
		public static void DeleteAll() { Data.Clear(); Save(); }
		/// <summary>
		/// Every Set, DeleteKey and DeleteAll rewrites the whole file at once; Unity keeps changes
		/// in memory until Save or quit.
		/// </summary>
		public static void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));
	}
}
