/*
 * Asset wrapping one ModeCore; ModeDB keeps it only when its active flag is set.
 */
using UnityEngine;

public class ModeObj : ScriptableObject {

	public ModeCore modeCore = new ModeCore();

}
