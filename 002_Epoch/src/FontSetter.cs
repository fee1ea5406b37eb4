/*
 * ExecuteInEditMode lets its OnEnable hook fire in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FontSetter : MonoBehaviour { 

	[ExecuteInEditMode]
	void OnEnable () {
	}
}
