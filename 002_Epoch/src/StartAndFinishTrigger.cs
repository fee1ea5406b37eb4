/*
 * Passes each collider entering this trigger to the TrackingCarInfo found on it or its parents.
 */
using UnityEngine;

public class StartAndFinishTrigger : MonoBehaviour {
	
	void OnTriggerEnter (Collider col){
		col.GetComponentInParent<TrackingCarInfo>().RoundTriggered();
	}
}
