/*
 * Pairs a wheel's physics collider with the mesh it drives.
 */
using UnityEngine;

[System.Serializable]
public class Wheel
{
	public WheelCollider wheelCollider;
	public Transform wheelMeshTransform;
}
