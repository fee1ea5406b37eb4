// Stand-in for Unity's player loop and Time: runs frames on a fixed simulated step and sends the script messages (the engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Simulated clocks: each Step adds exactly 0.02 s to unscaled time and 0.02 times timeScale to
	/// scaled time, so unscaledTime and realtimeSinceStartup follow simulated frames, not the wall
	/// clock as in Unity.
	/// </summary>
	public static class Time
	{
		internal static double now, fixedNow, unscaledNow, fixedAccum;
		internal static float frameDelta;
		public static float time => (float)(EngineLoop.inFixed ? fixedNow : now);
		public static float deltaTime => EngineLoop.inFixed ? fixedDeltaTime : frameDelta;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime => (float)fixedNow;
		public static float timeScale { get; set; } = 1f;
		public static float maximumDeltaTime { get; set; } = 1f / 3f;
		public static float unscaledDeltaTime { get; internal set; }
		public static float unscaledTime => (float)unscaledNow;
		public static float realtimeSinceStartup => (float)unscaledNow;
		public static float timeSinceLevelLoad => (float)(now - SceneManager.loadTime);
		public static int frameCount { get; internal set; }
	}

	/// <summary>
	/// Frames run only when the host calls Step, Run, RunSeconds or RunUntil, not on a clock as in
	/// Unity's player loop; Reset clears objects, queues, clocks and input between runs.
	/// </summary>
	public static class EngineLoop
	{
		internal sealed class Msg
		{
			public MethodInfo m;
			public int args;
		}
		internal sealed class Invocation
		{
			public MonoBehaviour owner;
			public string name;
			public double due;
			public float repeat;
		}

		internal const double FrameTime = 0.02;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Component> scripts = new List<Component>();
		static List<Component> starts = new List<Component>();
		static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
		static readonly Dictionary<(Type, string), Msg> cache = new Dictionary<(Type, string), Msg>();
		internal static bool inStep, inFixed;
		internal static int tick;
		public static bool Quit { get; set; }

		public static void Reset()
		{
			foreach (var go in objects.ToArray()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.Clear(); scripts.Clear(); starts.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
			Time.now = Time.fixedNow = Time.unscaledNow = Time.fixedAccum = 0.0;
			Time.unscaledDeltaTime = Time.frameDelta = 0f;
			Time.frameCount = 0; Time.timeScale = 1f; Time.fixedDeltaTime = (float)FrameTime;
			Input.Clear();
			SceneManager.Clear();
			PlayerPrefs.Unload();
			Social.Unload();
			Apple.ReplayKit.ReplayKit.Unload();
			Physics.Reset();
			Random.InitState(12345); // the random sequence of a new process, so that a run does not depend on the runs before it
			Quit = inStep = inFixed = false;
		}

		public static void Step()
		{
			Http.WaitPending();
			inStep = true;
			try
			{
				Time.frameCount++;
				Time.unscaledDeltaTime = (float)FrameTime;
				Time.unscaledNow += FrameTime;
				Time.frameDelta = (float)(FrameTime * Time.timeScale);
				Time.now += (double)FrameTime * Time.timeScale;
				Social.Answer();
				RunStarts();
				Time.fixedAccum += (double)FrameTime * Time.timeScale;
				// Unlike Unity's real-time accumulator, the 0.999 factor absorbs rounding between
				// the double frame time and the float step: with fixedDeltaTime 0.1f, slightly
				// above 0.1, five frames of 0.02 still fire the step instead of six.
				while (Time.fixedDeltaTime > 0f && Time.fixedAccum >= Time.fixedDeltaTime * 0.999)
				{
					Time.fixedAccum -= Time.fixedDeltaTime;
					Time.fixedNow += Time.fixedDeltaTime;
					inFixed = true;
					Each("FixedUpdate");
					RunCoroutines(Coroutine.FixedPhase);
					try { Physics.Simulate(Time.fixedDeltaTime); }
					catch (Exception e) { Debug.LogException(e); }
					inFixed = false;
				}
				RunStarts();
				Each("Update");
				RunCoroutines(Coroutine.UpdatePhase);
				RunInvokes();
				Each("LateUpdate");
				RunCoroutines(Coroutine.EndPhase);
				var due = destroys.Where(d => d.due <= Time.now + 1e-6).ToList();
				destroys.RemoveAll(d => d.due <= Time.now + 1e-6);
				foreach (var d in due) DestroyNow(d.obj);
				SceneManager.ProcessPending();
				scripts.RemoveAll(c => c.destroyed);
			}
			finally { inStep = inFixed = false; }
		}

		public static GameObject CreatePrefab(string name) => new GameObject(name) { isPrefab = true };

		public static void Run(int frames)
		{
			for (int i = 0; i < frames && !Quit; i++) Step();
		}
		/// <summary>
		/// Host helper with no Unity counterpart: 1 s gives Ceiling(50 - 0.001) = 50 frames, the
		/// 0.001 stopping float error such as 50.0000007 from adding a 51st frame.
		/// </summary>
		public static void RunSeconds(float seconds) => Run((int)Math.Ceiling(seconds / FrameTime - 0.001));
		public static bool RunUntil(Func<bool> cond, int maxFrames = 100000)
		{
			for (int i = 0; i < maxFrames && !Quit; i++)
			{
				if (cond()) return true;
				Step();
			}
			return cond();
		}

		internal static Msg Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out var msg)) return msg;
			for (var t = type; msg == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters && (msg == null || m.GetParameters().Length < msg.args))
						msg = new Msg { m = m, args = m.GetParameters().Length };
			return cache[(type, name)] = msg;
		}

		internal static object Call(object target, Msg msg, object arg = null)
		{
			try { return msg.m.Invoke(target, msg.args == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target as Object); }
			catch (Exception e) { Debug.LogException(e, target as Object); }
			return null;
		}
		internal static object Call(object target, string name) => Find(target.GetType(), name) is Msg m && m.args == 0 ? Call(target, m) : null;

		internal static bool Send(GameObject go, string name, object arg)
		{
			bool found = false;
			foreach (var c in go.comps.ToArray())
				if (!c.destroyed && Find(c.GetType(), name) is Msg m) { found = true; Call(c, m, arg); }
			return found;
		}

		internal static void SendToAll(string name)
		{
			foreach (var c in scripts.ToArray()) if (c.isOn) Call(c, name);
		}

		internal static void Register(Component c)
		{
			if (!(c is Transform)) scripts.Add(c);
		}

		internal static void Enable(Component c)
		{
			if (c.destroyed || c.isOn || c.go == null || !c.go.activeInHierarchy || SceneManager.Defer(c)) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
				if (c.destroyed || c.isOn || !c.go.activeInHierarchy) return;
			}
			if (c is Behaviour b && !b.enabledFlag) return;
			c.isOn = true;
			Call(c, "OnEnable");
			if (!c.started) starts.Add(c);
		}

		internal static void Disable(Component c, bool gameObjectOff)
		{
			if (gameObjectOff && c is MonoBehaviour mb) mb.StopAllCoroutines();
			if (!c.isOn || c.destroyed) return;
			c.isOn = false;
			Call(c, "OnDisable");
		}

		static void RunStarts()
		{
			while (starts.Count > 0)
			{
				var batch = starts;
				starts = new List<Component>();
				foreach (var c in batch)
					if (!c.started && c.isOn && !c.destroyed)
					{
						c.started = true;
						if (Call(c, "Start") is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
					}
			}
		}

		static void Each(string name)
		{
			tick++;
			foreach (var c in scripts.ToArray())
				if (c.started && c.isOn && Find(c.GetType(), name) is Msg m && m.args == 0) Call(c, m);
		}

		static void RunCoroutines(int phase)
		{
			tick++;
			foreach (var co in coroutines.ToArray()) if (!co.done && co.Ready(phase)) co.Advance();
			coroutines.RemoveAll(co => co.done);
		}

		static void RunInvokes()
		{
			foreach (var inv in invokes.ToArray())
			{
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (Time.now + 1e-6 < inv.due || !invokes.Contains(inv)) continue;
				if (inv.repeat > 0f) inv.due += inv.repeat; else invokes.Remove(inv);
				var m = Find(inv.owner.GetType(), inv.name);
				if (m == null || m.args != 0) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.name + " couldn't be called.");
				else Call(inv.owner, m);
			}
		}

		internal static void QueueDestroy(Object o, float t) => destroys.Add((o, t <= 0f ? double.NegativeInfinity : Time.now + t));

		internal static void DestroyNow(Object o)
		{
			if (Object.IsNull(o)) return;
			if (o is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
			if (o is Component c)
			{
				Disable(c, true);
				if (c.awoken) Call(c, "OnDestroy");
				c.destroyed = true;
				c.go.comps.Remove(c);
				return;
			}
			if (!(o is GameObject go)) { o.destroyed = true; return; }
			var all = go.GetComponentsInChildren<Component>(true);
			foreach (var x in all) Disable(x, true);
			foreach (var x in all) if (x.awoken && !x.destroyed) Call(x, "OnDestroy");
			go.transform.parent?.children.Remove(go.transform);
			foreach (var x in all)
			{
				x.destroyed = true;
				if (x is Transform t && !t.go.destroyed) { t.go.destroyed = true; objects.Remove(t.go); }
			}
		}
	}
}
