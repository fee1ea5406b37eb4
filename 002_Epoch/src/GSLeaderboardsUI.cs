/*
 * Switches the leaderboard screen between the main, score type, track and users panels. A stack of
 * visited panels lets GoBack step back, and ShowMain resets it. The menu scene opens on the main
 * panel, while other scenes jump straight to the current game mode. ShowUsers requests scores
 * through GameManager, and the OnLeaderboardLoaded handler later marks progress finished. The
 * static Instance lets other widgets read the selection and progress flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//Geri butonu
//Tüm tablolar bu scriptte açılır. 

public class GSLeaderboardsUI : MonoBehaviour
{
    [SerializeField]
    bool ingame;
    [SerializeField]
    GameObject main;
    [SerializeField]
    GameObject scoreTypes;
    [SerializeField]
    GameObject tracks;
    [SerializeField]
    GameObject users;

    //usersList objesindeki labelin checkbox object'de set edilmesi gerekiyor
    [SerializeField]
    UILabel loadingLabel;

    [HideInInspector]
    public ModeCore selectedMode;

    public ScoreType selectedScoreType;
    public string selectedLeaderboardId;
    public string leaderboardTitle;
    public bool friendsOnly;
    public bool progressFinished;

    BetterList<GameObject> history = new BetterList<GameObject>();

    public static GSLeaderboardsUI Instance;
    const string menu = "Menu";

    void Awake()
    {
        Instance = this;
        // Any scene not named Menu counts as in-game, overriding the serialized value.
        ingame = SceneManager.GetActiveScene().name != menu;

    }

    void OnEnable()
    {
        Delegates.OnLeaderboardLoaded += OnLeaderboardLoaded;

        Instance = this;

        if(!ingame)
        {
            ShowMain();
        }
        else
        {
            SelectMode(GameManager.Instance.currentModeCore);
        }


    }

    void OnDisable()
    {
        Delegates.OnLeaderboardLoaded -= OnLeaderboardLoaded;
    }

    /// <summary>
    /// progressFinished is set whether the load succeeded or not, so waiting widgets stop waiting.
    /// The empty-table message shows on failure or when the loaded user list is empty.
    /// </summary>
    void OnLeaderboardLoaded(bool succeed)
    {
        progressFinished = true;

        if(!succeed)
        {
            loadingLabel.gameObject.SetActive(true);
            loadingLabel.text = "There is no score on this table.";
        }
        else
        {
            if(GameManager.Instance.leaderboardUsers.Count > 0)
            {
                loadingLabel.gameObject.SetActive(false);
            }
            else
            {
                loadingLabel.gameObject.SetActive(true);
                loadingLabel.text = "There is no score on this table.";
            }
        }
        
    }

    /// <summary>
    /// Hides every panel in the stack, drops the top one and reactivates the new top, or falls back
    /// to the main panel when nothing is left. Example: a stack of tracks and users becomes tracks,
    /// with tracks visible.
    /// </summary>
    public void GoBack()
    {
        //remove last element and deactivate it
        if(history.size > 0)
        {
            for (int i = 0; i < history.size; i++)
            {
                history[i].SetActive(false);
            }
            history.Pop();
        }

        //enable previous tab
        if(history.size > 0)
        {
            history[history.size - 1].SetActive(true);
        }
        else
        {
            ShowMain();
        }
            

        
    }

    /// <summary>
    /// One score type with one track goes straight to that track's users. One score type with
    /// several tracks shows the track list. Several score types show the score type list first.
    /// </summary>
    public void SelectMode(ModeCore _mode)
    {
        selectedMode = _mode;

        //if scoretype one, check track count
        //if trackcount one, select leaderboard and show users
        if (_mode.leaderboardScoreTypes.Length == 1)
        {
            if(_mode.trackInfos.Length == 1)
            {
                //show users tab
                Leaderboard leaderboard = GameManager.Instance.SelectLeaderboard(_mode.modeType.Type, _mode.leaderboardScoreTypes[0], _mode.trackInfos[0].trackObj.m_track.sceneName);
                
                // With no matching leaderboard the method logs and returns, leaving the panels as
                // they were.
                if(leaderboard == null)
                {
                    Debug.Log("Leaderboard yok: " + _mode.modeType.Type + " " + _mode.leaderboardScoreTypes[0] + " " + _mode.trackInfos[0].trackObj.m_track.sceneName);
                    return;
                }
                selectedScoreType = _mode.leaderboardScoreTypes[0];
                ShowUsers(leaderboard.leaderboardId, Custom.GetLocalizeStr(_mode.title, string.Empty));
             }
            else
            {
                ShowTracks();
            }
        }
        else
        {
            ShowScoreTypes();
        }
    }

    //GeriButonu olacak
    public void ShowMain()
    {
        selectedMode = null;
        selectedLeaderboardId = string.Empty;
        history.Clear();
        tracks.SetActive(false);
        scoreTypes.SetActive(false);
        users.SetActive(false);
        main.SetActive(true);
    }

    public void ShowScoreTypes()
    {
        if (!history.Contains(scoreTypes))
            history.Add(scoreTypes);

        users.SetActive(false);
        main.SetActive(false);
        tracks.SetActive(false);
        scoreTypes.SetActive(true);
    }

    public void ShowTracks()
    {
        if (!history.Contains(tracks))
            history.Add(tracks);

        scoreTypes.SetActive(false);
        users.SetActive(false);
        main.SetActive(false);
        tracks.SetActive(true);
    }

    public void ShowUsers(string leaderboardId, string _title)
    {
        if (!history.Contains(users))
            history.Add(users);

        leaderboardTitle = _title;

        // Reset before the request so that ListSwitch and PlayerScoreUI show their waiting state
        // until the handler runs.
        progressFinished = false;

        selectedLeaderboardId = leaderboardId;

        main.SetActive(false);
        scoreTypes.SetActive(false);
        tracks.SetActive(false);
        // Users is switched off here and back on after the request, so scripts on that panel run
        // their disable and enable logic again on every refresh.
        users.SetActive(false);
        
        loadingLabel.text = "Loading...";

        GameManager.Instance.GS_RetrieveScores(selectedLeaderboardId, friendsOnly);

        users.SetActive(true);

        
    }

    void AutoFinish()
    {
        Delegates.OnLeaderboardLoaded(false);
    }


    /// <summary>
    /// The argument means global, so true clears friendsOnly. The last leaderboard is then reloaded
    /// with its stored title.
    /// </summary>
    public void RefreshUsersList(bool _global)
    {
        friendsOnly = !_global;
        ShowUsers(selectedLeaderboardId, leaderboardTitle);
    }

    /// <summary>
    /// Each frame, the label's visibility follows only whether any users are loaded, so it stays
    /// visible while scores are still loading.
    /// </summary>
    void LateUpdate()
    {
        loadingLabel.gameObject.SetActive(GameManager.Instance.leaderboardUsers.Count == 0);
    }
}
