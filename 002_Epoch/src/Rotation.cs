/*
 * Serializable x, y, z, w quaternion components as plain floats, which SavedSnapshot uses for
 * rotation.
 */
using System;

[Serializable]
public class Rotation {
	public float x;
	public float y;
	public float z;
	public float w;

	public Rotation (float _x, float _y, float _z, float _w) {
		this.x = _x;
		this.y = _y;
		this.z = _z;
		this.w = _w;
	}
	
	public Rotation () { }
}
