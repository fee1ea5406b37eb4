/*
 * On enable, activates each window whose referenced class type equals the game manager's current
 * game mode and deactivates every other window.
 */
using UnityEngine;
using TypeReferences;

[System.Serializable]
public class ModeWindow {
	/// <summary>
	/// Limits the inspector's choice to classes derived from Mode.
	/// </summary>
	[ClassExtends(typeof(Mode))]
	public ClassTypeReference mode ;
	public GameObject window ;
}

[System.Serializable]
public class AllModeWindows{
	public ModeWindow[] modeWindows;
}


public class ModeTypeWindow : MonoBehaviour {
	
	public AllModeWindows windows;

	GameObject win;

	void OnEnable ()
	{
		win = null;
		for (int i =0;i<windows.modeWindows.Length;i++) {
			if (GameManager.Instance.currentGameMode == windows.modeWindows[i].mode.Type){
				windows.modeWindows[i].window.SetActive (true);
				win = windows.modeWindows[i].window;
			}else{
				// Keeps a window that an earlier match switched on from being hidden by a later
				// entry that shares it.
				if (win != windows.modeWindows[i].window){
					windows.modeWindows[i].window.SetActive (false);
				}
			}
		}
			
	}
	
}
