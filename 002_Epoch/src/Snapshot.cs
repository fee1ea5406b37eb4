/*
 * Runtime per-frame vehicle state using Unity Vector3 and Quaternion; SavedSnapshot is its
 * storable counterpart.
 */
using UnityEngine;
using System;

//Input o anki saniyede ne durumda ise onun kaydini tutar
[Serializable]
public class Snapshot {
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 velocity;
	public Vector3 angularVelocity;
	public float dustValue;
	public bool gasPressed;
	public bool footbrakePressed;
	public bool handbrakePressed;
	public float steering;

	public Snapshot () { }

	/// <summary>
	/// Converts the Position and Rotation fields with Custom.toVector3 and toQuaternion and copies
	/// the scalars. snap must be non-null, and each call returns a new object.
	/// </summary>
	public static Snapshot FromSavedSnapshot(SavedSnapshot snap) {
		Snapshot l_ss = new Snapshot();
		l_ss.position = Custom.toVector3(snap.position);
		l_ss.rotation = Custom.toQuaternion(snap.rotation);
		l_ss.velocity = Custom.toVector3(snap.velocity);
		l_ss.angularVelocity = Custom.toVector3(snap.angularVelocity);
		l_ss.dustValue = snap.dustValue;
		l_ss.gasPressed = snap.gasPressed;
		l_ss.footbrakePressed = snap.footbrakePressed;
		l_ss.handbrakePressed = snap.handbrakePressed;
		l_ss.steering = snap.steering;
		
		return l_ss;
	}
}
