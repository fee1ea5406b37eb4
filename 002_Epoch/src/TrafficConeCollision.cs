/*
 * A traffic cone that gives a bonus the first time the player or a car hits it. Each enable puts
 * the cone back at its recorded local pose, makes it kinematic, and ignores collisions between the
 * duba and car layers for one second before turning physics on. A hit ignores further collisions
 * with that collider, calls LevelManager.BonusPlus and hides the cone two seconds later.
 */
using UnityEngine;
using System.Collections;

public class TrafficConeCollision : MonoBehaviour {

	/// <summary>
	/// Set on the first qualifying hit, so each activation pays out one bonus.
	/// </summary>
	bool ok = false;
	
	const string hideFunc = "Hide";
	
	Vector3		orgPos;
	Quaternion	orgRot;
	Collider	playerCol;
	Transform trans;
	Transform m_transform
	{
		get {
			if (trans == null)
			{
				trans = transform;
				// The pose is recorded on the first access, which is ResetPosition during the
				// first enable, and every later reset returns to it.
				orgPos = trans.localPosition;
				orgRot = trans.localRotation;
			}
			return trans;
		}
	}
	
	BoxCollider m_collider;
	BoxCollider myCollider
	{
		get
		{
			if (m_collider == null)
			{
				m_collider = GetComponent<BoxCollider>();
			}
			return m_collider;
		}
	}
	
	Rigidbody rigid;
	Rigidbody m_rigid
	{
		get
		{
			if (rigid == null)
			{
				rigid = GetComponent<Rigidbody>();
			}
			return rigid;
		}
	}
	
	void OnEnable ()
	{
		ok = false;
		
		CancelInvoke (hideFunc);
		
		ResetPosition ();
		
		Physics.IgnoreLayerCollision(Layers.duba, Layers.car, true);
		
		StartCoroutine (Ignore());

		
	}
	
	IEnumerator Ignore ()
	{
		yield return Yielders.Get (1f);
		m_rigid.isKinematic = false;
		Physics.IgnoreLayerCollision(Layers.duba, Layers.car, false);
		
		// Restores contact with the collider that was ignored after the last hit.
		if (playerCol != null)
		{
			IgnoreCollision (false, playerCol);
		}
		
		
	}
	
	void OnCollisionEnter (Collision col)
	{
		if (ok)
			return;
		
		int layer = col.gameObject.layer;
		
		if (Layers.isPlayerLayer(layer) || layer == Layers.car)
		{
			ok = true;
			IgnoreCollision (true, col.collider);
			LevelManager.Instance.BonusPlus ();
			Invoke (hideFunc,2f);
		}
		
	}
	
	void IgnoreCollision (bool ignore, Collider col)
	{
		// Remembered so that the next activation's Ignore coroutine can restore collisions with
		// it.
		playerCol = col;
		Physics.IgnoreCollision  (myCollider, col, ignore);
	}
	
	void Hide ()
    {
        gameObject.SetActive (false);
		
	}
	
	
	void ResetPosition ()
	{
		m_rigid.velocity = Vector3.zero;
		m_transform.localPosition = orgPos;
		m_transform.localRotation = orgRot;
		m_rigid.isKinematic = true;
	}
	
}
