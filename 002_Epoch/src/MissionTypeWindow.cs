/*
 * On enable, activates each result window whose mission type matches the level's main mission type
 * and deactivates every other window.
 */
using UnityEngine;
using TypeReferences;

[System.Serializable]
public class ResultWindow {
	public MissionType missionType ;
	public GameObject window ;
}

[System.Serializable]
public class AllWindows{
	public ResultWindow[] resultWindows;
}


public class MissionTypeWindow : MonoBehaviour {
	
	public AllWindows windows;

	GameObject win;

	void OnEnable ()
	{
		win = null;
		for (int i =0;i<windows.resultWindows.Length;i++) {
			if (LevelManager.Instance.mainMissionType == windows.resultWindows[i].missionType){
				windows.resultWindows[i].window.SetActive (true);
				win = windows.resultWindows[i].window;
			}else{
				// Keeps a window that an earlier matching entry just switched on from being turned
				// off when the same GameObject is listed again.
				if (win != windows.resultWindows[i].window){
					windows.resultWindows[i].window.SetActive (false);
				}
			}
		}
			
	}
	
}
