/*
 * Serializable inspector entry describing an AI opponent car and its handling.
 */
using UnityEngine;

[System.Serializable]
public class VehicleAI
{
	public string vehicleId;
	public GameObject prefab;
	public bool overtake;
	public int level;
	public VehicleLevelSpec technicSpec;
}
