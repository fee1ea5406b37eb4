/*
 * Sets up a demo scene at start. It hides the waypoint circuit and the checkpoint parent, then
 * finds the vehicle camera and a vehicle controller. If no controller exists, it spawns the user's
 * current vehicle prefab. It then moves that car onto the Respawn-tagged object.
 */
using UnityEngine;
using UnityEngine.UI;

public class DemoModeNode : MonoBehaviour {
	
	VehicleCamera cam;
	VehicleController playerCar;
	GameObject spawnpoint;
	
	void Start (){
		
		WaypointCircuit waypointCircuit = FindObjectOfType<WaypointCircuit>();
		if (waypointCircuit != null) {
			waypointCircuit.gameObject.SetActive (false);
		}
		
		GameObject checkpointParent = GameObject.FindGameObjectWithTag("CheckpointsParent");
		if (checkpointParent != null) {
			checkpointParent.gameObject.SetActive (false);
		}
		
		cam = FindObjectOfType<VehicleCamera>();
		playerCar = FindObjectOfType<VehicleController>();
		
		// Spawning reads GameManager.Instance, which must already exist here.
		if (playerCar == null) {
			Vehicle veh = GameManager.Instance.GetUserCurrentVehicleDetails();
			
			GameObject player = Custom.CreateObject(veh.playerPrefab, null);
			playerCar = player.GetComponent<VehicleController>();
		}
		
		spawnpoint = GameObject.FindGameObjectWithTag("Respawn");
		// Without a Respawn object the car keeps its existing or prefab pose.
		if(spawnpoint != null){	
			playerCar.transform.position = spawnpoint.transform.position;
			playerCar.transform.rotation = spawnpoint.transform.rotation;
		}
		
		if(cam != null && playerCar != null && cam.target == null){
		}
		
	}
}
