/*
 * Steps the graphic quality and screen resolution through their enum values, changes volume and
 * music, and writes each change into GameManager.options. Next and Prev pass the current index
 * plus or minus one; the setters ignore an index outside the enum, so nothing happens past either
 * end. After a quality or resolution change the matching buttons are rechecked.
 */
using UnityEngine;

public class OptionsController : MonoBehaviour
{
	public static OptionsController Instance;

	/// <summary>
	/// Counted from the enums: two qualities, three resolutions.
	/// </summary>
	public int graphQualityCount { get { return System.Enum.GetValues(typeof(GraphicQuality)).Length; } }
	public int resolutionCount { get { return System.Enum.GetValues(typeof(ScreenResolution)).Length; } }
	public int currentGraphicQuality { get { return (int)GameManager.Instance.options.graphicQuality; } }
	public int currentResolution { get { return (int)GameManager.Instance.options.resolution; } }

	void Awake()
	{
		Instance = this;
	}

	public void NextGraphicQuality()
	{
		SetGraphicQuality(currentGraphicQuality + 1);
	}

	public void PrevGraphicQuality()
	{
		SetGraphicQuality(currentGraphicQuality - 1);
	}

	public void NextResolution()
	{
		SetResolution(currentResolution + 1);
	}

	public void PrevResolution()
	{
		SetResolution(currentResolution - 1);
	}

	void SetGraphicQuality(int quality)
	{
		if (quality < 0 || quality >= graphQualityCount)
		{
			return;
		}
		GameManager.Instance.options.graphicQuality = (GraphicQuality)quality;
		// The enum index is used as Unity's quality level, with the expensive changes applied.
		QualitySettings.SetQualityLevel(quality, true);
		SaveOptions();
	}

	// The last resolution is the device's own size; each step below it takes an equal part off.
	void SetResolution(int resolution)
	{
		if (resolution < 0 || resolution >= resolutionCount)
		{
			return;
		}
		GameManager.Instance.options.resolution = (ScreenResolution)resolution;
		// Run first so orgScreenSize holds the device size before it is read.
		GameManager.Instance.SetScreenResolution();
		int[] size = GameManager.Instance.options.orgScreenSize;
		// With three resolutions, index 1 gives 2/3: 1920 by 1080 becomes 1280 by 720.
		float scale = (resolution + 1f) / resolutionCount;
		Screen.SetResolution(Mathf.RoundToInt(size[0] * scale), Mathf.RoundToInt(size[1] * scale), true);
		SaveOptions();
	}

	// Volume keeps to the Range of UserOptions.volume; AudioController follows both sound options.
	public void ChangeVolume(float amount)
	{
		// 0.15 minus 0.1 clamps to 0.1, so the volume never reaches 0.
		GameManager.Instance.options.volume = Mathf.Clamp(GameManager.Instance.options.volume + amount, 0.1f, 1f);
		GameManager.Instance.SaveOptions();
		if (Delegates.OnVolumeChanged != null)
		{
			Delegates.OnVolumeChanged(GameManager.Instance.options.volume);
		}
	}

	public void ChangeMusicState()
	{
		GameManager.Instance.options.music = !GameManager.Instance.options.music;
		GameManager.Instance.SaveOptions();
		if (Delegates.OnSoundtrackStateChanged != null)
		{
			Delegates.OnSoundtrackStateChanged(GameManager.Instance.options.music);
		}
	}

	// The buttons grey out at the ends.
	void SaveOptions()
	{
		GameManager.Instance.SaveOptions();
		foreach (ChangeGraphicQualityButton button in FindObjectsOfType<ChangeGraphicQualityButton>())
		{
			button.CheckButton();
		}
		foreach (ChangeResolutionButton button in FindObjectsOfType<ChangeResolutionButton>())
		{
			button.CheckButton();
		}
	}
}
