/*
 * On trigger entry, moves the level from None to Ready and notifies LevelUIs.
 */
using UnityEngine;

public class GetReadyTrigger : MonoBehaviour {
	
	void OnTriggerEnter (){
		if (LevelManager.Instance.levelState != LevelState.None) {
			return;
		}
		
		LevelManager.Instance.ChangeLevelState (LevelState.Ready);
		
		LevelUIs.Instance.OnGetReady ();
		
	}
}
