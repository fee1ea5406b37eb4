/*
 * When a collider enters this trigger and a parent holds VehicleAIControl, that AI object is
 * deactivated.
 */
using UnityEngine;

public class HideAI : MonoBehaviour {

	void OnTriggerEnter(Collider col){
		VehicleAIControl ai = col.gameObject.GetComponentInParent<VehicleAIControl>();
		if(ai != null){
			ai.gameObject.SetActive(false);
		}
	}
}
