/*
 * Polls its particle system every five frames once enabled, and when no particles are alive,
 * children included, deactivates or destroys its game object.
 */
using UnityEngine;
using System.Collections;
[RequireComponent (typeof(ParticleSystem))]
public class AutoDestruct : MonoBehaviour {
	
	public bool OnlyDeactivate = true;
	
	void OnEnable (){
		StartCoroutine(CheckIfAlive ());
	}
 
	IEnumerator CheckIfAlive (){
		
		while(true){
			for(int i=0; i<5; i++){
				yield return null;
			}
			
			if (!GetComponent<ParticleSystem>().IsAlive(true)){
				if(OnlyDeactivate){
					gameObject.SetActive(false);
				}else{
					Destroy(gameObject);
				}
				break;
			}
		}
	}
}
