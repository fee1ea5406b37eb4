/*
 * Time-up window offering a continue. It opens with the video button shown and the purchase button
 * hidden. ChangeToPurchaseMode swaps the buttons and restarts the try-again counter.
 * PurchaseContinue stops that counter and calls TryAgain.
 */
using UnityEngine;

public class TimeUpWindowUI : MonoBehaviour {

    #region Variables

    [SerializeField]
    private GameObject watchVideoButton;

    [SerializeField]
    private GameObject purchaseButton;

    [SerializeField]
    private TryAgainCounter counter;

    #endregion

    void OnEnable() {

        watchVideoButton.SetActive(true);
        purchaseButton.SetActive(false);
    }

    public void PurchaseContinue() {

        counter.StopCounter();
        LevelManager.Instance.TryAgain();
    }

    /// <summary>
    /// Shows a video ad and registers the continue reward as the callback to run afterwards.
    /// </summary>
    public void WatchVideo() {
        // Video Reklam Ol
        Adunion4Unity.Instance.ShowVideoAd("14");
        // Call Back Ata
        AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.VideoReward_Continue);

    }

    public void ChangeToPurchaseMode() {
        watchVideoButton.SetActive(false);
        purchaseButton.SetActive(true);
        counter  .Restart();
    }

    /// <summary>
    /// Stops the countdown tick sound when the window closes; the try block keeps a missing or
    /// failing AudioController from throwing here.
    /// </summary>
    void OnDisable() {
        try {
            AudioController.Instance.TimeUpCounter(false);
        } catch {
        }
    }
}
