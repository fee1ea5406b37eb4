/*
 * Holds a MenuWindow value, set in the Inspector, on this object.
 */
using UnityEngine;

public class WindowUI : MonoBehaviour {

	public MenuWindow window;

}
