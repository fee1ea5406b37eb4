/*
 * Offsets this object's world position each late frame from the player's orientation. When the
 * level state becomes None, it looks up the Player-tagged object and its DriverFrontPos bone.
 * LateUpdate only works after both are found.
 */
using UnityEngine;

public class ShakeUICamera : MonoBehaviour {
	
	private VehicleController vehicleController;
	
	[SerializeField]
	private Transform driverPivot;
	
	[SerializeField]
	private Transform playerTransform;
	
	private Transform m_transform;
	
	private bool init;
	
	private const string driverFrontPos = "DriverFrontPos";
	
	void Awake (){
		m_transform = transform;
	}
	
	void OnEnable (){
		Delegates.OnLevelStateChanged += OnLevelStateChanged;
	}
	
	void OnDisable (){
		Delegates.OnLevelStateChanged -= OnLevelStateChanged;
	}
	
	void OnLevelStateChanged (LevelState state){
		
		if(state == LevelState.None){
			
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			
		
			if(player){
				
				playerTransform = player.transform;
				driverPivot = Custom.SearchHierarchyForBone(playerTransform, driverFrontPos);
				
				if(driverPivot != null){
					init = true;	
				}
			}
			
		}
	}
	
	void LateUpdate (){
		
		if(!init){
			return;	
		}
		
		Vector3 driverForward = driverPivot.rotation * Vector3.forward;
		
		driverForward.z = 0;
		
		Vector3 playerForward = playerTransform.rotation * Vector3.forward;
		
		// This is the y of the player's facing, 0 when level; a value like 0.2 is clamped to 0.03.
		float targetRot = playerForward.y;
		float dirY = driverForward.y * 0.19f;
		
		float clampedTargetRot = Mathf.Clamp(targetRot, -0.03f, 0.03f);
		
		// Closes 10·deltaTime of the gap per frame, about one sixth at 60 fps.
		smoothedRot = Mathf.Lerp(smoothedRot, clampedTargetRot, Time.deltaTime * 10);
		
		Vector3 addPos = new Vector3(-smoothedRot, dirY, 0);

		// Assigned as an absolute world position, so the object sits within 0.03 in x and 0.19 in
		// y of the origin.
		m_transform.position = addPos;
		
	}
	
	
	private float smoothedRot;
	
}
