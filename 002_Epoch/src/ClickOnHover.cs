/*
 * When the pointer starts hovering, an NGUI OnClick message is sent to this object.
 */
using UnityEngine;

public class ClickOnHover : MonoBehaviour {

	void OnHover(bool isHovered) {
		if(isHovered) {
			UICamera.Notify(gameObject, "OnClick", null);
		}
	}
}
