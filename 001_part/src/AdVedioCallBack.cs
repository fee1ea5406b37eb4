/*
 * Component the native ad plugin calls back into for rewarded videos, and which also schedules
 * delayed full-screen ads and reward icons. A video result of "1" runs the single pending action
 * set by SetCallback and then clears it. Delayed work runs in coroutines started by name, so the
 * matching Cancel methods can stop them by the same name. Every frame, LateUpdate asks
 * Adunion4Unity whether a touch hit the visible video icon and, if so, requests video "14". The
 * reward method registered when that icon was shown then pays out based on missionReward.
 */
using UnityEngine;
using System.Collections;
using System;
public class AdVedioCallBack : MonoBehaviour
{

    private Action callback;

    private static AdVedioCallBack mInstance;
    public static AdVedioCallBack Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            // Only a parsed value of 1 runs the reward. Any other number leaves the pending action
            // in place for a later result.
            int index = int.Parse(result);
            if (index == 1)
            {
                Debug.Log("+++AdVedioCallBack");
                if (callback != null)
                {
                    callback();
                    callback = null;
                }

            }
        }
    }

    public void SetCallback(Action action)
    {
        callback = action;
    }

    IEnumerator IEShowDelay(string adNumber)
    {
        Debug.Log("+++ IEnumerator IEShowDelay()");
        float delay = 0;
        if (adNumber == "11")
        {
            delay = 5;
        }else{
            delay = 0.3f;
        }
        // realtimeSinceStartup ignores Time.timeScale, so the wait still ends while the game is
        // paused at scale 0. Ad "11" waits 5 s and any other ad waits 0.3 s.
        float timeLast = Time.realtimeSinceStartup + delay;
        while (Time.realtimeSinceStartup < timeLast)
        {
            yield return null;
        }
        Adunion4Unity.Instance.ShowFullScreenAd(adNumber);
        Debug.Log("+++ Show Delay Ad after " + delay + " seconds");
    }

    public void ShowDelayFullScreen(string adNumber)
    {
        // Stopping by name first cancels every pending delayed ad on this component, so only the
        // newest request shows.
        CancelPauseAd();
        Debug.Log("+++ void ShowDelayFullScreen(string adNumber)");
        StartCoroutine("IEShowDelay", adNumber);
    }

    public void CancelPauseAd()
    {
        Debug.Log("+++ void CancelPauseAd()");
        StopCoroutine("IEShowDelay");
    }
    /// <summary>
    /// Base reward used by the icon rewards. At 0 or below, IEShowDelayIcon shows no icon.
    /// </summary>
    public int missionReward = 0;
    public void LateUpdate()
    {
        // This check returns false unless an icon is marked as shown and a new touch began this
        // frame.
        if (Adunion4Unity.Instance.CheckInVideoIconArea())
        {
            Adunion4Unity.Instance.ShowVideoAd("14");
        }
    }

    public enum IconType
    {
        timesReward
    };
    public void ShowDelayIcon(IconType type)
    {
        Debug.Log("+++ ShowDelayIcon: " + type);
        StartCoroutine("IEShowDelayIcon", type);
    }

    public void CancelShowDelayIcon()
    {
        StopCoroutine("IEShowDelayIcon");
    }

    IEnumerator IEShowDelayIcon(IconType type)
    {
        Debug.Log("+++ IEShowDelayIcon begin");
        // Waits one frame before reading missionReward, so a value set in the same frame as
        // ShowDelayIcon is seen.
        yield return null;
        Debug.Log("+++ IEShowDelayIcon : " + type);

        switch (type)
        {
            case IconType.timesReward:
                {
                    Debug.Log("+++ missionReward : " + missionReward);
                    if (missionReward > 0)
                    {
                        // Range with int arguments excludes the maximum, so ran is 1 to 99. ran <=
                        // 30 covers 30 of those 99 values, roughly a 30% chance of the quadruple
                        // icon.
                        int ran = UnityEngine.Random.Range(1, 100);
                        if (ran <= 30)
                        {
                            Debug.Log("+++ show quadruplereward_icon");
                            Adunion4Unity.Instance.ShowVideoIcon("quadruplereward_icon", "14", 27, 99, 292, 88, true);
                            // The registered method runs when the video result comes back, so the
                            // icon shown and the reward paid always match.
                            SetCallback(VideoReward_Quadruple);
                        }
                        else
                        {
                            Debug.Log("+++ show doublereward_icon");
                            Adunion4Unity.Instance.ShowVideoIcon("doublereward_icon", "14", 27, 99, 290, 89, true);
                            SetCallback(VideoReward_Double);
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    public void VideoReward_5000Silver()
    {
        GameManager.Instance.UpdateMoney(5000, PriceType.Money, Operation.Add);
        string toastStr = "Congratulations!Get video reward,Silver Coin X5000!";
        Adunion4Unity.Instance.Toast(toastStr);
    }
    public void VideoReward_Continue()
    {
        // Restores normal time before hiding the loading display and resuming the level.
        Time.timeScale = 1;
        if (Delegates.OnSomethingLoading != null)
        {
            Delegates.OnSomethingLoading(false, string.Empty, string.Empty, 1f, true, 5);
        }
        LevelManager.Instance.ContinueGame();
    }

    public void VideoReward_Double()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        // Adds missionReward once while the toast shows twice that amount: with 100 it adds 100
        // and reports 200.
        GameManager.Instance.UpdateMoney(missionReward, PriceType.Money, Operation.Add);
        string toastStr = "Congratulations!Get double reward,Silver Coin X" + missionReward * 2 + "!";
        Adunion4Unity.Instance.Toast(toastStr);
    }

    public void VideoReward_Quadruple()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        // Adds three times missionReward while the toast shows four times: with 100 it adds 300
        // and reports 400.
        GameManager.Instance.UpdateMoney(missionReward * 3, PriceType.Money, Operation.Add);
        string toastStr = "Congratulations!Get quadruple reward,Silver Coin X" + missionReward * 4 + "!";
        Adunion4Unity.Instance.Toast(toastStr);
    }
}
