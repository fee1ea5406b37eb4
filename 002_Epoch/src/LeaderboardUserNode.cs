/*
 * Fills one leaderboard row with the rank followed by a dot (rank 3 shows "3."), the user name and
 * the score. A null user hides the row.
 */
using UnityEngine;

//Leaderboard prefabına eklenir
public class LeaderboardUserNode : MonoBehaviour
{
    [SerializeField]
    UILabel rank;
    [SerializeField]
    UILabel username;
    [SerializeField]
    UILabel score;

    [SerializeField]
    UITexture photo;
    [SerializeField]
    GameObject defaultPhoto;

    public void Set(LeaderboardUser user)
    {
        if (user == null)
        {
            gameObject.SetActive(false);
            return;
        }

        rank.text = string.Format("{0}.", user.rank);
        username.text = user.username;
        score.text = user.score;
    }
}
