/*
 * Each frame puts this object at the sum of trans.position and two world-space points of trans,
 * one forward and one below, and copies trans's rotation.
 */
using UnityEngine;

public class TrackObjTest : MonoBehaviour {

	public Transform trans;
	public float dist = -5;
	public float downDist = 3;
	// Update is called once per frame
	void Update () {
        Vector3 pos = trans.position 
            + trans.TransformPoint ( Vector3.forward * 3)
            + trans.TransformPoint(Vector3.down * 2)
            ;
        transform.position = pos;
        transform.rotation = trans.rotation;
	}
}
