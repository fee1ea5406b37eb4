/*
 * Shows the player's money in a label and animates it toward the finance total when money changes,
 * playing a coin sound. Awake seeds the label from GameManager's finance money, and OnEnable sets
 * it again at once without animation. Each money event starts CountTo after 0.1 s, and CountTo
 * lerps from the shown amount to the total read when the delay ends.
 */
using UnityEngine;
using System.Collections;

public class FinanceMoney : MonoBehaviour
{
    private UILabel label;
    public static FinanceMoney Instance;

    private PlayUISound sound;

    private long money;
    private long totalMoney;
    private long score;

    private float duration = 0.5f;

    void Awake()
    {
        Instance = this;
        label = GetComponent<UILabel>();
        totalMoney = GameManager.Instance.finance.money;
        label.text = Custom.ToCurrency(totalMoney);
        sound = GetComponent<PlayUISound>();
        money = totalMoney;
    }

    void OnEnable()
    {
        // Runs before subscribing, so on enable the label jumps straight to the current money with
        // no count and no sound.
        RefreshValue();
        Delegates.OnFinanceChanged += OnFinanceChanged;
    }

    void OnDisable()
    {
        Delegates.OnFinanceChanged -= OnFinanceChanged;
    }

    public void UpdateMoney(float delay = 0)
    {
        StartCoroutine(CountTo(delay));        
    }

    void RefreshValue()
    {
        money = GameManager.Instance.finance.money;
        label.text = Custom.ToCurrency(money);
    }

    /// <summary>
    /// Stops early when the shown amount already matches the total, so no coin sound plays for a
    /// change that leaves money the same.
    /// </summary>
    IEnumerator CountTo(float delay = 0)
    {
        if (delay > 0) yield return Yielders.Get(delay);

        totalMoney = GameManager.Instance.finance.money;
        score = money;

        if (totalMoney == score)
        {
            StopCoroutine(CountTo(delay));
            yield break;
        }

        // Unlike the sound in the gold counter, this call is not inside a try block.
        AudioController.Instance.Coin(true);

        long _startCount = score;
        long _exactCount = totalMoney;

        float t = 0;

        while (t < duration)
        {
            try
            {
                float progress = t / duration;
                // Over 0.5 s from 1000 to 2000, at t = 0.1 the progress is 0.2 and the label shows
                // 1200.
                score = (long)Mathf.Lerp(_startCount, _exactCount, progress);
                money = score;
                label.text = Custom.ToCurrency(money);
            }
            catch { } yield return null;

            t += Time.deltaTime;
        }

        // The last loop pass stays below full progress, so the exact total is set here.
        score = _exactCount;
        money = score;
        label.text = Custom.ToCurrency(money);
        StopCoroutine(CountTo(delay));
    }

    void OnFinanceChanged(PriceType type)
    {
        // Only money events are handled here; gold events go to FinanceGold.
        if (type == PriceType.Money)
        {
            StartCoroutine(CountTo(0.1f));
        }
    }
}
