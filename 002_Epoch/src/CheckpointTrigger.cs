/*
 * Reports player entries as a pass of this checkpoint's index to CachedComponents, but only during
 * a survival mission with a current user vehicle, and not once the level is over or its round is
 * finished.
 */
using UnityEngine;
using System.Collections;

public class CheckpointTrigger : MonoBehaviour {
	
	private int index;
	[HideInInspector]
	public int waypointInd = -1;
	
	private UserVehicle currentVehicle;
	public float roundSureYuzdesi = 1f;
	
	IEnumerator Start (){
			
		// The check runs one frame after Start. If GameManager.Instance is still null, the
		// component stays enabled.
		yield return null;
		
		if (GameManager.Instance == null){
			yield break;
		}
		
		if (!GameManager.Instance.HasSurvivalMission ()) {
			enabled = false;
		} else {
			
			
			currentVehicle = GameManager.Instance.GetUserCurrentVehicle();
			
			if (currentVehicle == null) {
				enabled = false;
			}
		}
		
	}
	
	void OnTriggerEnter (Collider col){
		
		if (!enabled) {
			return;		
		}
		
		if (!Layers.isPlayerLayer(col.gameObject.layer)) {
			return;
		}
		
		if (LevelManager.Instance == null) {
			return;	
		}
		
		if (LevelManager.Instance.levelState.Equals(LevelState.GameOver) || LevelManager.Instance.levelState.Equals(LevelState.RoundFinished)) {
			return;		
		}
		
		CachedComponents.Instance.PassCheckpoint (index);
	}
	
	/// <summary>
	/// index is what PassCheckpoint receives and stays 0 until this runs; waypointInd stays -1.
	/// </summary>
	public void SetIndex (int _index, int _wayInd){
		
		index = _index;
		waypointInd = _wayInd;
	}
}
