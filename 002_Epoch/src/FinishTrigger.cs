/*
 * Reads LevelManager's level state whenever a collider enters its trigger.
 */
using UnityEngine;

public class FinishTrigger : MonoBehaviour
{
	void OnTriggerEnter (Collider col){
		
		if(LevelManager.Instance.levelState == LevelState.Started){
			
			
		}
		
	}
}
