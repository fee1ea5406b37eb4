/*
 * Dims a scene light and its shadow strength while the player is inside any tunnel trigger
 * reporting to it. The values recorded on enable come back once all those triggers are left. A
 * list of occupied triggers decides when the tunnel is empty, and AIManager is told of each
 * change.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TunelSetter : MonoBehaviour {
	
	[SerializeField]
	private Light sceneLight;
	[SerializeField]
	private float enterIntensity = 0.4f, smoothness = 2f;
	[SerializeField]
	private float enterStrength;
	
	private List<GameObject> triggers = new List<GameObject> ();
	
	private float orgStrength, orgIntensity;
	private float targetStrength, targetIntensity;
	private bool turnLight;
	
	void OnEnable (){
		orgStrength = sceneLight.shadowStrength;	
		orgIntensity = sceneLight.intensity;
		targetStrength = orgStrength;
		targetIntensity = orgIntensity;
	}
	
	public void OnExit (GameObject trigger){
		if (triggers.Contains(trigger)) {
			triggers.Remove(trigger);
		}
		
		// With overlapping triggers, leaving one while still inside another keeps the dim targets.
		if (triggers.Count == 0) {
			targetStrength = orgStrength;
			targetIntensity = orgIntensity;
			
			if(AIManager.Instance != null){
				AIManager.Instance.PlayerInTunnel(false);
			}
		}
	}
	
	public void OnStay (GameObject trigger){
		if (!triggers.Contains(trigger)) {
			triggers.Add (trigger);
		}	
		targetStrength = enterStrength;
		targetIntensity = enterIntensity;
		
		if(AIManager.Instance != null){
			AIManager.Instance.PlayerInTunnel(true);
		}
	}
	
	void LateUpdate (){
		if (!Mathf.Approximately(sceneLight.shadowStrength, targetStrength)) {
			// MoveTowards steps linearly: at smoothness 2, intensity goes from 1 to the default
			// 0.4 in 0.3 seconds.
			sceneLight.shadowStrength = Mathf.MoveTowards(sceneLight.shadowStrength, targetStrength, Time.deltaTime * smoothness);
		}
		if (!Mathf.Approximately(sceneLight.intensity, targetIntensity)) {
			sceneLight.intensity = Mathf.MoveTowards(sceneLight.intensity, targetIntensity, Time.deltaTime * smoothness);
		}
	}
	
}
