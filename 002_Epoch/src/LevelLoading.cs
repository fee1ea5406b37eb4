/*
 * On enable, picks the background texture for the current mode type, which is Asphalt, Offroad or
 * Rally; any other type leaves modeBg's texture unchanged. It then writes that type's stored total
 * cups, best drift, best distance and total overtakes. Each formatted text goes to both the plain
 * label and its Golge twin, so the two always match. When garageObj is assigned, it is hidden 2.5
 * seconds after enabling.
 */
using UnityEngine;

public class LevelLoading : MonoBehaviour {

	[SerializeField]
	GameObject garageObj;
	[SerializeField]
	UILabel totalCups;
	[SerializeField]
	UILabel bestDrift;
	[SerializeField]
	UILabel bestDistance;
	[SerializeField]
	UILabel totalOvertake;
	[SerializeField]
	UILabel bestPos;
	[SerializeField]
	UITexture modeBg;
	[SerializeField]
	Texture asphalt;
	[SerializeField]
	Texture rally;
	[SerializeField]
	Texture offroad;
	[SerializeField] UILabel totalCupsGolge;
	[SerializeField] UILabel bestDriftGolge;
	[SerializeField] UILabel bestDistanceGolge;
	[SerializeField] UILabel totalOvertakeGolge;
	[SerializeField] UILabel bestPosGolge;
	
	private const string hidegarage = "HideGarage";

	void OnEnable() {
		if (garageObj != null) {
			// Invoke resolves the method by the string in hidegarage, so renaming HideGarage
			// silently stops the call.
			Invoke(hidegarage, 2.5f);
		}

		// Needs GameManager.Instance.currentModeCore to be set before this object is enabled.
		System.Type _type = GameManager.Instance.currentModeCore.modeType.Type;

		if (_type == typeof(Asphalt)) {
			modeBg.mainTexture = asphalt;
		} else if(_type == typeof(Offroad)) {
			modeBg.mainTexture = offroad;
		} else if(_type == typeof(Rally)) {
			modeBg.mainTexture = rally;
		}

		string text = Custom.ToStringFormat(GameManager.Instance.statics.GetTotalCups(_type, string.Empty));
		totalCupsGolge.text = text;
		totalCups.text = text;

		text = Custom.ToDriftScore(GameManager.Instance.statics.GetBestDrift(_type, string.Empty));
		bestDriftGolge.text = text;
		bestDrift.text = text;

		text = Custom.ToDistanceScore(GameManager.Instance.statics.GetBestDistance(_type, string.Empty));
		bestDistanceGolge.text = text;
		bestDistance.text = text;

		text = Custom.ToStringFormat(GameManager.Instance.statics.GetTotalOvertake(_type, string.Empty));
		totalOvertakeGolge.text = text;
		totalOvertake.text = text;
	}

	void HideGarage() {
		garageObj.SetActive(false);
	}

}
