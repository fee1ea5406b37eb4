/*
 * Copies the leaderboard title stored on the parent GSLeaderboardsUI into this label whenever the
 * label is enabled. Both the parent and the label are looked up once and cached.
 */
using UnityEngine;

//Leaderboard listesinin ana title
public class LeaderboardUserListTitle : MonoBehaviour
{


    GSLeaderboardsUI m_leaderboardsParent;
    GSLeaderboardsUI leaderboardsParent
    {
        get
        {
            if (m_leaderboardsParent == null)
            {
                m_leaderboardsParent = GetComponentInParent<GSLeaderboardsUI>();
            }
            return m_leaderboardsParent;
        }
    }

    UILabel m_title;
    UILabel title
    {
        get
        {
            if (m_title == null)
            {
                m_title = GetComponent<UILabel>();
            }
            return m_title;
        }
    }

    void OnEnable()
    {
        title.text = leaderboardsParent.leaderboardTitle;
    }
}
