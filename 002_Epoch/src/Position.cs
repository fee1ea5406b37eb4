/*
 * Serializable x, y, z float triple that SavedSnapshot uses to store vectors as plain data.
 */
using System;
[Serializable]
public class Position {
	public float x;
	public float y;
	public float z;

	public Position (float _x, float _y, float _z) {
		this.x = _x;
		this.y = _y;
		this.z = _z;
	}
	
	public Position () { }
}
