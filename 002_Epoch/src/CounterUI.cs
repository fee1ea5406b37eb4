/*
 * Pre-start countdown lights. Each enable resets the lights and, after 2 s, lights the first one.
 * Three 0.6 s ticks each play a sound and move the light along. It then stops the sound, sets the
 * level to Started, and hides itself after 0.5 s.
 */
using UnityEngine;
using System.Collections;

public class CounterUI : MonoBehaviour {

    #region Variables

    [SerializeField]
    private GameObject[] lights;

    private int counter;
    private bool ok;
    private string countDownFunc = "CountDown";

    #endregion


    void OnEnable() {
        counter = 0;
        ok      = false;
        ResetLights();
        // Started by name, so it can also be stopped by name; counter and ok are reset just above
        // so each enable runs a fresh sequence.
        StartCoroutine(countDownFunc);
    }

    void ResetLights() {
        TurnLights(false);
    }

    IEnumerator CountDown() {
        yield return Yielders.Get(2);

        lights[counter].SetActive(true);

        // Runs exactly three ticks, since counter goes 0, 1, 2 and then 3; the bounds check skips
        // lighting past the end of the array.
        while(counter < 3) {
            AudioController.Instance.TimeUpCounter(true);
            yield return Yielders.Get(0.6f);

            lights[counter].SetActive(false);
            counter++;

            if(lights.Length > counter) {
                lights[counter].SetActive(true);
            }
        }

        // ok guarantees the Started state is requested only once per enable.
        if(!ok) {
            ok = true;
            AudioController.Instance.TimeUpCounter(false);
            LevelManager.Instance.ChangeLevelState(LevelState.Started);
        }

        yield return Yielders.Get(0.5f);
        TurnLights(false);
        gameObject.SetActive(false);
    }

    void TurnLights(bool on) {
        for(int i = 0; i < lights.Length; i++) {
            lights[i].SetActive(on);
        }
    }
}
