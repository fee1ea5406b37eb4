/*
 * Lazily created singleton that forwards ad, video-icon, toast and payment requests to static
 * methods on Android Java classes through Unity's JNI wrappers. The first access to Instance runs
 * Init, which resolves the ad class, the pay class and the current activity, initialises both
 * classes, and creates two GameObjects holding AdVedioCallBack and AdPayCallback. The ad class is
 * given the video object's name and the pay class the pay object's name, so each knows where to
 * send results. Full-screen ads and banners are skipped when the "NoAds" pref is nonzero. The
 * instance also tracks whether the video icon is visible, so touch hit tests only run then, and
 * keeps a once-a-day bonus timestamp in PlayerPrefs.
 */
using UnityEngine;
using System;

public class Adunion4Unity
{
    private readonly string AndroidAdClassName = "com.sdkcalloct.UnityCallOctOnline";
    private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
    private readonly string AndroidPayClassName = "paycom.payoctnew.PayCallOctOnline";
    private static Adunion4Unity mInstance;
    private AndroidJavaClass mAndroidAdClass;
    private AndroidJavaClass mAndroidPayClass;
    private AndroidJavaObject mActivity;

    public static Adunion4Unity Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new Adunion4Unity();
                // mInstance is assigned before Init runs, so later Instance reads inside Init and
                // its callees return this same object instead of recursing.
                mInstance.Init();
            }
            return mInstance;
        }
    }

    private void Init()
    {
        if (null == mAndroidAdClass)
        {
            mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);
        }
        if (null == mAndroidPayClass)
        {
            mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
        }
        if (null == mActivity)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass(UnityPlayerName))
            {
                // currentActivity is read from the Unity player class and passed to most native
                // calls below.
                mActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }
        if (mAndroidAdClass != null && mActivity != null)
            mAndroidAdClass.CallStatic("init", mActivity);
        if (mAndroidPayClass != null && mActivity != null)
            mAndroidPayClass.CallStatic("onCreate", mActivity);
        GameObject videoGo = new GameObject();
        videoGo.name = "AdVedioCallBack";
        // The ad class receives this GameObject's name. The component added next is what exists
        // under that name.
        SetHandleName(videoGo.name);
        // AddComponent runs Awake at once, which sets AdVedioCallBack.Instance and keeps the
        // object across scene loads.
        videoGo.AddComponent<AdVedioCallBack>();

        GameObject payGo = new GameObject();
        payGo.name = "PayCallback";

        // Unlike SetHandleName, the pay class gets only the name, with no activity argument.
        if (mAndroidPayClass != null)
            mAndroidPayClass.CallStatic("setHandleName", payGo.name);
        payGo.AddComponent<AdPayCallback>();
    }

    private void SetHandleName(string name)
    {
        mAndroidAdClass.CallStatic("setHandleName", mActivity, name);
    }

    public void ShowBanner(string position)
    {
        // Any nonzero "NoAds" value suppresses banners. Zero, the default when unset, allows them.
        int noadsvalue = PlayerPrefs.GetInt("NoAds", 0);
        if (noadsvalue != 0)
            return;
        Debug.Log("+++ ShowBanner: " + position);
    }

    public void CloseBanner()
    {
        Debug.Log("+++ CloseBanner: ");
    }

    public void ShowFullScreenAd(string type)
    {
        int noadsvalue = PlayerPrefs.GetInt("NoAds", 0);
        if (noadsvalue != 0)
            return;
        Debug.Log("+++ ShowFullScreenAd: " + type);
        mAndroidAdClass.CallStatic("showFullAd", mActivity, type);

    }

    public void ShowVideoAd(string type)
    {
        Debug.Log("+++ ShowVideoAd: " + type);
        mAndroidAdClass.CallStatic("showVideo", mActivity, type);
    }

    public void MoreGame()
    {
        Debug.Log("+++ MoreGame: ");

    }

    public void ExitGame()
    {
        if (mAndroidAdClass != null)
        {
            Debug.Log("+++ ExitGame: ");
            mAndroidAdClass.CallStatic("showExitDialog", mActivity, "Are you sure exit game?");
        }

    }

    public void Toast(string msg)
    {
        Debug.Log("+++ Show Toast:" + msg);
        mAndroidAdClass.CallStatic("showAlertDialog", msg);
    }
    /// <summary>
    /// Gates CheckInVideoIconArea so no native hit test runs while no icon is shown.
    /// </summary>
    bool isShowVideoIcon = false;
    public void ShowVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
    {
        Debug.Log("+++ ShowVideoIcon(): " + imgName);
        isShowVideoIcon = true;
        mAndroidAdClass.CallStatic("showVideoIcon", imgName, position, x, y, w, h, animation);
    }

    public void HiddenVideoIcon()
    {
        Debug.Log("+++ HiddenVideoIcon()");
        // Stops a pending delayed-icon coroutine so an icon cannot be shown again right after
        // being hidden.
        AdVedioCallBack.Instance.CancelShowDelayIcon();
        isShowVideoIcon = false;
        mAndroidAdClass.CallStatic("hiddenVideoIcon");
    }

    public bool IsBoundNewDay()
    {
        // Compares seconds since 1970 with the stored seconds. More than 86400 s (24 h) is a new
        // day, and with nothing stored (0) it is always true.
        return Instance.GetFakeServerTime() - PlayerPrefs.GetInt("LastBonusTimeTicks", 0) > 86400;
    }

    public long GetFakeServerTime()
    {
        System.DateTime start = new System.DateTime(1970, 1, 1);
        // Ticks are 100 ns units, so dividing by 10,000,000 gives whole seconds. DateTime.Now is
        // local time, so the count is shifted by the time-zone offset.
        return (DateTime.Now - start).Ticks / 10000000;
    }

    public void SetBonusDay()
    {
        // The seconds count is cast to int to fit PlayerPrefs.SetInt.
        PlayerPrefs.SetInt("LastBonusTimeTicks", (int)Instance.GetFakeServerTime());
    }

    public bool CheckInVideoIconArea()
    {
        if (!isShowVideoIcon)
            return false;
        // Only the first touch, and only in its Began phase, is tested, so each tap is checked
        // once in Unity screen pixels.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            float px = Input.GetTouch(0).position.x;
            float py = Input.GetTouch(0).position.y;
            bool flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", px, py);
            Debug.Log("+++ CheckInVideoIconArea : x: " + px + " y: " + py + "flag: " + flag);
            return flag;
        }
        return false;
    }

    public void Pay(string payStr)
    {
        // Maps each of four product strings to pay id 0 to 3. An unknown string starts no charge,
        // yet the callback below is still registered.
        switch (payStr)
        {
            case "com.solnetro.coin50":
                Pay(0, payStr);
                break;
            case "com.solnetro.coin250":
                Pay(1, payStr);
                break;
            case "com.solnetro.coin500":
                Pay(2, payStr);
                break;
            case "com.solnetro.coin1000":
                Pay(3, payStr);
                break;
            default:
                break;
        }
        // The callback is registered after doCharge is called. It is consumed by
        // AdPayCallback.handleResult on a success result.
        AdPayCallback.Instance.SetCallback(AdPayCallback.Instance.PurchaseCallBack);
    }

    public void Pay(int payid, string payStr)
    {
        if (mAndroidPayClass != null)
        {
            Debug.Log("+++ pay id: " + payid);
            Debug.Log("+++ pay Str: " + payStr);
            mAndroidPayClass.CallStatic("doCharge", payid, payStr);
        }
    }
    public void ShowVideoIcon()
    {
        // Uses the double-reward image and video "14", with zero position and size passed through
        // unchanged.
        ShowVideoIcon("doublereward_icon", "14", 0, 0, 0, 0, true);
    }
}
