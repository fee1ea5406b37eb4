/*
 * On trigger entry while level state is None, tells LevelUIs the round will start.
 */
using UnityEngine;

public class RoundTrigger : MonoBehaviour {
	
	void OnTriggerEnter (){
		
		if(LevelUIs.Instance == null){
			return;	
		}
		
		if(LevelManager.Instance.levelState == LevelState.None){
			LevelUIs.Instance.OnRoundWillStart();
		}
		
	}
}
