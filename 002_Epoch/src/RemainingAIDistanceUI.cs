/*
 * Shows a distance label in world space. ShowDistance activates the label's object and writes the
 * distance formatted by Custom.ToDistanceFormat2, and Hide clears the label and deactivates it.
 * Every LateUpdate the object is turned so that its forward axis points from the vehicle camera
 * toward the object.
 */
using UnityEngine;

public class RemainingAIDistanceUI : MonoBehaviour {

	UILabel m_label;
	UILabel label
	{
		get
		{
			if (m_label == null)
			{
				// Uses the first UILabel found on this object or its children.
				m_label = GetComponentInChildren<UILabel>();
			}
			return m_label;
		}
	}
	
	GameObject m_textObj;
	GameObject textObj{
		get{
			if (m_textObj == null)
			{
				m_textObj = label.gameObject;
			}
			return m_textObj;
		}
	}

	Transform m_transform;
	Transform m_CamTransform;
		
	Transform camTransform{
		get{
			if (m_CamTransform == null)
			{
				// Uses the vehicle camera controller from CachedComponents, looked up on first use
				// and then cached.
				m_CamTransform = CachedComponents.Instance.vehicleCameraController.transform;
			}
			return m_CamTransform;
		}
	}

	Transform trans{
		get{
			if (m_transform == null)
			{
				m_transform = transform;
			}
			return m_transform;
		}
	}

    
    public void ShowDistance (float distance) {
		label.text = string.Empty;
		textObj.SetActive(true);
        label.text = Custom.ToDistanceFormat2(distance);
	}
	
	public void Hide ()
	{
		label.text = string.Empty;
		textObj.SetActive(false);
	}
	
	void LateUpdate () {
		Vector3 relativePos = trans.position - camTransform.position;
		
        // LookRotation of the camera-to-object vector keeps the label turned toward the camera.
        trans.rotation = Quaternion.LookRotation(relativePos);
	}
		
}
