/*
 * Drives the drift panel every LateUpdate from LevelManager flags and the player's tracking info.
 * While a drift is about to complete, the counter fill drains; otherwise it stays full. When a
 * drift completes, the hit count is rated against three thresholds, taking the highest met first,
 * and a points pop plays. The panel fades in while hits are positive, shows CRASH on failure, and
 * fades out after a second with no hits.
 */
using UnityEngine;

public class DriftPanelUI : MonoBehaviour 
{
    [SerializeField]
    private UILabel currentDriftPoints;
    [SerializeField]
    private UILabel currentDriftPoints2;
    [SerializeField]
    private UILabel totalDriftPoints;
    [SerializeField]
    private UISprite driftCounterFill;
    [SerializeField]
    private UILabel driftTitle;
    [SerializeField]
    private UISprite bg;

    private UIWidget m_panel;
    /// <summary>
    /// First access also refills the counter and resets the text effects, so the panel starts
    /// clean.
    /// </summary>
    private UIWidget panel
    {
        get
        {
            if (m_panel == null)
            {
                m_panel = GetComponent<UIWidget>();
                driftCounterFill.fillAmount = 1f;
                ResetEffects();
            }
            return m_panel;
        }
    }

    private float hits;
    /// <summary>
    /// At 0.8 per second, a full counter drains to empty in 1.25 seconds.
    /// </summary>
    private float fillSpeed = 0.8f;
    private string hideFunc = "Hide";

    private void LateUpdate()
    {
        if (LevelManager.Instance.driftWillCompleted)
        {
            driftCounterFill.fillAmount = Mathf.MoveTowards(driftCounterFill.fillAmount, 0, Time.deltaTime * fillSpeed);
        }
        else
        {
            driftCounterFill.fillAmount = 1f;
        }

        if (LevelManager.Instance.driftCompleted)
        {
            // hits still holds last frame's value here, because it is refreshed below. Below the
            // perfect limit no prize shows, but the points effect still plays.
            if (hits >= GameManager.Instance.outstandingLimit)
            {
                PrizeEffector("OUTSTANDING");
            }
            else if (hits >= GameManager.Instance.excelentLimit)
            {
                PrizeEffector("EXCELLENT");
            }
            else if (hits >= GameManager.Instance.perfectLimit)
            {
                PrizeEffector("PERFECT");
            }
            DoPointEffect();
        }

        hits = CachedComponents.Instance.playerTrackingInfo.hits;
        totalDriftPoints.text = Custom.ToString(CachedComponents.Instance.playerTrackingInfo.GetDriftScore());

        if (hits > 0)
        {
            // Any positive hit count drops every queued Hide.
            CancelInvoke(hideFunc);

            if (!LevelManager.Instance.driftCompleted)
            {
                // reset effects
                ResetEffects();
            }

            // The lerp factor is deltaTime times 15, so at 60 fps alpha moves a quarter of the way
            // to 1 each frame: 0, 0.25, 0.44 and so on.
            panel.alpha = Mathf.Lerp(panel.alpha, 1f, Time.deltaTime * 15f);
            currentDriftPoints2.text = currentDriftPoints.text = Custom.ToCurrency(hits);

            // show CRASH!
            if (LevelManager.Instance.driftFailed)
            {
                currentDriftPoints2.text = currentDriftPoints.text = Custom.GetLocalizeStr("CRASH");
                // Hide is one lerp step, so the fade-out continues only while it keeps being
                // called each frame.
                Hide();
            }
        }
        else
        {
            // A new delayed Hide is queued every frame while hits are 0. After the first second,
            // Hide runs about once per frame and the panel fades out gradually.
            Invoke(hideFunc, 1f);
        }
    }

    private void Hide()
    {
        panel.alpha = Mathf.Lerp(panel.alpha, 0f, Time.deltaTime * 5f);
    }

    // text effects
    [SerializeField]
    private Color32 prizeColor = new Color32(253, 39, 255, 255);
    /// <summary>
    /// The points label tweens up to 2.8 times its size in DoPointEffect, and ResetEffects scales
    /// it back to one.
    /// </summary>
    private Vector3 effectScale = new Vector3(2.8f, 2.8f, 2.8f);

    private void ResetEffects()
    {
        currentDriftPoints.gameObject.transform.localScale = Vector3.one;
        currentDriftPoints.alpha = 1f;
        driftTitle.text = Custom.GetLocalizeStr("DRIFT");
        bg.color = Color.white;
    }

    private void DoPointEffect()
    {
        TweenScale.Begin(currentDriftPoints.gameObject, 0.2f, effectScale);
        TweenAlpha.Begin(currentDriftPoints.gameObject, 0.3f, 0, 0).delay = 0.15f;
        AudioController.Instance.DriftEarned(true);
    }

    private void PrizeEffector(string prizeTitle)
    {
        TweenColor.Begin(bg.gameObject, 0.1f, prizeColor);
        driftTitle.text = Custom.GetLocalizeStr(prizeTitle);
        AudioController.Instance.Prize(true);
    }
}
