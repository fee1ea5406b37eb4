/*
 * Shows the local player's own row above the leaderboard, updated every frame. If the first loaded
 * user has the profile's gs_id, that user's rank, name and score are shown. Otherwise the row
 * shows the profile name with cycling dots while loading. Once GSLeaderboardsUI reports progress
 * finished, the row hides its first child and shows 0.
 */
using UnityEngine;

//user leaderboard listesindeki obje. indexi 0 yaparsak custom player objesi oluyor.
//indexi 0'dan büyük yapınca da sahte oluyor.
public class PlayerScoreUI : MonoBehaviour
{
    [SerializeField]
    UILabel rank;
    [SerializeField]
    UILabel username;
    [SerializeField]
    UILabel score;


    float timer;
    int kacNokta;
    float lastDotTime;

    string dot = ".";
    string placeholder = string.Empty;

    void OnEnable()
    {
        placeholder = string.Empty;
        timer = 0;
    }

    void LateUpdate()
    {
        if (GameManager.Instance.leaderboardUsers.Count > 0)
        {
            LeaderboardUser topUser = GameManager.Instance.leaderboardUsers[0];
            if (topUser != null && topUser.playerId.Equals(GameManager.Instance.profile.gs_id))
            {
                transform.GetChild(0).gameObject.SetActive(true);
                rank.text = string.Format("{0}.", topUser.rank);
                username.text = topUser.username;
                score.text = topUser.score;
            }
            else
            {
                DefaultView();
            }
        }
        else
        {
            DefaultView();
        }
    }

    void DefaultView()
    {
        if (GSLeaderboardsUI.Instance.progressFinished)
        {
            Hide();
            placeholder = "0";
        }
        else
        {
            // A dot is added every half second. The tick after the third dot clears them, so the
            // text cycles through empty, ".", ".." and "...".
            if(kacNokta == 3 && Time.time - 0.5f > lastDotTime)
            {
                kacNokta = 0;
                placeholder = string.Empty;
            }
            else if(Time.time - 0.5f > lastDotTime)
            {
                kacNokta++;
                placeholder += dot;
                lastDotTime = Time.time;
            }
        }

        rank.text = placeholder;
        // gs_username is used when set, otherwise display_name.
        username.text = !string.IsNullOrEmpty(GameManager.Instance.profile.gs_username) ? GameManager.Instance.profile.gs_username : GameManager.Instance.profile.display_name;
        score.text = placeholder;
    }

    void Hide()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }


}
