// The track scenes' replay root (ModeSelector.replayMode) and each track scene's variants started in Demo and in Replay mode:
// the same scene with ModeSelector.defaultMode set, as a developer plays a track scene directly in the editor.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Host.Build;

namespace Host
{
	public static partial class Scenes
	{
		// <track>Demo and <track>Replay, after the tracks' build indexes.
		static void RegisterModeScenes()
		{
			List<TrackObj> tracks = Data.Asset<TrackDB>().allTracks.tracks;
			string[] modes = { "Demo", "Replay" };
			for (int i = 0; i < tracks.Count; i++)
				for (int m = 0; m < modes.Length; m++)
				{
					string mode = modes[m];
					SceneManager.Register(50 + i * modes.Length + m, tracks[i].m_track.sceneName + mode, () =>
					{
						Track();
						Set(Object.FindObjectOfType<ModeSelector>(), "defaultMode", mode);
					});
				}
		}

		// ReplayModeNode with its ReplayLevelManager, the replay panel, the window shown when the replay is over,
		// and the track-side cameras, each switched on by its trigger.
		static GameObject ReplayRoot(GameObject selector)
		{
			GameObject root = Obj("Replay", selector, false);
			Add<ReplayLevelManager>(Obj("ReplayLevelManager", root));

			GameObject ui = Obj("ReplayUI", root);
			GameObject black = Obj("BlackBg", ui);
			Add<UIPanel>(black);
			Add<HideBlackBg>(black);
			Add<ShowReplayPanelArea>(Obj("TapArea", ui));

			GameObject panel = Obj("ReplayPanel", ui);
			GameObject buttons = Obj("Buttons", panel);
			Add<UIPanel>(buttons);
			GameObject state = Obj("Recording", panel, false);
			GameObject recIcon = Sprite("RecIcon", state).gameObject;
			GameObject pauseIcon = Sprite("PausedIcon", state, false).gameObject;
			UILabel recLabel = Label("Label", state, "");
			Add<RecordingStateUI>(state, "label", recLabel, "pauseIcon", pauseIcon, "recIcon", recIcon);
			Add<ReplayPanelUI>(panel, "buttonPanel", buttons, "playbackButton", PanelButton("Play", buttons, "PLAY", "Playback"), "pausePlaybackButton", PanelButton("Pause", buttons, "II", "Pause"),
				"startRecordingButton", PanelButton("Record", buttons, "REC", "Record"), "stopRecordingButton", PanelButton("StopRecording", buttons, "STOP", "StopRecording"),
				"rewindPlaybackButton", PanelButton("Rewind", buttons, "<<", "Rewind").GetComponent<UIButton>(), "fwdPlaybackButton", PanelButton("FastForward", buttons, ">>", "FastForward").GetComponent<UIButton>(),
				"quitButton", PanelButton("Quit", buttons, "X", "Quit"), "onRecordingStateObj", state, "prepareForRecordingObj", Label("GetReadyToRecord", panel, "RECORDING STARTS", false).gameObject,
				"recordingPausedIcon", pauseIcon, "recLabel", recLabel.gameObject, "shareReplayKitButton", PanelButton("ShareReplayKit", buttons, "SHARE", "Share"),
				"shareEveryplayButton", PanelButton("ShareEveryplay", buttons, "SHARE", "Share"), "camButton", PanelButton("Camera", buttons, "CAM", "ChangeCamera"), "deactiveThese", new GameObject[0]);

			GameObject over = Obj("ReplayOver", ui, false);
			Label("Title", over, "REPLAY OVER");
			Button("Menu", over, "MENU").GetComponent<UIButton>().onClick.Add(new EventDelegate(Add<ModeSelector>(selector), "CloseReplay"));
			Add<ReplayModeNode>(root, "gameOverUI", over, "replayPanelUI", panel);

			// A camera beside the road after each corner, looking at the car from its trigger on; the last one keeps its own aim (ReplayCamera).
			// The trigger is the camera's pivot, unturned when its camera comes on: a parent turns it along the road.
			for (int c = 0; c < corners.Length; c++)
			{
				Vector3 side = corners[(c + 1) % corners.Length] - corners[c];
				GameObject roadside = Obj("Roadside" + c, root);
				roadside.transform.rotation = Quaternion.LookRotation(side);
				GameObject trigger = Trigger("ReplayCamera" + c, roadside, corners[c] + side.normalized * 30f, side);
				trigger.layer = Layers.replayCameraTrigger;
				GameObject cam = Obj("Camera", trigger, false);
				cam.transform.localPosition = new Vector3(15f, 4f, 25f);
				Add<Camera>(cam);
				bool last = c == corners.Length - 1;
				if (last)
					Add<ReplayCamera>(cam);
				Add<ReplayCameraTrigger>(trigger, "lookAtPlayer", !last, "shake", c == 0);
			}
			return root;
		}

		static GameObject PanelButton(string name, GameObject parent, string caption, string button)
		{
			GameObject go = Button(name, parent, caption);
			Add<ReplayPanelButton>(go, "button", button);
			return go;
		}
	}
}
