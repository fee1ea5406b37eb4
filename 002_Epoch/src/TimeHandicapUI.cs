/*
 * On enable, shows the time handicap for the player's number of finished rounds, picked from
 * roundHandicaps and capped at the last entry.
 */
using UnityEngine;

public class TimeHandicapUI : MonoBehaviour {
	
	[SerializeField]
	private GameObject handicapObj;
	[SerializeField]
	private UILabel secondLabel;
	
	[SerializeField]
	private string[] roundHandicaps = {"0", "10", "15", "20", "25", "30", "35"};
	
	string handicap;
	
	void OnEnable () {
		
		if (handicapObj == null || secondLabel == null)
			return;

		int currentRound = CachedComponents.Instance.playerTrackingInfo.GetFinishedRounds();

        // Shown only after at least one finished round and outside bonus stages.
        handicapObj.SetActive(currentRound > 0 && LevelManager.Instance.isBonusStage == false);
        
		// Example: nine finished rounds with seven entries gives "35".
		if (currentRound >= roundHandicaps.Length)
		{
			handicap = roundHandicaps[roundHandicaps.Length-1];
		}else
		{
			handicap = roundHandicaps[currentRound];
		} 
		
		secondLabel.text = handicap;
			
	}	
	
}
