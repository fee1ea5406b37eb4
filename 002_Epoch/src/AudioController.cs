/*
 * Plays, stops and scales the game's sound effects and music through one persistent
 * AudioController instance. Awake records each source's inspector volume once; every play method
 * later sets the live volume to that base times the global volume option, and checks the
 * sound-effects, UI-sound or music toggle first. Scene load and unload events choose between the
 * menu and level soundtracks by looking up the scene name in the track table. Static game events
 * pause the audio by muting sources, rescale the soundtracks, toggle music and silence ongoing
 * effects before an ad. Awake must run before any play method, because it captures the base
 * volumes those methods multiply.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Each serialized field is one AudioSource assigned in the inspector, and each public method below
/// drives exactly one of them, apart from the pause and resume helpers.
/// </summary>
public class AudioController : MonoBehaviour {
	[SerializeField, Header("SOUNDTRACK")]
	AudioSource menuSoundtrack;
	[SerializeField]
	AudioSource levelSoundtrack;

	[SerializeField, Header("BASLANGIC")]
	AudioSource getReady;
	[SerializeField]
	AudioSource roundIn;
	[SerializeField]
	AudioSource roundOut;
	[SerializeField]
	AudioSource go;

	[SerializeField, Header("GAME OVER"), Space(5)]
	AudioSource finish;
	[SerializeField]
	AudioSource hiscore;
	[SerializeField]
	AudioSource gameOverRow;
	[SerializeField]
	AudioSource totalEarnings;
	[SerializeField]
	AudioSource counter;

	[SerializeField]
	AudioSource gameOver;
	[SerializeField]
	AudioSource crowd;

	[SerializeField, Header("GENEL"), Space(5)]
	AudioSource achievementUnlocked;
	[SerializeField]
	AudioSource checkpoint;
	[SerializeField]
	AudioSource drifting;
	[SerializeField]
	AudioSource overtake;
	[SerializeField]
	AudioSource prize;

	[SerializeField]
	AudioSource fxOpen;

	[SerializeField]
	AudioSource timeAlert;
	[SerializeField]
	AudioSource timeUpCounter;
	[SerializeField]
	AudioSource flip;
	[SerializeField]
	AudioSource coin;
	[SerializeField]
	AudioSource duba;
	[SerializeField]
	AudioSource driftEarned;

	[SerializeField, Header("BUTONLAR/UI"), Space(5)]
	AudioSource unlock;
	[SerializeField]
	AudioSource upgrade;
	[SerializeField]
	AudioSource paint;
	[SerializeField]
	AudioSource errorMsg;

	/// <summary>
	/// The first instance to run Awake claims this slot, and any later copy destroys its own
	/// GameObject.
	/// </summary>
	public static AudioController Instance;

	/// <summary>
	/// These base volumes come from the inspector values and are captured once. Play methods
	/// multiply them, not the live volume, so repeated calls never compound: with a base of 0.8 and
	/// a volume option of 0.5, every call sets 0.4.
	/// </summary>
	float getReadyOrgVol;
	float roundInOrgVol;
	float roundOutOrgVol;
	float goOrgVol;

	float finishOrgVol;
	float hiscoreOrgVol;
	float gameOverRowOrgVol;
	float totalEarningsOrgVol;
	float counterOrgVol;

	float gameoverOrgVol;

	float achievementUnlockedOrgVol;
	float checkpointOrgVol;
	float driftingOrgVol;
	float overtakeOrgVol;
	float prizeOrgVol;
	float fxOpenOrgVol;
	float timeAlertOrgVol;
	float timeUpCounterOrgVol;
	float flipOrgVol;

	float menuSoundtrackOrgVol;
	/// <summary>
	/// This base is overwritten on every level scene load with that track's musicVolume, so it
	/// holds the inspector value only until the first level loads.
	/// </summary>
	float levelSoundtrackOrgVol;
	float coinOrgVol;

	float crowdOrgVol;
	float dubaOrgVol;
	float driftEarnedOrgVol;

	float unlockOrgVol;
	float upgradeOrgVol;
	float paintOrgVol;
	float errorMsgOrgVol;

	/// <summary>
	/// Each scene load and unload sets this flag, and OnSoundtrackStateChanged reads it to choose
	/// which soundtrack a music toggle affects.
	/// </summary>
	bool isLevelScene = true;

	/// <summary>
	/// Holds every AudioSource on this object and its children, inactive ones included. The pause,
	/// resume and mute loops work only on this set.
	/// </summary>
	AudioSource[] sources;

	void Awake () {
		// The duplicate returns before subscribing. When its OnDestroy then runs, removing
		// handlers that were never added does nothing and leaves the singleton's handlers in
		// place.
		if (Instance != null && Instance != this) {
			Destroy(this.gameObject);
			return;
		}

		Delegates.OnGamePaused += OnGamePaused;
		Delegates.OnVolumeChanged += OnVolumeChanged;
		Delegates.OnSoundtrackStateChanged += OnSoundtrackStateChanged;

		SceneManager.sceneLoaded += OnSceneLoaded;
		SceneManager.sceneUnloaded += OnSceneUnLoaded;
		Delegates.OnAdWillDisplay += OnAdWillDisplay;

		Instance = this;

		// Passing true includes sources on inactive children, so pausing also reaches sources that
		// are switched off at this moment.
		sources = GetComponentsInChildren<AudioSource>(true);

		// Every serialized source must be assigned, because this reads the volume of each one. It
		// must also run before any play method overwrites those volumes.
		GetOrgVolumes ();
	}

	/// <summary>
	/// Passing false stops each looping or repeating sound. When sound effects are off, each method
	/// still stops its source before returning. Apart from CrowdClamping, a source with no clip
	/// returns early and is left as it is.
	/// </summary>
	void OnAdWillDisplay () {
		CrowdClamping (false);
		Counter (false);
		TimeUpCounter (false);
		TotalEarnings (false);
		GameOverRow (false);
		TimeAlert (false);
	}

	void OnSceneLoaded (Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode) {
		// A scene counts as a level only if GameManager exists and the scene name is a key in
		// tracksByName. Any other scene, and any scene loaded while GameManager is absent, counts
		// as a menu.
		isLevelScene = GameManager.Instance != null && GameManager.Instance.tracksByName.ContainsKey (scene.name);

		if (isLevelScene) {
			// The base volume and clip are set before LevelSoundtrack runs, so its scaling uses
			// this track's musicVolume. For example, a musicVolume of 0.7 with a volume option of
			// 0.5 gives a target of 0.35.
			levelSoundtrackOrgVol = GameManager.Instance.tracksByName [scene.name].musicVolume;
			levelSoundtrack.clip = GameManager.Instance.tracksByName [scene.name].soundtrack;
			LevelSoundtrack (true);
		} else {
			MenuSoundtrack (true);
		}
	}

	void OnSceneUnLoaded (Scene scene) {
		// The flag is computed from the scene being unloaded, so the stop goes to the soundtrack
		// that belonged to that scene.
		isLevelScene = GameManager.Instance != null && GameManager.Instance.tracksByName.ContainsKey (scene.name);

		if (isLevelScene) {
			LevelSoundtrack (false);
		} else {
			MenuSoundtrack (false);
		}
	}

	void OnEnable () {
		StopAll ();
	}

	public void PauseAll () {
		try {
			// Only sources that are playing are paused. An exception on any source ends the loop
			// and is logged, which leaves the remaining sources untouched.
			foreach (AudioSource source in sources) {
				if (source.isPlaying) {
					source.Pause ();
				}
			}
		} catch (System.Exception exc) {
			Custom.DebugLog (exc.Message);
		}
	}

	public void ResumeAll () {
		try {
			for (int i = 0; i < sources.Length; i++) {
				var source = sources [i];
				// UnPause is called on every source, whether or not PauseAll paused it.
				source.UnPause ();
			}
		} catch (System.Exception exc) {
			Custom.DebugLog (exc.Message);
		}
	}

	void OnDestroy () {
		// The events are static, so without these removals they would keep calling handlers on a
		// destroyed component.
		Delegates.OnGamePaused -= OnGamePaused;
		Delegates.OnVolumeChanged -= OnVolumeChanged;
		Delegates.OnSoundtrackStateChanged -= OnSoundtrackStateChanged;

		SceneManager.sceneLoaded -= OnSceneLoaded;
		SceneManager.sceneUnloaded -= OnSceneUnLoaded;
		Delegates.OnAdWillDisplay -= OnAdWillDisplay;
	}

	void OnSoundtrackStateChanged (bool state) {
		if (!isLevelScene)
			MenuSoundtrack (state);
		else
			LevelSoundtrack (state);
	}

	/// <summary>
	/// The stored bases are multiplied, not the current volumes, so a base of 0.6 at vol 0.5 always
	/// gives 0.3. Effect volumes are not touched here; each effect picks up the new option the next
	/// time its method runs.
	/// </summary>
	void OnVolumeChanged (float vol) {
		menuSoundtrack.volume = menuSoundtrackOrgVol * vol;
		levelSoundtrack.volume = levelSoundtrackOrgVol * vol;
	}

	/// <summary>
	/// Pausing mutes instead of pausing, so clips keep advancing silently. Resuming unmutes every
	/// muted source, which also clears a mute set by MuteLevelSoundtrack.
	/// </summary>
	void OnGamePaused (bool isPaused) {
		for (int i = 0; i < sources.Length; i++) {
			var source = sources [i];

			if (isPaused && source.isPlaying) {
				source.mute = true;
			} else if (!isPaused && source.mute) {
				source.mute = false;
			}
		}
	}

	public void StopAll () {
	}

	/// <summary>
	/// The values must be read before any play method writes a scaled volume. A later call would
	/// capture the scaled values as bases and shrink every sound again.
	/// </summary>
	void GetOrgVolumes () {
		getReadyOrgVol = getReady.volume;
		roundInOrgVol = roundIn.volume;
		roundOutOrgVol = roundOut.volume;
		goOrgVol = go.volume;

		finishOrgVol = finish.volume;
		hiscoreOrgVol = hiscore.volume;
		gameOverRowOrgVol = gameOverRow.volume;
		totalEarningsOrgVol = totalEarnings.volume;
		counterOrgVol = counter.volume;

		gameoverOrgVol = gameOver.volume;

		achievementUnlockedOrgVol = achievementUnlocked.volume;
		checkpointOrgVol = checkpoint.volume;
		driftingOrgVol = drifting.volume;
		overtakeOrgVol = overtake.volume;
		prizeOrgVol = prize.volume;
		fxOpenOrgVol = fxOpen.volume;
		timeAlertOrgVol = timeAlert.volume;
		timeUpCounterOrgVol = timeUpCounter.volume;
		flipOrgVol = flip.volume;

		menuSoundtrackOrgVol = menuSoundtrack.volume;
		levelSoundtrackOrgVol = levelSoundtrack.volume;
		coinOrgVol = coin.volume;

		crowdOrgVol = crowd.volume;
		dubaOrgVol = duba.volume;
		driftEarnedOrgVol = driftEarned.volume;

		unlockOrgVol = unlock.volume;
		upgradeOrgVol = upgrade.volume;
		paintOrgVol = paint.volume;
		errorMsgOrgVol = errorMsg.volume;
	}

	/// <summary>
	/// The effect methods mostly share this pattern. A missing clip makes the call a no-op. With
	/// sound effects off, the source stops whatever play is. Otherwise the volume is rescaled, and
	/// the source starts only if it is idle, so repeated calls never restart it. Without
	/// GameManager the source plays at its current volume, and any exception is logged.
	/// </summary>
	public void GetReady (bool play = true) {
		try {
			if (getReady.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					getReady.Stop ();
					return;
				}

				getReady.volume = getReadyOrgVol * GameManager.Instance.options.volume;
			}

			if (play && !getReady.isPlaying) {
				getReady.Play ();
			} else if (!play) {
				getReady.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void RoundIn (bool play = true) {
		try {
			if (roundIn.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					roundIn.Stop ();
					return;
				}

				roundIn.volume = roundInOrgVol * GameManager.Instance.options.volume;
			}

			if (play && !roundIn.isPlaying) {
				roundIn.Play ();
			} else if (!play) {
				roundIn.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void RoundOut (bool play = true) {
		try {
			if (roundOut.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					roundOut.Stop ();
					return;
				}

				roundOut.volume = roundOutOrgVol * GameManager.Instance.options.volume;
			}

			if (play && !roundOut.isPlaying) {
				roundOut.Play ();
			} else if (!play) {
				roundOut.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void Go (bool play = true) {
		try {
			if (go.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					go.Stop ();
					return;
				}

				go.volume = goOrgVol * GameManager.Instance.options.volume;
			}

			if (play && !go.isPlaying) {
				go.Play ();
			} else if (!play) {
				go.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void RoundFinished (bool play = true) {
		try {
			StopAll ();

			if (finish.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					finish.Stop ();
					return;
				}

				finish.volume = finishOrgVol * GameManager.Instance.options.volume;
			}

			if (play && !finish.isPlaying) {
				finish.Play ();
			} else if (!play) {
				finish.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	/// <summary>
	/// There is no default argument, so callers must say play or stop. This is the only method
	/// without a clip check, so it reaches the toggle and volume logic even with no clip.
	/// </summary>
	public void CrowdClamping (bool play) {
		try {
			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					crowd.Stop ();
					return;
				}
					
				crowd.volume = crowdOrgVol * GameManager.Instance.options.volume;
			}

			if (play && !crowd.isPlaying) {
				crowd.Play ();
			} else if (!play) {
				crowd.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void HiScore (bool play = true) {
		try {
			if (hiscore.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					hiscore.Stop ();
					return;
				}

				hiscore.volume = hiscoreOrgVol * GameManager.Instance.options.volume;
			}

			if (play && !hiscore.isPlaying) {
				hiscore.Play ();
			} else if (!play) {
				hiscore.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void GameOverRow (bool play = true) {
		try {
			if (gameOverRow.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					gameOverRow.Stop ();
					return;
				}

				gameOverRow.volume = gameOverRowOrgVol * GameManager.Instance.options.volume;
			}

			if (play) {
				// PlayOneShot layers a new copy on every call, even while one is playing, so rapid
				// calls overlap. Stop cuts them all.
				gameOverRow.PlayOneShot (gameOverRow.clip);
			} else if (!play) {
				gameOverRow.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void TotalEarnings (bool play = true) {
		try {
			// The source reference itself is also checked here, not just its clip.
			if (totalEarnings == null || totalEarnings.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					totalEarnings.Stop ();
					return;
				}

				totalEarnings.volume = totalEarningsOrgVol * GameManager.Instance.options.volume;
			}

			if (play && !totalEarnings.isPlaying) {
				totalEarnings.Play ();
			} else if (!play) {
				totalEarnings.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void Counter (bool play = true) {
		try {
			if (counter == null || counter.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					counter.Stop ();
					return;
				}

				counter.volume = counterOrgVol * GameManager.Instance.options.volume;
			}

			if (play && !counter.isPlaying) {
				counter.Play ();
			}
			// This is a separate test rather than else-if, but play and !play exclude each other,
			// so the result is the same.
			if (!play) {
				counter.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void AchievementUnlocked (bool play = true) {
		try {
			if (achievementUnlocked.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					achievementUnlocked.Stop ();
					return;
				}

				achievementUnlocked.volume = achievementUnlockedOrgVol * GameManager.Instance.options.volume;
			}

			if (play && !achievementUnlocked.isPlaying) {
				achievementUnlocked.Play ();
			} else if (!play) {
				achievementUnlocked.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void Checkpoint (bool play = true) {
		try {
			if (checkpoint.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					checkpoint.Stop ();
					return;
				}

				checkpoint.volume = checkpointOrgVol * GameManager.Instance.options.volume;
			}

			if (play && !checkpoint.isPlaying) {
				checkpoint.Play ();
			} else if (!play) {
				checkpoint.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void Drifting (bool play = true) {
		try {
			if (drifting.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					drifting.Stop ();
					return;
				}

				drifting.volume = driftingOrgVol * GameManager.Instance.options.volume;
			}

			if (play && !drifting.isPlaying) {
				drifting.Play ();
			} else if (!play) {
				drifting.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void Overtaked (bool play = true) {
		try {
			if (overtake.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					overtake.Stop ();
					return;
				}

				overtake.volume = overtakeOrgVol * GameManager.Instance.options.volume;
			}

			if (play) {
				overtake.PlayOneShot (overtake.clip);
			} else if (!play) {
				overtake.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void Prize (bool play = true) {
		try {
			if (prize.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					prize.Stop ();
					return;
				}

				prize.volume = prizeOrgVol * GameManager.Instance.options.volume;
			}
		
			if (play && !prize.isPlaying) {
				prize.Play ();
			} else if (!play) {
				prize.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void FxOpen (bool play = true) {
		try {
			if (fxOpen.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					fxOpen.Stop ();
					return;
				}

				fxOpen.volume = fxOpenOrgVol * GameManager.Instance.options.volume;
			}

			if (play && !fxOpen.isPlaying) {
				fxOpen.Play ();
			} else if (!play) {
				fxOpen.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void TimeAlert (bool play = true) {
		try {
			if (timeAlert.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					timeAlert.Stop ();
					return;
				}

				timeAlert.volume = timeAlertOrgVol * GameManager.Instance.options.volume;
			}


			// A call made while the alert is already playing switches looping on, so the alert
			// keeps repeating. For example, the first call plays it once and a second call during
			// that play makes it loop. Stop leaves loop set to true.
			if (play) {
				if (timeAlert.isPlaying) {
					timeAlert.loop = true;
				} else {
					timeAlert.Play ();
				}
			} else if (!play) {
				timeAlert.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void TimeUpCounter (bool play = true) {
		try {
			if (timeUpCounter.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					timeUpCounter.Stop ();
					return;
				}

				timeUpCounter.volume = timeUpCounterOrgVol * GameManager.Instance.options.volume;
			}
		
			if (play) {
				// A one-shot, so each call adds another overlapping tick.
				timeUpCounter.PlayOneShot (timeUpCounter.clip);
			} else if (!play) {
				timeUpCounter.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void TimeUp (bool play = true) {
		try {
			// This check comes before the soundtrack change, so without a game-over clip the level
			// music keeps its volume.
			if (gameOver.clip == null) {
				return;
			}

			StopAll ();
			// This lowers the music before the sound-effects toggle is checked, so it happens even
			// when effects are off.
			DecreaseLevelSoundtrackVolume ();

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					gameOver.Stop ();
					return;
				}

				gameOver.volume = gameoverOrgVol * GameManager.Instance.options.volume;
			}
		
			if (play && !gameOver.isPlaying) {
				gameOver.Play ();
			} else if (!play) {
				gameOver.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void Flip (bool play = true) {
		try {
			if (flip.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					flip.Stop ();
					return;
				}

				flip.volume = flipOrgVol * GameManager.Instance.options.volume;
			}

			if (play && !flip.isPlaying) {
				flip.Play ();
			} else if (!play) {
				flip.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void MenuSoundtrack (bool play = true) {
		try {
			if (menuSoundtrack.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				// Music sources are gated by the music toggle, not the sound-effects toggle.
				if (GameManager.Instance.options.music == false) {
					menuSoundtrack.Stop ();
					return;
				}

				menuSoundtrack.volume = menuSoundtrackOrgVol * GameManager.Instance.options.volume;
			}

			if (play && !menuSoundtrack.isPlaying) {
				menuSoundtrack.Play ();
			} else if (!play) {
				menuSoundtrack.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void LevelSoundtrack (bool play = true) {
		try {
			if (levelSoundtrack.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.music == false) {
					levelSoundtrack.Stop ();
					return;
				}

				var vol = levelSoundtrackOrgVol * GameManager.Instance.options.volume;
				// Raising the volume fades it in over 0.5 seconds, while lowering it snaps at
				// once. For example, after DecreaseLevelSoundtrackVolume cuts 0.8 to 0.32, this
				// call fades from 0.32 back to 0.8 when the volume option is 1.
				if (vol > levelSoundtrack.volume) {
					TweenVolume.Begin (levelSoundtrack.gameObject, 0.5f, vol);
				} else {
					levelSoundtrack.volume = vol;
				}
			}

			if (play) {
				// Clears any mute left by MuteLevelSoundtrack or by pausing, so a resumed
				// soundtrack can be heard.
				levelSoundtrack.mute = false;
			}

			// If the source is already playing, Play is not called again, so a track keeps its
			// position.
			if (play && !levelSoundtrack.isPlaying) {
				levelSoundtrack.Play ();
			} else if (!play) {
				levelSoundtrack.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void Coin (bool play = true) {
		try {
			if (coin.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					coin.Stop ();
					// Resetting mute on the off paths clears a mute that pausing may have set, so
					// the next play is audible.
					coin.mute = false;
					return;
				}

				coin.volume = coinOrgVol * GameManager.Instance.options.volume;
			}

			if (play && !coin.isPlaying) {
				coin.Play ();
			} else if (!play) {
				coin.Stop ();
				coin.mute = false;
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void DecreaseLevelSoundtrackVolume (bool slow = true) {
		try {
			// Each slow call multiplies the current volume, so the cuts compound: 0.8 becomes
			// 0.32, then 0.128. The && chain reads GameManager only when slow is true and the
			// volume is above zero.
			if (slow && levelSoundtrack.volume > 0 && GameManager.Instance.options.music) {
				levelSoundtrack.volume *= 0.4f;
			} else {
				// This branch restores the scaled volume through LevelSoundtrack, and also starts
				// the track if it is stopped.
				LevelSoundtrack (true);
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void MuteLevelSoundtrack () {
		try {
			// Only a playing track with a clip is muted. LevelSoundtrack(true), or resuming from a
			// pause, clears the mute.
			if (levelSoundtrack.clip != null && levelSoundtrack.isPlaying) {
				levelSoundtrack.mute = true;
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	/// <summary>
	/// There is no default argument. PlayOneShot lets several copies overlap, and turning effects
	/// off also resets mute.
	/// </summary>
	public void PlayDuba (bool play) {
		try {
			if (duba.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					duba.Stop ();
					duba.mute = false;
					return;
				}

				duba.volume = dubaOrgVol * GameManager.Instance.options.volume;
			}

			if (play) {
				duba.PlayOneShot (duba.clip);
			} else if (!play) {
				duba.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	/// <summary>
	/// The same one-shot pattern as PlayDuba, applied to the drift reward sound.
	/// </summary>
	public void DriftEarned (bool play) {
		try {
			if (driftEarned.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.soundFx == false) {
					driftEarned.Stop ();
					driftEarned.mute = false;
					return;
				}

				driftEarned.volume = driftEarnedOrgVol * GameManager.Instance.options.volume;
			}

			if (play) {
				driftEarned.PlayOneShot (driftEarned.clip);
			} else if (!play) {
				driftEarned.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	/// <summary>
	/// UI sounds are gated by the uiSound toggle, not soundFx. Like Upgrade, Paint and ErrorMsg,
	/// this method plays one-shots that may overlap.
	/// </summary>
	public void Unlock (bool play) {
		try {
			if (unlock.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.uiSound == false) {
					unlock.Stop ();
					unlock.mute = false;
					return;
				}

				unlock.volume = unlockOrgVol * GameManager.Instance.options.volume;
			}

			if (play) {
				unlock.PlayOneShot (unlock.clip);
			} else if (!play) {
				unlock.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void Upgrade (bool play) {
		try {
			if (upgrade.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.uiSound == false) {
					upgrade.Stop ();
					upgrade.mute = false;
					return;
				}

				upgrade.volume = upgradeOrgVol * GameManager.Instance.options.volume;
			}

			if (play) {
				upgrade.PlayOneShot (upgrade.clip);
			} else if (!play) {
				upgrade.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void Paint (bool play) {
		try {
			if (paint.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.uiSound == false) {
					paint.Stop ();
					paint.mute = false;
					return;
				}

				paint.volume = paintOrgVol * GameManager.Instance.options.volume;
			}

			if (play) {
				paint.PlayOneShot (paint.clip);
			} else if (!play) {
				paint.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}

	public void ErrorMsg (bool play) {
		try {
			if (errorMsg.clip == null) {
				return;
			}

			if (GameManager.Instance != null) {
				if (GameManager.Instance.options.uiSound == false) {
					errorMsg.Stop ();
					errorMsg.mute = false;
					return;
				}

				errorMsg.volume = errorMsgOrgVol * GameManager.Instance.options.volume;
			}

			if (play) {
				errorMsg.PlayOneShot (errorMsg.clip);
			} else if (!play) {
				errorMsg.Stop ();
			}
		} catch (System.Exception e) {
			Custom.DebugLog (e.Message);
		}
	}
}
