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
    string str = string.Empty;

    void OnEnable()
    {
        str = string.Empty;
        timer = 0;
    }

    void LateUpdate()
    {
        if (GameManager.Instance.leaderboardUsers.Count > 0)
        {
            LeaderboardUser l = GameManager.Instance.leaderboardUsers[0];
            if (l != null && l.playerId.Equals(GameManager.Instance.profile.gs_id))
            {
                transform.GetChild(0).gameObject.SetActive(true);
                rank.text = string.Format("{0}.", l.rank);
                username.text = l.username;
                score.text = l.score;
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
            str = "0";
        }
        else
        {
            if(kacNokta == 3 && Time.time - 0.5f > lastDotTime)
            {
                kacNokta = 0;
                str = string.Empty;
            }
            else if(Time.time - 0.5f > lastDotTime)
            {
                kacNokta++;
                str += dot;
                lastDotTime = Time.time;
            }
        }

        rank.text = str;
        username.text = (!string.IsNullOrEmpty(GameManager.Instance.profile.gs_username)) ? GameManager.Instance.profile.gs_username : GameManager.Instance.profile.display_name;
        score.text = str;
    }

    void Hide()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }


}
