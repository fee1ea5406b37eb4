// Stand-in for UnityEngine.Object: identity, destroyed-equals-null, Destroy, Find and Instantiate (the engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		readonly int id = --lastId;
		string objName = "";
		internal bool destroyed;

		internal virtual Object NameOwner => this;
		public string name { get => NameOwner.objName; set => NameOwner.objName = value ?? ""; }
		public int GetInstanceID() => id;
		public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

		internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object x, Object y) => IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y);
		public static bool operator !=(Object x, Object y) => !(x == y);
		public static implicit operator bool(Object exists) => !IsNull(exists);

		public static void Destroy(Object obj, float t = 0f)
		{
			if (!IsNull(obj)) EngineLoop.QueueDestroy(obj, t);
		}
		/// <summary>
		/// allowDestroyingAssets is ignored and every object goes to DestroyNow, whereas Unity
		/// refuses to destroy an asset unless that flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) => EngineLoop.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			// A child target makes its whole root hierarchy persist with no message, whereas Unity
			// warns that DontDestroyOnLoad only works for root objects.
			if (!IsNull(go)) go.transform.root.gameObject.sceneData = SceneManagement.SceneManager.ddol;
		}

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		/// <summary>
		/// Only GameObjects in the engine list and their components are searched, so a
		/// ScriptableObject is never found here, unlike Unity.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in EngineLoop.objects)
				if (go.activeInHierarchy)
				{
					if (type.IsInstanceOfType(go)) found.Add(go);
					else foreach (var c in go.comps) if (type.IsInstanceOfType(c)) found.Add(c);
				}
			return found.ToArray();
		}

		public static Object Instantiate(Object original) => Clone(original, null, false, null, null);
		public static Object Instantiate(Object original, Transform parent) => Instantiate(original, parent, false);
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Clone(original, parent, instantiateInWorldSpace, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, true, position, rotation);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Clone(original, parent, true, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate(original, parent, false);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				// An original that is not a GameObject or component is copied field by field with
				// its reference fields shared, whereas Unity deep-copies its serialized data.
				var copy = (Object)memberwiseClone.Invoke(original, null);
				typeof(Object).GetField("id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, --lastId);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var go = CloneTree(srcGo, map);
			go.name = srcGo.name + "(Clone)";
			foreach (var pair in map.ToArray())
				if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
			var t = go.transform;
			if (parent != null) t.SetParent(parent, worldStays, false);
			if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
			if (go.activeInHierarchy) GameObject.Activate(go, true);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelf = src.activeSelf };
			map[src] = go;
			foreach (var c in src.comps)
				map[c] = c is Transform ? go.transform : go.AddComponentRaw(c.GetType());
			Transform st = src.transform, t = go.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			foreach (var child in st.children) CloneTree(child.gameObject, map).transform.SetParent(t, false, false);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).enabledFlag = sb.enabledFlag;
			for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				CopyDeclared(t, src, dst, map);
		}

		static void CopyDeclared(Type t, object src, object dst, Dictionary<object, object> map)
		{
			// Every instance field is copied, private and unserialized ones included, whereas
			// Unity's Instantiate copies only serialized fields.
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				var ft = f.FieldType;
				if (typeof(Delegate).IsAssignableFrom(ft) || !ft.IsValueType && ft != typeof(string) && !IsSerial(ft) && f.GetValue(dst) != null) continue;
				f.SetValue(dst, Remap(f.GetValue(src), map, 0));
			}
		}

		static bool IsSerial(Type t) => typeof(Object).IsAssignableFrom(t) || t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");

		static object Remap(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out var m)) return m;
			if (v is Object || depth > 10) return v;
			if (v is Array a)
			{
				var na = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < na.Length; i++) na.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
				return map[v] = na;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				map[v] = nl;
				foreach (var e in l) nl.Add(Remap(e, map, depth + 1));
				return nl;
			}
			if (!IsSerial(v.GetType())) return v;
			var copy = memberwiseClone.Invoke(v, null);
			map[v] = copy;
			for (var t = v.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.FieldType.IsValueType) f.SetValue(copy, Remap(f.GetValue(v), map, depth + 1));
			return copy;
		}
	}
}
