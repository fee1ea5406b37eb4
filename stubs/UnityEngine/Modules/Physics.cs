// Stand-in for UnityEngine's physics queries, physics step and contact messages (the engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, VelocityChange = 2, Acceleration = 5 }

	public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1 }

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0, ["UI"] = 5 };
		static int nextUserLayer = 8;
		int mask;

		// Project layers come from the project's settings, which are absent: each new name gets the next free user layer.
		public static int NameToLayer(string layerName)
		{
			lock (layers)
			{
				if (!layers.TryGetValue(layerName, out int l))
					layers[layerName] = l = nextUserLayer < 32 ? nextUserLayer++ : -1;
				return l;
			}
		}

		public static implicit operator int(LayerMask m) => m.mask;
		public static implicit operator LayerMask(int m) => new LayerMask { mask = m };
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
	}

	public struct ContactPoint
	{
		internal ContactPoint(Vector3 p, Vector3 n)
		{
			point = p;
			normal = n;
		}

		public Vector3 point { get; }
		public Vector3 normal { get; }
	}

	public class Collision
	{
		internal Collision(Collider other, Vector3 relVel, ContactPoint[] c)
		{
			collider = other;
			relativeVelocity = relVel;
			contacts = c;
		}

		public Collider collider { get; }
		public GameObject gameObject => collider != null ? collider.gameObject : null;
		public Vector3 relativeVelocity { get; }
		public ContactPoint[] contacts { get; }
	}

	public class PhysicMaterial : Object
	{
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		static readonly uint[] ignoredLayers = new uint[32];
		static readonly HashSet<(Collider, Collider)> ignoredPairs = new HashSet<(Collider, Collider)>();
		static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

		internal static void Reset()
		{
			Array.Clear(ignoredLayers);
			ignoredPairs.Clear();
			touching.Clear();
			gravity = new Vector3(0f, -9.81f, 0f);
		}

		static (Collider, Collider) Key(Collider a, Collider b) => a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (ignore) ignoredPairs.Add(Key(collider1, collider2));
			else ignoredPairs.Remove(Key(collider1, collider2));
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			uint bit1 = 1u << layer1, bit2 = 1u << layer2;
			ignoredLayers[layer1] = ignore ? ignoredLayers[layer1] | bit2 : ignoredLayers[layer1] & ~bit2;
			ignoredLayers[layer2] = ignore ? ignoredLayers[layer2] | bit1 : ignoredLayers[layer2] & ~bit1;
		}

		public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
		{
			int n = 0;
			foreach (var c in Colliders())
			{
				if (n == results.Length) break;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore)) continue;
				c.GetBounds(out Vector3 min, out Vector3 max);
				float dx = position.x - Math.Clamp(position.x, min.x, max.x), dy = position.y - Math.Clamp(position.y, min.y, max.y), dz = position.z - Math.Clamp(position.z, min.z, max.z);
				if (dx * dx + dy * dy + dz * dz <= radius * radius) results[n++] = c;
			}
			return n;
		}

		// Colliders on active GameObjects.
		internal static List<Collider> Colliders() => new List<Collider>(Object.FindObjectsOfType<Collider>());

		static bool Ignored(Collider a, Collider b) => ignoredPairs.Contains(Key(a, b)) || (ignoredLayers[a.gameObject.layer & 31] & (1u << b.gameObject.layer)) != 0;

		// Nearest hit of a ray against the world-space bounds of the colliders accepted by the filter; as in Unity, not of those it starts in.
		internal static bool Raycast(Vector3 o, Vector3 d, float maxDistance, Func<Collider, bool> accept, out Collider hitCollider, out float distance, out Vector3 normal)
		{
			hitCollider = null; distance = maxDistance; normal = Vector3.up;
			foreach (var c in Colliders())
			{
				if (c.isTrigger || !accept(c)) continue;
				c.GetBounds(out Vector3 min, out Vector3 max);
				float tIn = 0f, tOut = distance; int axis = -1;
				for (int i = 0; i < 3 && tIn <= tOut; i++)
				{
					float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
					float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
					if (Math.Abs(di) < 1e-8f)
					{
						if (oi < lo || oi > hi) tIn = float.MaxValue;
						continue;
					}
					float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
					if (t1 > t2) (t1, t2) = (t2, t1);
					if (t1 > tIn)
					{
						tIn = t1;
						axis = i;
					}
					tOut = Math.Min(tOut, t2);
				}
				if (tIn > tOut || axis < 0 || tIn >= distance && hitCollider != null) continue;
				hitCollider = c; distance = tIn;
				float s = axis < 0 ? 0f : -Math.Sign(axis == 0 ? d.x : axis == 1 ? d.y : d.z);
				normal = axis < 0 ? -d : new Vector3(axis == 0 ? s : 0f, axis == 1 ? s : 0f, axis == 2 ? s : 0f);
			}
			return hitCollider != null;
		}

		static bool Dynamic(Rigidbody r) => r != null && !r.isKinematic;

		// One fixed step: drives the bodies on wheels and moves them, separates overlapping solid bounds, then sends trigger and collision messages.
		internal static void Simulate(float dt)
		{
			foreach (var r in Object.FindObjectsOfType<Rigidbody>())
			{
				if (!r.isKinematic) WheelCollider.Drive(r, dt);
				r.Step(dt);
			}
			var cols = Colliders();
			cols.RemoveAll(c => c is WheelCollider);
			int n = cols.Count;
			var min = new Vector3[n]; var max = new Vector3[n]; var body = new Rigidbody[n];
			for (int i = 0; i < n; i++)
			{
				cols[i].GetBounds(out min[i], out max[i]);
				body[i] = cols[i].attachedRigidbody;
			}
			var now = new Dictionary<(Collider, Collider), bool>();
			var sends = new List<(Collider, string, object)>();
			// Only pairs with at least one body can touch; each pair is visited once, colliders of one body never pair.
			for (int i = 0; i < n; i++)
				for (int j = 0; j < n && body[i] is object; j++)
				{
					Collider a = cols[i], b = cols[j]; Rigidbody ra = body[i], rb = body[j];
					if (j == i || rb is object && (j < i || ReferenceEquals(ra, rb))) continue;
					float ox = Math.Min(max[i].x, max[j].x) - Math.Max(min[i].x, min[j].x), oy = Math.Min(max[i].y, max[j].y) - Math.Max(min[i].y, min[j].y), oz = Math.Min(max[i].z, max[j].z) - Math.Max(min[i].z, min[j].z);
					if (ox <= 0f || oy <= 0f || oz <= 0f || Ignored(a, b)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && !Dynamic(ra) && !Dynamic(rb)) continue;
					var key = Key(a, b);
					string phase = touching.ContainsKey(key) ? "Stay" : "Enter";
					now[key] = trigger;
					if (trigger)
					{
						sends.Add((a, "OnTrigger" + phase, b));
						sends.Add((b, "OnTrigger" + phase, a));
						continue;
					}
					// Contact normal along the axis of least overlap, pointing from b towards a; two bodies come apart sideways,
					// as the ground under the lower one holds it up (a push down would sink it into the ground).
					bool both = Dynamic(ra) && Dynamic(rb);
					float depth = both ? Math.Min(ox, oz) : Math.Min(ox, Math.Min(oy, oz));
					Vector3 ca = (min[i] + max[i]) * 0.5f, cb = (min[j] + max[j]) * 0.5f;
					Vector3 nrm = depth == ox ? new Vector3(ca.x >= cb.x ? 1f : -1f, 0f, 0f) : depth == oz ? new Vector3(0f, 0f, ca.z >= cb.z ? 1f : -1f) : new Vector3(0f, ca.y >= cb.y ? 1f : -1f, 0f);
					Vector3 lo = new Vector3(Math.Max(min[i].x, min[j].x), Math.Max(min[i].y, min[j].y), Math.Max(min[i].z, min[j].z));
					Vector3 hi = new Vector3(Math.Min(max[i].x, max[j].x), Math.Min(max[i].y, max[j].y), Math.Min(max[i].z, max[j].z));
					Vector3 point = (lo + hi) * 0.5f, va = ra != null ? ra.velocity : Vector3.zero, vb = rb != null ? rb.velocity : Vector3.zero;
					sends.Add((a, "OnCollision" + phase, new Collision(b, vb - va, new[] { new ContactPoint(point, nrm) })));
					sends.Add((b, "OnCollision" + phase, new Collision(a, va - vb, new[] { new ContactPoint(point, -nrm) })));
					// Two moving bodies share the push and the closing velocity by mass: each is pushed out in proportion to the other's mass,
					// and both end with the mass-weighted mean velocity along the normal, so momentum is kept.
					float wa = both ? rb.mass / (ra.mass + rb.mass) : 1f, mean = both ? Vector3.Dot(va * ra.mass + vb * rb.mass, nrm) / (ra.mass + rb.mass) : 0f;
					Separate(ra, nrm, depth * wa, mean);
					Separate(rb, -nrm, depth * (both ? 1f - wa : 1f), -mean);
				}
			var live = new HashSet<Collider>(cols);
			foreach (var p in touching)
				if (!now.ContainsKey(p.Key) && live.Contains(p.Key.Item1) && live.Contains(p.Key.Item2))
				{
					Collider a = p.Key.Item1, b = p.Key.Item2;
					if (p.Value)
					{
						sends.Add((a, "OnTriggerExit", b));
						sends.Add((b, "OnTriggerExit", a));
					}
					else
					{
						Vector3 va = a.attachedRigidbody != null ? a.attachedRigidbody.velocity : Vector3.zero, vb = b.attachedRigidbody != null ? b.attachedRigidbody.velocity : Vector3.zero;
						sends.Add((a, "OnCollisionExit", new Collision(b, vb - va, new ContactPoint[0])));
						sends.Add((b, "OnCollisionExit", new Collision(a, va - vb, new ContactPoint[0])));
					}
				}
			touching = now;
			foreach (var (c, message, arg) in sends) Send(c, message, arg);
		}

		// Pushes r out along nrm and leaves it no velocity along nrm below along (the other body's share; 0 for a static one).
		static void Separate(Rigidbody r, Vector3 nrm, float depth, float along)
		{
			if (!Dynamic(r)) return;
			r.transform.position = r.transform.position + nrm * depth;
			float into = Vector3.Dot(r.velocity, nrm) - along;
			if (into < 0f) r.velocity = r.velocity - nrm * into;
		}

		// Unity delivers contact messages to the collider's GameObject and to its Rigidbody's GameObject.
		static void Send(Collider c, string message, object arg)
		{
			if (c == null) return;
			GameObject go = c.gameObject;
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody r = c.attachedRigidbody;
			if (r != null && r.gameObject != go) r.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
