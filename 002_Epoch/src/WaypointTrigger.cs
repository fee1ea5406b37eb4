/*
 * When a player or AI vehicle enters, records this waypoint and the one before it on that
 * vehicle's TrackingCarInfo. When the player exits, the wrong-way warning is cleared.
 */
using UnityEngine;

public class WaypointTrigger : MonoBehaviour {
	
	public int index;
	
	private int prevInd;
	
	private Transform player;
	private bool levelSetted;
	
	
	
	private int lapCount = 2;
	private string GoFunc = "GameOver";
	
	[SerializeField]
	private bool isActive = true;
	
	
	private TrackingCarInfo tracker;
	
	void OnTriggerEnter (Collider col){
		
		if (!isActive) {
			return;				
		}
		
		int layer = col.gameObject.layer;
		if (!Layers.isPlayerLayer (layer) && !Layers.isAILayer (layer)) {
			return;			
		}
		
		tracker = col.gameObject.GetComponentInParent<TrackingCarInfo> ();
		if (tracker == null) {
			return;			
		}
		
		// Wraps around: with 10 waypoints, index 0 gives 9 as the previous one.
		if (index == 0) {
			prevInd = CachedComponents.Instance.waypoints.Length - 1;	
		} else {
			prevInd = index - 1;	
		}
		
		tracker.SetWaypoint (index, prevInd);
		
	}
	
	void OnTriggerExit (Collider col){
		
		if (!isActive) {
			return;			
		}
		
		TrackingCarInfo exited = col.gameObject.GetComponentInParent<TrackingCarInfo> ();
		// Exit checks no layer; it only needs a TrackingCarInfo marked as the player.
		if (exited != null && exited.isPlayer) {
			LevelUIs.Instance.WrongWay (false);
		}
	}
	
}
