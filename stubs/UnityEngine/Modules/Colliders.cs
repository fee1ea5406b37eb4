// Stand-in for UnityEngine's colliders and wheel colliders; shapes are reduced to world-space bounding boxes (the engine is not available here).
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public PhysicMaterial sharedMaterial { get; set; }
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

		/// <summary>
		/// A collider with no override, such as MeshCollider, is treated as a 1 x 1 x 1 box around
		/// its transform, unlike Unity, where a mesh collider follows its mesh.
		/// </summary>
		internal virtual void LocalBox(out Vector3 center, out Vector3 size)
		{
			center = Vector3.zero;
			size = Vector3.one;
		}

		// Axis-aligned world bounds of the local box's eight transformed corners.
		internal void GetBounds(out Vector3 min, out Vector3 max)
		{
			LocalBox(out Vector3 c, out Vector3 s);
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue); max = -min;
			Transform t = transform;
			for (int k = 0; k < 8; k++)
			{
				Vector3 p = t.TransformPoint(c + new Vector3((k & 1) == 0 ? -s.x : s.x, (k & 2) == 0 ? -s.y : s.y, (k & 4) == 0 ? -s.z : s.z) * 0.5f);
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			s = size;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		/// <summary>
		/// The sphere becomes the cube that encloses it, so overlaps and ray hits near its corners
		/// count here but would miss the sphere in Unity.
		/// </summary>
		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			s = Vector3.one * (2f * radius);
		}
	}

	public class MeshCollider : Collider
	{
	}

	public struct WheelFrictionCurve
	{
		public float extremumValue { get; set; }
	}

	public struct WheelHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Vector3 forwardDir { get; set; }
		public Vector3 sidewaysDir { get; set; }
		public float force { get; set; }
		public float sidewaysSlip { get; set; }
	}

	// The ground is found by a ray down the suspension; torques, steer angle and friction drive the body plainly (Drive).
	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, suspensionDistance = 0.3f, motorTorque, brakeTorque, steerAngle;
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { extremumValue = 1f };

		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			s = Vector3.one * (2f * radius);
		}

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = default;
			Rigidbody body = attachedRigidbody;
			Transform t = transform;
			Vector3 up = t.up;
			if (!Physics.Raycast(t.TransformPoint(center), -up, suspensionDistance + radius, c => !(c is WheelCollider) && (body == null || c.attachedRigidbody != body), out Collider ground, out float distance, out Vector3 normal))
				return false;
			Quaternion steer = t.rotation * Quaternion.Euler(0f, steerAngle, 0f);
			hit.collider = ground;
			hit.point = t.TransformPoint(center) - up * distance;
			hit.normal = normal;
			hit.forwardDir = steer * Vector3.forward;
			hit.sidewaysDir = steer * new Vector3(1f, 0f, 0f);
			if (body != null)
			{
				// The reported force is the body's weight split evenly over all its wheels,
				// grounded or not, unlike Unity, where it comes from each wheel's suspension
				// compression.
				hit.force = body.mass * Physics.gravity.magnitude / Math.Max(1, body.GetComponentsInChildren<WheelCollider>().Length);
				Vector3 v = body.GetPointVelocity(hit.point);
				hit.sidewaysSlip = (float)Math.Atan2(Vector3.Dot(v, hit.sidewaysDir), Math.Abs(Vector3.Dot(v, hit.forwardDir)));
			}
			return true;
		}

		// The plain drive of a body on its grounded wheels, before its step: they hold it at wheel height, motor torque pushes it
		// along its heading, brake torque slows it, the steer angle turns it, and side grip (friction extremum) takes out its slide.
		internal static void Drive(Rigidbody body, float dt)
		{
			Transform t = body.transform;
			float push = 0f, brake = 0f, steer = 0f, grip = 0f, lift = 0f, front = 0f, back = 0f;
			int grounded = 0;
			foreach (WheelCollider w in body.GetComponentsInChildren<WheelCollider>())
			{
				float z = t.InverseTransformPoint(w.transform.TransformPoint(w.center)).z;
				front = Math.Max(front, z);
				back = Math.Min(back, z);
				if (!w.GetGroundHit(out WheelHit hit))
					continue;
				grounded++;
				push += w.motorTorque / w.radius;
				brake += w.brakeTorque / w.radius;
				steer = Math.Abs(w.steerAngle) > Math.Abs(steer) ? w.steerAngle : steer;
				grip += w.sidewaysFriction.extremumValue;
				lift = Math.Max(lift, w.radius - Vector3.Distance(w.transform.TransformPoint(w.center), hit.point));
			}
			if (grounded == 0)
				return;
			Vector3 v = body.velocity, forward = t.forward, side = t.right;
			float along = Mathf.MoveTowards(Vector3.Dot(v, forward) + push / body.mass * dt, 0f, brake / body.mass * dt);
			float slide = Vector3.Dot(v, side) * Math.Max(0f, 1f - grip / grounded * 6f * dt);
			body.velocity = forward * along + side * slide + Vector3.up * Math.Max(0f, v.y);
			body.angularVelocity = new Vector3(0f, along * (float)Math.Tan(steer * Mathf.Deg2Rad) / Math.Max(1f, front - back), 0f);
			t.position = t.position + Vector3.up * lift;
		}

		public void GetWorldPose(out Vector3 pos, out Quaternion quat)
		{
			Transform t = transform;
			pos = GetGroundHit(out WheelHit hit) ? hit.point + t.up * radius : t.TransformPoint(center) - t.up * suspensionDistance;
			// The pose turns only by the steer angle and has no rolling spin, unlike Unity, whose
			// wheel pose also turns as the wheel rolls.
			quat = t.rotation * Quaternion.Euler(0f, steerAngle, 0f);
		}
	}
}
