/*
 * Next-round button. It stops the parent results list and silences every looping result sound. It
 * then shows an interstitial if one is ready, and starts the next level when it closes. Otherwise
 * it starts the next level directly.
 */
using UnityEngine;

public class RoundNextButton : MonoBehaviour {

    void OnClick() {
        ResultListUI parent = GetComponentInParent<ResultListUI>();
        if(parent != null) {
            parent.Stop();
        }

        // Each sound stop is guarded separately, so one failing call does not skip the others.
        try {
            AudioController.Instance.Counter(false);
        } catch {
        }

        try {
            AudioController.Instance.CrowdClamping(false);
        } catch {
        }

        try {
            AudioController.Instance.TimeUpCounter(false);
        } catch {
        }

        try {
            AudioController.Instance.GameOverRow(false);
        } catch {
        }

        try {
            AudioController.Instance.TotalEarnings(false);
        } catch {
        }

        try
        {
            if (AdManager.Instance.interstitialReady)
            {
                // InitializeLevelAction is passed as the callback, so the next level starts after
                // the ad.
                AdManager.Instance.ShowInterstitial(LevelManager.Instance.InitializeLevelAction);
            }
            else
            {
                LevelManager.Instance.InitializeLevelAction();
            }
        }
        catch (System.Exception err)
        {
            // If the ad path throws, the level is still initialized so the flow moves on, and the
            // reason is logged.
            LevelManager.Instance.InitializeLevelAction();
            Custom.DebugLog("RoundNextButton.cs => Interstitial gösterlemedi, Sebep: " + err.Message, Custom.DebugType.None);
        }
        
    }
}
