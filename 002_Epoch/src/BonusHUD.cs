/*
 * Plays the attached AlphaTweener when the level reaches Started, after the configured delay, and
 * again with no delay whenever the game is unpaused. Events are subscribed on enable and removed
 * on disable, so a hidden HUD receives nothing.
 */
using UnityEngine;

public class BonusHUD : MonoBehaviour {

    [SerializeField]
    float delay = 4.0f;

    AlphaTweener m_tween;
    AlphaTweener tween {
        get {
            if(m_tween == null) {
                m_tween = GetComponent<AlphaTweener>();
            }

            return m_tween;
        }
    }

	void OnEnable () {

        Delegates.OnLevelStateChanged += OnLevelStateChanged;
        Delegates.OnGamePaused += OnGamePaused;
	}

    void OnDisable () {

        Delegates.OnLevelStateChanged -= OnLevelStateChanged;
        Delegates.OnGamePaused -= OnGamePaused;
    }

    void OnLevelStateChanged(LevelState state) {

        if(state == LevelState.Started) {
            tween.delay = delay;
            tween.Tween();
        }
    }

    void OnGamePaused(bool paused) {
        if(!paused) {
            tween.delay = 0.0f;
            tween.Tween();
        }
    }
}
