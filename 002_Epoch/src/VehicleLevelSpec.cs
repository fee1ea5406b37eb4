/*
 * Serializable handling parameters for one vehicle level, tuned in the inspector. Clone copies
 * every field from another spec.
 */
using UnityEngine;

[System.Serializable]
public class VehicleLevelSpec
{
	/// <summary>
	/// Fields default to 0, below several Range minimums; Range only limits the inspector slider.
	/// </summary>
	[Tooltip("Arabanın hızı km/h")]
	[Range(50f, 250f)]
	public float maxSpeed = 0f;
	[Range(1f, 4f)]
	public float driftLimit = 0f;
	[Range(0.1f, 5f)]
	public float driftPoint = 0f;
	[Range(0.3f, 1.5f)]
	public float extremumVal = 0f;
	[Tooltip("Buyuk deger max degere cabuk ulastirir")]
	[Range(0.5f, 2f)]
	public float extremumDamp = 0f;
	public float speedMultiplier = 0;
	public AnimationCurve motorCurve = new AnimationCurve ();
	[Range(0.1f, 2f)] 
	public float timerMultiplier = 1f;
	
	public void Clone (VehicleLevelSpec _defaultSpec)
	{
		// AnimationCurve is a reference type, so both specs share one curve object afterwards, and
		// editing its keys affects both.
		motorCurve = _defaultSpec.motorCurve;
		maxSpeed = _defaultSpec.maxSpeed;
		extremumVal = _defaultSpec.extremumVal;
		extremumDamp = _defaultSpec.extremumDamp;
		driftPoint = _defaultSpec.driftPoint;
		driftLimit = _defaultSpec.driftLimit;
		timerMultiplier = _defaultSpec.timerMultiplier;
		speedMultiplier = _defaultSpec.speedMultiplier;
	}
}
