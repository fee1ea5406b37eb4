/*
 * Opens a mode's distance leaderboard when clicked. The id comes from the serialized field or, if
 * that is empty, from a search of GameManager's leaderboards by mode name and the Distance score
 * type, which is then cached. An empty result is not kept, so the search repeats on the next
 * click.
 */
using UnityEngine;
using TypeReferences;

//LevelSelection-Buyuk mod butonlarının olduğu prefable eklenir.
public class LeaderboardModeButton : MonoBehaviour
{
    public string title;

    [ClassExtends(typeof(Mode))]
    [SerializeField]
    ClassTypeReference mode;

    [SerializeField]
    string m_leaderId;

    string leaderboardId
    {
        get
        {
            if (string.IsNullOrEmpty(m_leaderId))
            {
                m_leaderId = FindLeaderboard();
            }

            return m_leaderId;
        }
    }

    string FindLeaderboard()
    {
        string modeName = string.Empty;

        // When a LevelManager exists, the current game mode's name replaces the configured type,
        // and the chosen name also overwrites title.
        if (LevelManager.Instance != null)
        {
           modeName = GameManager.Instance.currentGameMode.ToString();
        }
        else
        {
            modeName = mode.Type.ToString();
        }

        title = modeName;

        for (int i = 0; i < GameManager.Instance.leaderboards.Count; i++)
        {
            Leaderboard l = GameManager.Instance.leaderboards[i];
            if (l.mode.Equals(modeName) && l.scoreType.Equals(ScoreType.Distance))
                return l.leaderboardId;
        }

        return string.Empty;
    }

    void OnClick()
    {
        GameManager.Instance.ShowLeaderboard(leaderboardId);
    }
}
