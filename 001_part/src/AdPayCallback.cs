/*
 * Receives purchase results from the native pay plugin as one comma-separated string and turns
 * them into coin grants or a failure notice. A result whose first field is "1" counts as success:
 * field 1 is parsed as an integer pay id and field 2 is the product string passed to the pending
 * callback. That callback is cleared after it runs, so it fires once. Adunion4Unity.Pay registers
 * PurchaseCallBack as this callback, and Instance is only set once Awake has run.
 */
using UnityEngine;
using System;
public class AdPayCallback : MonoBehaviour
{
    private Action<string> callback_Str;
    private static AdPayCallback mInstance;
    public static AdPayCallback Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        Debug.Log("+++AdPayCallback Awake: ");
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdPayCallback handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            // A success result needs at least three fields: for example "1,2,abc" gives pay id 2
            // and product string "abc".
            string[] strs = result.Split(',');
            if (strs[0] == "1")
            {
                Debug.Log("+++AdPayCallback payid : " + strs[1]);
                Debug.Log("+++AdPayCallback payStr : " + strs[2]);
                CheckADFree(int.Parse(strs[1]));
                if (callback_Str != null)
                {
                    callback_Str(strs[2]);
                    // Clearing the callback stops a later success result from crediting again
                    // unless SetCallback is called anew.
                    callback_Str = null;
                }

            }
            else if (Delegates.OnPurchaseFinished != null)
            {
                // Any first field other than "1" is a failure. The pending callback is kept, and
                // nothing happens if no handler is subscribed.
                Delegates.OnPurchaseFinished(PurchaseState.Failed);
            }
        }
    }

    public void SetCallback(Action<string> action)
    {
        callback_Str = action;
    }

    public void CheckADFree(int payID)
    {
    }

    /// <summary>
    /// Maps each of four product strings to a fixed coin amount added through GameManager. Unknown
    /// strings add nothing but still show the success message.
    /// </summary>
    public void PurchaseCallBack(string payStr)
    {
        switch (payStr)
        {
            case "com.solnetro.coin50":
                GameManager.Instance.UpdateMoney(50000, PriceType.Money, Operation.Add);
                break;
            case "com.solnetro.coin250":
                GameManager.Instance.UpdateMoney(250000, PriceType.Money, Operation.Add);
                break;
            case "com.solnetro.coin500":
                GameManager.Instance.UpdateMoney(500000, PriceType.Money, Operation.Add);
                break;
            case "com.solnetro.coin1000":
                GameManager.Instance.UpdateMoney(1000000, PriceType.Money, Operation.Add);
                break;
            default:
                break;
        }
        TopMsgUI.Instance.Message(TopMsgType.Normal, "PAYMENT SUCCESSFUL", "The purchase has been successful.", string.Empty, true);
    }
}
