/*
 * Serializable pair of a vehicle level and a float value.
 */
using System;

[Serializable]
public class TrackValue
{
	public int vehicleLevel;
	public float val;
}
