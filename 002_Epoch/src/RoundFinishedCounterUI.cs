/*
 * End-of-round countdown. After delay seconds it counts down from timer, showing the rounded-up
 * seconds as two digits and ticking a sound each elapsed second. Once the time reaches zero, it
 * requests the Initialize level state.
 */
using UnityEngine;

public class RoundFinishedCounterUI : MonoBehaviour {

    #region Variables

    [SerializeField]
    private float delay;

    private float counter;
    private UILabel label;
    private float m_time;
    private float audioTime;
    [SerializeField]
    private float timer = 9.0f;

    #endregion

    void OnEnable() {
        label     = GetComponent<UILabel>();   
        m_time    = timer;
        counter   = 0;
        audioTime = 0;
    }

    void Update() {
        if(!gameObject.activeSelf || !enabled) {
            return;
        }

        counter += Time.deltaTime;
        if(counter < delay) {
            return;
        }

        // This check comes before the decrement, so the request happens on the first frame after
        // the time runs out, and again on each frame while this stays enabled.
        if(m_time <= 0) {
            LevelManager.Instance.ChangeLevelState(LevelState.Initialize);
            return;
        }

        m_time    -= Time.deltaTime;
        audioTime += Time.deltaTime;
        if(audioTime >= 1) {
            AudioController.Instance.TimeUpCounter(true);
            audioTime = 0;
        }

        // Ceil shows whole seconds left, for example 8.3 becomes "09".
        label.text = string.Format("{0:00}", Mathf.Ceil(m_time));
    }
}
