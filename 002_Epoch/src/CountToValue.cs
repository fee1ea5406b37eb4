/*
 * Animates a UILabel counting up from 0 to a target over 1.5 seconds, formatting each intermediate
 * value with a function the caller supplies. Counting can start at once with a delay. It can also
 * be prepared with PrepareCounting and started later with StartPreparedCounting. The
 * AudioController counter sound is on while counting and is switched off at the end or on disable.
 */
using UnityEngine;
using System.Collections;
using System;

public class CountToValue : MonoBehaviour
{
    public UILabel label;

    long score;
    float duration = 1.5f;

    IEnumerator saydir;

	void OnEnable ()
    {
        label.text = "0";
	}	

    long cachedTragetValue;
    Func<int, string> cachedFormatterFunc;

    /// <summary>
    /// Only stores the values; nothing runs until StartPreparedCounting, which counts without a
    /// delay.
    /// </summary>
    public void PrepareCounting(long targetValue, Func<int, string> formatterFunc)
    {
        cachedTragetValue = targetValue;
        cachedFormatterFunc = formatterFunc;
    }

    public void StartPreparedCounting()
    {
        saydir = CountTo(0f, cachedTragetValue, cachedFormatterFunc);
        StartCoroutine(saydir);
    }

    public void StartCounting(long targetValue, float delay, Func<int, string> formatterFunc)
    {
        saydir = CountTo(delay, targetValue, formatterFunc);
        StartCoroutine(saydir);
    }

    public void Stop()
    {
        // saydir holds the most recently started coroutine, so only that one is stopped.
        StopCoroutine(saydir);
    }

    IEnumerator CountTo(float delay, long target, Func<int, string> formatterFunc = null)
    {
        if (delay > 0f)
            yield return Yielders.Get(delay);

        score = 0;
        if (target == score)
        {
            StopCoroutine(CountTo(delay, target, null));
            yield break;
        }

        long from = score;
        AudioController.Instance.Counter(true);
        // Lerps by elapsed fraction. With target 300, at timer 0.75 the progress is 0.5 and the
        // label shows 150.
        for (float timer = 0; timer < duration; timer += Time.deltaTime)
        {
            // Errors from the formatter or the label inside this loop are swallowed, and the frame
            // still yields.
            try
            {
                float progress = timer / duration;
                score = (long)Mathf.Lerp(from, target, progress);
                label.text = formatterFunc(Custom.ToInt32(score));
            }
            catch { }
            yield return null;
        }
        try
        {
            AudioController.Instance.Counter(false);
        }
        catch { }
        // The loop ends before progress reaches 1, so the exact target is written here.
        score = target;
        label.text = formatterFunc(Custom.ToInt32(score));
        StopCoroutine(CountTo(delay, target, null));

    }

    void OnDisable()
    {
        // Swallows errors from Stop or AudioController so that disabling still completes.
        try
        {
            Stop();
            AudioController.Instance.Counter(false);
        }
        catch { }
    }
}
