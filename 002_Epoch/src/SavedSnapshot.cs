/*
 * Storable per-frame vehicle state. It holds position, rotation, velocity and angular velocity as
 * plain Position and Rotation objects, plus dust value, gas, footbrake and handbrake flags and
 * steering. It is built from a decoded dictionary through the constructor or Parse, or from a
 * runtime Snapshot through FromSnapshot. Snapshot.FromSavedSnapshot converts the other way.
 */
using System;
using Prime31;
using System.Collections.Generic;
//Input o anki saniyede ne durumda ise onun kaydini tutar
[Serializable]
public class SavedSnapshot {
	public Position position;
	public Rotation rotation;
	public Position velocity;
	public Position angularVelocity;
	public float dustValue;
	public bool gasPressed;
	public bool footbrakePressed;
	public bool handbrakePressed;
	public float steering;

	public SavedSnapshot () { }
	public SavedSnapshot(object obj) {
		// obj must be a Dictionary<string, object>, and each key is optional: a missing one leaves
		// null for vectors and 0 or false otherwise. Vector values are decoded into Position or
		// Rotation with Json.decodeObject, floats are parsed from their string form, and the three
		// flags must be boxed bools for the casts.
		var dict = obj as Dictionary<string, object>;
		object outPosition = null;
		if(dict.TryGetValue("position", out outPosition)) {
			position = Json.decodeObject<Position>(outPosition);
		}
		object outRotation = null;
		if(dict.TryGetValue("rotation", out outRotation)) {
			rotation = Json.decodeObject<Rotation>(outRotation);
		}
		object outVelocity = null;
		if(dict.TryGetValue("velocity", out outVelocity)) {
			velocity = Json.decodeObject<Position>(outVelocity);
		}
		object outAngularVelocity = null;
		if(dict.TryGetValue("angularVelocity", out outAngularVelocity)) {
			angularVelocity = Json.decodeObject<Position>(outAngularVelocity);
		}
		object outDustValue = null;
		if(dict.TryGetValue("dustValue", out outDustValue)) {
			dustValue = float.Parse(outDustValue.ToString());
		}
		object outGasPressed = null;
		if(dict.TryGetValue("gasPressed", out outGasPressed)) {
			gasPressed = (bool) outGasPressed;
		}
		object outFootbrakePressed = null;
		if(dict.TryGetValue("footbrakePressed", out outFootbrakePressed)) {
			footbrakePressed = (bool) outFootbrakePressed;
		}
		object outHandbrakePressed = null;
		if(dict.TryGetValue("handbrakePressed", out outHandbrakePressed)) {
			handbrakePressed = (bool) outHandbrakePressed;
		}
		object outSteering = null;
		if(dict.TryGetValue("steering", out outSteering)) {
			steering = float.Parse(outSteering.ToString());
		}
	}
	
	public static SavedSnapshot Parse (object obj) {
		return new SavedSnapshot(obj);
	}

	/// <summary>
	/// Converts the Unity types with Custom.fromVector3 and fromQuaternion and copies the scalars.
	/// snap must be non-null, and a new object is returned in every case.
	/// </summary>
	public static SavedSnapshot FromSnapshot(Snapshot snap) {
		SavedSnapshot l_ss = new SavedSnapshot();
		l_ss.position = Custom.fromVector3(snap.position);
		l_ss.rotation = Custom.fromQuaternion(snap.rotation);
		l_ss.velocity = Custom.fromVector3(snap.velocity);
		l_ss.angularVelocity = Custom.fromVector3(snap.angularVelocity);
		l_ss.dustValue = snap.dustValue;
		l_ss.gasPressed = snap.gasPressed;
		l_ss.footbrakePressed = snap.footbrakePressed;
		l_ss.handbrakePressed = snap.handbrakePressed;
		l_ss.steering = snap.steering;
		
		return l_ss;
	}
}
