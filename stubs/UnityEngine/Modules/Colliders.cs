// Stand-in for UnityEngine's colliders and wheel colliders; shapes are reduced to world-space bounding boxes (the engine is not available here).
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public PhysicMaterial sharedMaterial { get; set; }
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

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

	// Torques and friction are kept as plain values; the ground is found by a ray down the suspension.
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
				hit.force = body.mass * Physics.gravity.magnitude / Math.Max(1, body.GetComponentsInChildren<WheelCollider>().Length);
				Vector3 v = body.GetPointVelocity(hit.point);
				hit.sidewaysSlip = (float)Math.Atan2(Vector3.Dot(v, hit.sidewaysDir), Math.Abs(Vector3.Dot(v, hit.forwardDir)));
			}
			return true;
		}

		public void GetWorldPose(out Vector3 pos, out Quaternion quat)
		{
			Transform t = transform;
			pos = GetGroundHit(out WheelHit hit) ? hit.point + t.up * radius : t.TransformPoint(center) - t.up * suspensionDistance;
			quat = t.rotation * Quaternion.Euler(0f, steerAngle, 0f);
		}
	}
}
