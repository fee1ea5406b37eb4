/*
 * Refreshes the race labels every frame: the round distance, the player's position, and the total
 * racer count. Nothing updates while either manager instance is missing.
 */
using UnityEngine;

public class InGameLabels : MonoBehaviour 
{
    [SerializeField] private UILabel posText;
    [SerializeField] private bool unit;
    [SerializeField] private UILabel distanceText;
    [SerializeField] private UILabel totalPosText;

    private void Update()
    {
        if (LevelManager.Instance == null || CachedComponents.Instance == null)
        {
            return;
        }

		// Once the round has finished, the distance label keeps its last value.
		if (LevelManager.Instance != null && LevelManager.Instance.levelState != LevelState.RoundFinished)
 		{
			float dist = CachedComponents.Instance.playerTrackingInfo.GetRoundDistanceScore();
			distanceText.text = Custom.ToDistanceFormat2(dist);
		}

        float pos = CachedComponents.Instance.playerTrackingInfo.GetPosScore();
        // A position of 0 leaves the label blank. Otherwise unit chooses rank formatting over a
        // plain number.
        if (pos == 0)
        {
            posText.text = string.Empty;
        }
        else
        {
            posText.text = !unit ? Custom.ToString(pos) : Custom.ToRank(pos);
        }

        // The +1 adds the player to the AI count, so "-" shows only when that count is -1.
        int posCount = AIManager.Instance.toplamAISayisi + 1;
        if (posCount == 0)
        {
            totalPosText.text = string.Format("{0}", "-");
        }
        else
        {
            totalPosText.text = string.Format("/{0}", posCount);
        }
    }
}
