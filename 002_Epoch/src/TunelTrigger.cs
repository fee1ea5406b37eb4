/*
 * Forwards stay and exit events from any collider to the TunelSetter on this object or a parent,
 * found once and cached.
 */
using UnityEngine;

public class TunelTrigger : MonoBehaviour {
	
	private TunelSetter m_setter;
	
	private TunelSetter setter {
		get {
			if (m_setter == null) {
				m_setter = GetComponentInParent<TunelSetter> ();	
			}
			return m_setter;
		}
	}
	
	void OnTriggerExit (Collider col){
		setter.OnExit (gameObject);
	}
	
	void OnTriggerStay (Collider col){
		setter.OnStay (gameObject);
	}
}
