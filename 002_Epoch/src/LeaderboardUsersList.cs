/*
 * Builds the rows of a leaderboard grid. Each enable clears the existing child nodes and
 * subscribes to the loaded event. A successful load then creates one row prefab per user in
 * GameManager's list, skipping the entry whose playerId equals the profile's gs_id.
 */
using UnityEngine;

//Grid objesine eklenir.
public class LeaderboardUsersList : MonoBehaviour
{
    [SerializeField]
    GameObject leaderboardUserNode;

    UIGrid m_grid;
    UIGrid grid
    {
        get
        {
            if (m_grid == null)
            {
                m_grid = GetComponent<UIGrid>();
            }
            return m_grid;
        }
    }

    void OnEnable()
    {
        // Any exception from clearing is swallowed so that the subscription below still happens.
        try
        {
            Custom.ClearNodes(grid.transform);
        }
        catch
        {

        }
        Delegates.OnLeaderboardLoaded += OnLeaderboardLoaded;
    }

    void OnDisable()
    {
        Delegates.OnLeaderboardLoaded -= OnLeaderboardLoaded;
    }

    void OnLeaderboardLoaded(bool success)
    {
        if (!success)
            return;

        // Without a UIGrid the handler returns and no rows are created.
        if (grid == null)
            return;

        //create new Leaderboard nodes
        if (GameManager.Instance.leaderboardUsers != null)
        {
            for (int i = 0; i < GameManager.Instance.leaderboardUsers.Count; i++)
            {
                LeaderboardUser l = GameManager.Instance.leaderboardUsers[i];

                //You will be added as a custom node
                if (l.playerId.Equals(GameManager.Instance.profile.gs_id))
                    continue;

                GameObject node = Custom.CreateObject(leaderboardUserNode, grid.transform);
                node.GetComponent<LeaderboardUserNode>().Set(l);

                //Custom creating used for prefabs of different scales
                node.transform.localRotation = leaderboardUserNode.transform.localRotation;
                
            }
        }
    }
}
