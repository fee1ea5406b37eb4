/*
 * Shows the player's gold in a label and counts it up or down from the last shown amount to the
 * current finance total whenever gold changes. Awake seeds the label and the shown amount from
 * GameManager's finance gold. OnEnable subscribes to finance events and starts a count, and each
 * gold event starts CountTo after 0.1 s. CountTo reads the target only once its delay ends, so the
 * label settles on the gold total at that moment.
 */
using UnityEngine;
using System.Collections;

public class FinanceGold : MonoBehaviour
{
    private UILabel label;
    public static FinanceGold Instance;

    private PlayUISound sound;

    /// <summary>
    /// Amount currently on the label; each count starts from here.
    /// </summary>
    private long Gold;
    private long totalGold;
    private long score;

    private float duration = 0.5f;

    void Awake()
    {
        Instance = this;
        label = GetComponent<UILabel>();
        totalGold = GameManager.Instance.finance.gold;
        label.text = Custom.ToCurrency(totalGold);
        sound = GetComponent<PlayUISound>();
        Gold = totalGold;
    }

    void OnEnable()
    {
        Delegates.OnFinanceChanged += OnFinanceChanged;
        UpdateGold();
    }

    void OnDisable()
    {
        Delegates.OnFinanceChanged -= OnFinanceChanged;
    }
  
    public void UpdateGold(float delay = 0)
    {        
        StartCoroutine(CountTo(delay));
    }
   
    /// <summary>
    /// Returns at once, with no sound, when the shown amount already equals the target; otherwise
    /// it lerps over duration seconds, e.g. from 100 to 600 at t = 0.25 the label shows 350.
    /// </summary>
    IEnumerator CountTo(float delay = 0)
    {
        if(delay > 0)yield return Yielders.Get(delay);

        totalGold = GameManager.Instance.finance.gold;
        score = Gold;

        if (totalGold == score)
        {
            StopCoroutine(CountTo(delay));
            yield break;
        }

        try
        {
            // The catch swallows any failure here, including a missing PlayUISound, so the count
            // still runs.
            sound.PlayIfCan();
        }
        catch { } 

        long _startCount = score;
        long _exactCount = totalGold;

        float t = 0;

        while (t < duration)
        {
            try
            {
                float progress = t / duration;
                score = (long)Mathf.Lerp(_startCount, _exactCount, progress);
                Gold = score;
                label.text = Custom.ToCurrency(Gold);
            }
            catch { } yield return null;

            t += Time.deltaTime;
        }

        // The loop ends while progress is still below 1, so the exact target is written here.
        score = _exactCount; 
        Gold = score;
        label.text = Custom.ToCurrency(Gold);
        StopCoroutine(CountTo(delay));
    }

    void OnFinanceChanged(PriceType type)
    {
        if (type == PriceType.Gold)
        {
            StartCoroutine(CountTo(0.1f));
        }
    }
}
