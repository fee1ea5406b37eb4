/*
 * Only holds an Inspector-assigned array of handbrake objects and has no methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlButtonChooser : MonoBehaviour {
	
	[SerializeField]
	private GameObject[] handbrakes;
}
