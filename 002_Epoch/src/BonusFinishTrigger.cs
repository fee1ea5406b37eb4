/*
 * When a player-layer collider enters during a bonus stage in playing state, it reports the bonus
 * round finished.
 */
using UnityEngine;

public class BonusFinishTrigger : MonoBehaviour {
	
	void OnTriggerEnter (Collider col){
		
		int layer = col.gameObject.layer;
		if (LevelManager.Instance.isBonusStage && Layers.isPlayerLayer(layer) && LevelManager.Instance.isPlayingState) {
			CachedComponents.Instance.playerTrackingInfo.BonusRoundFinished ();	
		}

	}
}
