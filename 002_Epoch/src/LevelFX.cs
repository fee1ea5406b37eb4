/*
 * Singleton that, one frame after Start, creates one inactive copy of each of the wood, metal and
 * snow crash particle prefabs and hands them out by surface tag.
 */
using UnityEngine;

using System.Collections;

public class LevelFX : MonoBehaviour {
	
	public static LevelFX Instance;
	
	[SerializeField]
	private GameObject woodCrashParticle, metalCrashParticle, snowCrashParticle;
	
	private GameObject woodParticlePool;
	private GameObject metalParticlePool;
	private GameObject snowParticlePool;
	
	private int particlePoolCount = 1;
	
	void Awake (){
		Instance = this;		
	}
	
	IEnumerator Start (){
		
		yield return null;
		
		PoolParticles();
	}
	
	void PoolParticles (){
		
		// Each pass overwrites the three fields, so they hold the copies made on the last pass.
		for (int i = 0; i < particlePoolCount; i++) {
			
			woodParticlePool = Custom.CreateObject(woodCrashParticle, null);
			woodParticlePool.SetActive(false);
			
			metalParticlePool = Custom.CreateObject(metalCrashParticle, null);
			metalParticlePool.SetActive(false);
			
			snowParticlePool = Custom.CreateObject(snowCrashParticle, null);
			snowParticlePool.SetActive(false);
			
		}
		
	}
	
	public GameObject GetPooledParticle (string tag){
		
		// Metal and AI share the metal particle; other tags return null, as do all tags before
		// pooling has run.
		if (tag.Equals("Metal") || tag.Equals ("AI")) {
			return metalParticlePool;
		} else if (tag.Equals ("Wood")) {
			return woodParticlePool;			
		} else if (tag.Equals ("Snow")) {
			return snowParticlePool;
		}
		
		return null;
	}
}
