// Stand-in for UnityEngine's Rigidbody; Physics.Simulate moves it each fixed step (the engine is not available here).
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1f;
		public bool isKinematic, useGravity = true;
		Vector3 force, torque;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.VelocityChange) velocity = velocity + force;
			else this.force = this.force + (mode == ForceMode.Acceleration ? force * mass : force);
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			AddForce(transform.rotation * force, mode);
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			this.force = this.force + force;
			torque = torque + Cross(position - transform.TransformPoint(centerOfMass), force);
		}

		public Vector3 GetPointVelocity(Vector3 worldPoint)
		{
			return velocity + Cross(angularVelocity, worldPoint - transform.TransformPoint(centerOfMass));
		}

		internal static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		// Explicit Euler step; the inertia is taken as mass x 1 m^2 about every axis.
		internal void Step(float dt)
		{
			if (!isKinematic)
			{
				velocity = velocity + ((useGravity ? Physics.gravity : Vector3.zero) + force * (1f / mass)) * dt;
				// Spin is never damped in this step, unlike Unity, whose default angular drag of
				// 0.05 slows it.
				angularVelocity = angularVelocity + torque * (dt / mass);
				Transform t = transform;
				t.position = t.position + velocity * dt;
				float w = angularVelocity.magnitude, half = w * dt * 0.5f;
				if (w > 1e-6f)
				{
					float s = (float)Math.Sin(half) / w;
					Quaternion q = new Quaternion(angularVelocity.x * s, angularVelocity.y * s, angularVelocity.z * s, (float)Math.Cos(half)) * t.rotation;
					float len = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
					t.rotation = new Quaternion(q.x / len, q.y / len, q.z / len, q.w / len);
				}
			}
			force = torque = Vector3.zero;
		}
	}
}
