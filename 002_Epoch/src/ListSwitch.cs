using UnityEngine;

//Listtarafından aktive edilen toggle. Friendlist ise isFriends true olur.
//Ayrıca bu scrıpt leaderboard modunda showleaderboardu çağırır
public class ListSwitch : UISwitchButton
{
    GSLeaderboardsUI m_leaderboardsParent;
    GSLeaderboardsUI leaderboardsParent
    {
        get
        {
            if (m_leaderboardsParent == null)
            {
                m_leaderboardsParent = GetComponentInParent<GSLeaderboardsUI>();
                m_leaderboardsParent.friendsOnly = false;
            }
            return m_leaderboardsParent;
        }
    }

    UIButton m_button;
    UIButton button
    {
        get
        {
            if (m_button == null)
                m_button = GetComponent<UIButton>();
            return m_button;
        }
    }

    void OnEnable()
    {
        active = !leaderboardsParent.friendsOnly;
        SetState();

    }

   
    public override void OnClick()
    {
        sign = (active == false) ? -1 : 1;
        base.OnClick();

        //Refresh parent usersList
        leaderboardsParent.RefreshUsersList(active);
    }

    void LateUpdate()
    {
        if(leaderboardsParent == null)
        {
            button.isEnabled = false;
            return;
        }

        //Friends list cannot be selected until leaderboard users loaded
        button.isEnabled = leaderboardsParent.progressFinished;
    }
}
