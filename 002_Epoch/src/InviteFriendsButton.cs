/*
 * Makes the invite button play a rewarded video: Start relabels child labels that contain
 * "INVITE", and a click shows the ad and sets the reward callback.
 */
using UnityEngine;

public class InviteFriendsButton : MonoBehaviour
{
    void OnClick()
    {
        Adunion4Unity.Instance.ShowVideoAd("14");
        AdVedioCallBack.Instance.SetCallback(new System.Action(AdVedioCallBack.Instance.VideoReward_5000Silver));
    }

    public void Start()
    {
        foreach(UILabel l in gameObject.GetComponentsInChildren<UILabel>())
        {
            if(l.text.Contains("INVITE"))
            {
                l.text = "WATCH VIDEO";
            }
        }
    }
}
