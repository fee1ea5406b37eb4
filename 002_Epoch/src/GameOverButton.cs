/*
 * On click, stops the parent results list, silences crowd audio and finishes the game.
 */
using UnityEngine;

public class GameOverButton : MonoBehaviour {

    void OnClick() {
        GetComponentInParent<ResultListUI>().Stop();
        AudioController.Instance.CrowdClamping(false);
        LevelManager.Instance.GameFinished();
    }
}
