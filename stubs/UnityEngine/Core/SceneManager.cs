// Stand-in for UnityEngine.SceneManagement: scenes are registered builder callbacks run on load (the engine is not available here).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene : IEquatable<Scene>
	{
		readonly SceneManager.SceneData d;
		internal Scene(SceneManager.SceneData d) { this.d = d; }
		public string name => d?.name;
		public int buildIndex => d?.buildIndex ?? -1;
		public int handle => d?.handle ?? 0;
		public bool isLoaded => d != null && d.loaded;
		public bool IsValid() => d != null;
		public GameObject[] GetRootGameObjects()
		{
			var sd = d;
			return EngineLoop.objects.Where(g => g.transform.parent == null && !g.isPrefab && g.sceneData == sd).ToArray();
		}
		public static bool operator ==(Scene a, Scene b) => a.d == b.d;
		public static bool operator !=(Scene a, Scene b) => a.d != b.d;
		public bool Equals(Scene o) => d == o.d;
		public override bool Equals(object o) => o is Scene s && Equals(s);
		public override int GetHashCode() => handle;
	}

	public static class SceneManager
	{
		internal sealed class SceneData
		{
			public string name;
			public int buildIndex = -1, handle;
			public bool loaded = true;
		}
		sealed class Entry
		{
			public int index;
			public string name;
			public Action build;
		}

		static readonly List<Entry> registry = new List<Entry>();
		static readonly List<SceneData> loaded = new List<SceneData>();
		static readonly List<(Entry entry, LoadSceneMode mode, AsyncOperation op)> pending = new List<(Entry, LoadSceneMode, AsyncOperation)>();
		static readonly List<Component> deferred = new List<Component>();
		internal static readonly SceneData ddol = new SceneData { name = "DontDestroyOnLoad", handle = -1 };
		static SceneData active, building;
		static int lastHandle;
		internal static double loadTime;
		internal static SceneData current => building ?? active;
		internal static bool Defer(Component c)
		{
			if (building == null) return false;
			deferred.Add(c);
			return true;
		}

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;
		public static int sceneCount => loaded.Count;

		static SceneManager() { Clear(); }
		internal static void Clear()
		{
			loaded.Clear();
			pending.Clear();
			deferred.Clear();
			sceneLoaded = null;
			sceneUnloaded = null;
			building = null;
			active = new SceneData { name = "Untitled", handle = ++lastHandle };
			loaded.Add(active);
			loadTime = 0.0;
		}

		/// <summary>
		/// Scenes exist only once registered here with a build callback, whereas Unity takes them
		/// from the build settings.
		/// </summary>
		public static void Register(int buildIndex, string name, Action build)
		{
			registry.RemoveAll(e => e.index == buildIndex || e.name == name);
			registry.Add(new Entry { index = buildIndex, name = name, build = build });
		}

		public static Scene GetActiveScene() => new Scene(active);

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Load(registry.Find(e => e.index == sceneBuildIndex), "index " + sceneBuildIndex, mode, false);
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Load(Lookup(sceneName), sceneName, mode, false);
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Load(registry.Find(e => e.index == sceneBuildIndex), "index " + sceneBuildIndex, mode, true);
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Load(Lookup(sceneName), sceneName, mode, true);
		static Entry Lookup(string name) => registry.Find(e => e.name == name || name != null && name.EndsWith("/" + e.name));

		static AsyncOperation Load(Entry e, string what, LoadSceneMode mode, bool async)
		{
			if (e == null)
			{
				Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			var op = new AsyncOperation();
			// Outside an engine step a plain LoadScene builds the scene at once, whereas Unity
			// always finishes a LoadScene in the next frame.
			if (!async && !EngineLoop.inStep) { Build(e, mode); op.Finish(); }
			else pending.Add((e, mode, op));
			return op;
		}

		internal static void ProcessPending()
		{
			foreach (var p in pending.ToArray())
			{
				if (!p.op.allowSceneActivation) { p.op.progress = 0.9f; break; }
				pending.Remove(p);
				Build(p.entry, p.mode);
				p.op.Finish();
			}
		}

		static void Build(Entry e, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (var go in EngineLoop.objects.ToArray())
					if (!go.destroyed && go.transform.parent == null && !go.isPrefab && go.sceneData != ddol) EngineLoop.DestroyNow(go);
				var old = loaded.ToArray();
				loaded.Clear();
				foreach (var s in old)
				{
					s.loaded = false;
					Raise(() => sceneUnloaded?.Invoke(new Scene(s)));
				}
			}
			var sd = new SceneData { name = e.name, buildIndex = e.index, handle = ++lastHandle };
			loaded.Add(sd);
			if (mode == LoadSceneMode.Single) { active = sd; loadTime = Time.now; }
			building = sd;
			Raise(e.build);
			building = null;
			var wake = deferred.ToArray();
			deferred.Clear();
			foreach (var c in wake) EngineLoop.Enable(c);
			Raise(() => sceneLoaded?.Invoke(new Scene(sd), mode));
		}

		static void Raise(Action a)
		{
			try { a?.Invoke(); }
			catch (Exception ex) { Debug.LogException(ex); }
		}
	}
}
