/*
 * Spins its object about local Y each frame, lerping 0.18 toward a 5° step, about 0.9° per frame.
 */
using UnityEngine;

public class RotateBonusObj : MonoBehaviour {
	
	
	private Transform m_transform;
	
	private Transform trans {
		get {
			if (m_transform == null) {
				m_transform = transform;	
			}
			return m_transform;
		}
	}
	
	void Update (){
		
		trans.localRotation = Quaternion.Lerp (trans.localRotation, Quaternion.Euler (0f, 5f, 0f) * trans.localRotation, 0.18f);

	}
}
