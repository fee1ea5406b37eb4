/*
 * Shows a cup tinted gold, silver or bronze that fades in and spins. SetCup picks the tint and
 * zeroes its alpha; each Update then eases alpha toward 1 and turns the cup about local Y.
 */
using UnityEngine;

public class Cup3D : MonoBehaviour {
	
	[SerializeField]
	private Color gold = Color.yellow, silver = Color.gray, bronz = Color.white;
	
	private Transform m_trans;
	private Transform trans {
		
		get {
			if (m_trans == null) {
				m_trans = transform;
			}
			return m_trans;
		}
	}
	
	private Material mat;
	private Material material {
		get {
			if (mat == null) {
				// Reading .material gives this renderer its own material instance, so tint changes
				// stay on this cup.
				mat = GetComponent<MeshRenderer>().material;
			}
			return mat;
		}
	}
	
	private const string colorVal = "_Color";
	
	[SerializeField]
	private float rotateSpeed = 2f;
	[SerializeField]
	private float opacitySpeed = 1f;
	
	private float rotationLeft = 360f;
	
	private TweenPosition tweenPos;
	
	private Camera m_uiCam;
	
	private Camera uiCamera {
		get {
			if (m_uiCam == null) {
				m_uiCam = NGUITools.FindCameraForLayer (Layers.UI);
			}
			return m_uiCam;
		}
	}
	
	private bool isFirst = true;
	
	public void SetCup (CupType cup){

		Color col = Color.white;		
		
		if (cup.Equals (CupType.Gold)) {
			col = gold;
		} else if (cup.Equals (CupType.Silver)) {
			
			col = silver;
			
		} else if (cup.Equals (CupType.Bronz)) {
			
			col = bronz;
		}
		
		else {
			// Any other cup type hides the object, but a white, transparent tint is still written
			// below.
			gameObject.SetActive (false);
		}
		
		
		col.a = 0f;
		
		material.SetColor (colorVal, col);
	}
	
	private void Update (){
		if (trans == null || material == null) {
			return;	
		}
		
		
		Color cur = material.GetColor (colorVal);
		cur.a = Mathf.Lerp (cur.a, 1f, Time.deltaTime * opacitySpeed);
	
		material.SetColor (colorVal, cur);
		
		// Lerping 0.18 of the way toward a rotateSpeed-degree step turns about 0.36° per frame at
		// the default 2.
		trans.localRotation = Quaternion.Lerp (trans.localRotation, Quaternion.Euler (0f, rotateSpeed, 0f) * trans.localRotation, 0.18f);
	}
}
