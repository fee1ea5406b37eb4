// Stand-in for UnityEngine's MonoBehaviour, ScriptableObject, coroutines and yield instructions (the engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine ?? throw new NullReferenceException("routine is null"), null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = EngineLoop.Find(GetType(), methodName);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return EngineLoop.Call(this, m, value) is IEnumerator e ? Begin(e, methodName) : null;
		}

		Coroutine Begin(IEnumerator routine, string method)
		{
			if (go == null || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine, method);
			EngineLoop.coroutines.Add(co);
			co.Advance();
			return co;
		}

		void StopWhere(Predicate<Coroutine> match)
		{
			foreach (var co in EngineLoop.coroutines) if (ReferenceEquals(co.owner, this) && match(co)) co.done = true;
		}
		public void StopCoroutine(IEnumerator routine) => StopWhere(co => co.root == routine);
		public void StopCoroutine(Coroutine routine) => StopWhere(co => co == routine);
		public void StopCoroutine(string methodName) => StopWhere(co => co.method == methodName || co.root.GetType().Name.StartsWith("<" + methodName + ">"));
		public void StopAllCoroutines() => StopWhere(co => true);

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);
		/// <summary>
		/// repeatRate is stored without any check, so zero or a negative rate is accepted here,
		/// whereas Unity's InvokeRepeating rejects a rate that is not above a small positive
		/// minimum.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, name = methodName, due = Time.now + time, repeat = repeatRate });
		public void CancelInvoke() => EngineLoop.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
		public void CancelInvoke(string methodName) => EngineLoop.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.name == methodName);
		public bool IsInvoking() => EngineLoop.invokes.Exists(i => ReferenceEquals(i.owner, this));
		public bool IsInvoking(string methodName) => EngineLoop.invokes.Exists(i => ReferenceEquals(i.owner, this) && i.name == methodName);

		public static void print(object message) => Debug.Log(message);
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			EngineLoop.Call(so, "Awake");
			EngineLoop.Call(so, "OnEnable");
			return so;
		}
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => !predicate();
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }
		/// <summary>
		/// A handler added after Finish has run is never called here, whereas Unity calls a handler
		/// registered on an already completed operation straight away.
		/// </summary>
		public event Action<AsyncOperation> completed;
		internal void Finish()
		{
			isDone = true;
			progress = 1f;
			completed?.Invoke(this);
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal const int FixedPhase = 1, UpdatePhase = 2, EndPhase = 3;
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal readonly string method;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;
		int waitFrame, waitTick;
		double until;

		internal Coroutine(MonoBehaviour owner, IEnumerator root, string method)
		{
			this.owner = owner;
			this.root = root;
			this.method = method;
			stack.Push(root);
		}

		internal bool Ready(int phase)
		{
			switch (wait)
			{
				case WaitForFixedUpdate _: return phase == FixedPhase && EngineLoop.tick > waitTick;
				case WaitForEndOfFrame _: return phase == EndPhase && EngineLoop.tick > waitTick;
				case Coroutine c: return c.done;
			}
			if (phase != UpdatePhase || Time.frameCount <= waitFrame) return false;
			switch (wait)
			{
				case WaitForSeconds _: return (EngineLoop.inFixed ? Time.fixedNow : Time.now) + 1e-6 >= until;
				case CustomYieldInstruction y: return !y.keepWaiting;
				case AsyncOperation a: return a.isDone;
				default: return true;
			}
		}

		internal void Advance()
		{
			while (!done)
			{
				var top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e, owner);
					done = true;
					return;
				}
				if (done) return;
				if (!more)
				{
					stack.Pop();
					done = stack.Count == 0;
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator ie && !(y is CustomYieldInstruction)) { stack.Push(ie); continue; }
				if (y is CustomYieldInstruction cy && !cy.keepWaiting || y is Coroutine c && c.done) continue;
				wait = y;
				waitFrame = Time.frameCount;
				waitTick = EngineLoop.tick;
				if (y is WaitForSeconds ws) until = (EngineLoop.inFixed ? Time.fixedNow : Time.now) + ws.seconds;
				return;
			}
		}
	}
}
