/*
 * Shows the counter object one second after each enable, keeping it hidden until then.
 */
using UnityEngine;

public class NewRoundContainter : MonoBehaviour {

    #region Variables

    [SerializeField]
    private GameObject counter;

    #endregion

    void OnEnable() {
        // Cancelling first means a re-enable within that second restarts the delay instead of
        // queueing a second show.
        CancelInvoke("ShowCounter");

        if(counter != null) {
            counter.SetActive(false);
        }

        Invoke("ShowCounter", 1.0f);
    }

    void ShowCounter() {
        if(counter != null) {
            counter.SetActive(true);
        }
    }

    /// <summary>
    /// Cancels a pending show as well, so the counter cannot reappear after being hidden.
    /// </summary>
    public void HideCounter() {
        CancelInvoke("ShowCounter");
        if(counter != null) {
            counter.SetActive(false);
        }
    }
}
