/*
 * Picks the hi-score or normal score display from results.isHiScore and activates only that one.
 * It takes the CountToValue from the chosen display. For a Distance main mission it starts
 * counting up to the level score, formatted as distance. OnDisable hides the ad video icon.
 */
using UnityEngine;

public class DecideScoreUI : MonoBehaviour
{
    [SerializeField]
    private float countToDelay;
    [SerializeField]
    private GameObject hiScoreObj;
    [SerializeField]
    private GameObject normalScoreObj;

    private CountToValue countToScore;

    private void OnEnable()
    {
        Debug.Log("+++ DecideScoreUI.OnEnable()");
        hiScoreObj.SetActive(false);
        normalScoreObj.SetActive(false);

        if (hiScoreObj && LevelManager.Instance.results.isHiScore)
        {
            hiScoreObj.SetActive(true);
            // The serialized delay is overwritten: 1 second before counting for a hi-score, none
            // for a normal score.
            countToDelay = 1;
            countToScore = hiScoreObj.GetComponent<CountToValue>();
        }
        else if (normalScoreObj && !LevelManager.Instance.results.isHiScore)
        {
            countToDelay = 0;
            normalScoreObj.SetActive(true);
            countToScore = normalScoreObj.GetComponent<CountToValue>();
        }

        // countToScore is kept between enables, so it is checked again for being active in the
        // hierarchy.
        if (countToScore != null && countToScore.gameObject.activeInHierarchy)
        {
            System.Func<int, string> toStr = null;
            // verify if is mission type distance
            if (CachedComponents.Instance.playerTrackingInfo.mainMission.missionType.Equals(MissionType.Distance))
            {
                // set func
                toStr = Custom.ToDistanceScore;
                // Counting only starts for distance missions; for other mission types nothing is
                // started here.
                countToScore.StartCounting(LevelManager.Instance.GetLevelScore(), countToDelay, toStr);
            }
        }
    }

    public void OnDisable()
    {
        Debug.Log("+++ DecideScoreUI.OnDisable");
        Adunion4Unity.Instance.HiddenVideoIcon();
    }
}
