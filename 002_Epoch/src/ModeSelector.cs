/*
 * At scene load it makes sure a GameManager exists, creating one from a prefab if none does. It
 * then activates exactly one of the game, demo or replay roots to match GameManager's current mode
 * type.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ModeSelector : MonoBehaviour {
	
	public string defaultMode;
	[SerializeField]
	private GameObject gameManagerPrefab;
	
	[SerializeField]
	private GameObject gameMode;
	[SerializeField]
	private GameObject demoMode;
	[SerializeField]
	private GameObject replayMode;
	
	public static ModeSelector Instance;
	
	private GameObject prevModeObj;
	
	void Awake (){
		
		Instance = this;
		
		if(GameManager.Instance == null){
			CreateManager();
		}
		
		SelectMode (GameManager.Instance.currentGameMode);
	}
	
	void OnEnable (){
		
		Time.timeScale = 1f;
		
	}
	
	void CreateManager (){
		GameObject gameMan = Custom.CreateObject(gameManagerPrefab, null);
		
		// defaultMode picks the setup run on the new manager; any other value leaves it as
		// created.
		if(defaultMode == "Demo"){
			gameMan.GetComponent<GameManager>().CreateDemoGame();
		}else if(defaultMode == "Replay"){
			gameMan.GetComponent<GameManager>().CreateReplayGame(GameManager.Instance.currentReplayData);
		}
	}
	
	public void CloseReplay (){
		SceneManager.LoadScene("Menu");
	}
	
	public void SelectMode (Type mode){
		
		demoMode.SetActive (mode.Equals (typeof (Demo)));
		replayMode.SetActive (mode.Equals (typeof (Replay)));
		// Any mode type other than Demo or Replay selects the normal game root.
		gameMode.SetActive (!mode.Equals (typeof (Replay)) && !mode.Equals (typeof (Demo)));
		
		if (demoMode.activeSelf) {
			prevModeObj = demoMode;
		} else if (gameMode.activeSelf) {
			prevModeObj = gameMode;
		}
		
	}
	
}
