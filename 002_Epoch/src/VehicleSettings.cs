/*
 * Serializable pairing of a Vehicle with the renderer that shows it.
 */
using UnityEngine;

[System.Serializable]
public class VehicleSettings
{
	public Vehicle vehicle;
	public MeshRenderer vehicleMesh;
}
