using System;
using UnityEngine;

// The race's ads go through 001_part's Adunion4Unity (ad SDK) and AdVedioCallBack (video result).
public class AdManager : MonoBehaviour
{
	public static AdManager Instance;

	public bool interstitialReady;
	public bool willShowRewardedVideo;

	[SerializeField] private string interstitialAd = "15";

	void Awake()
	{
		Instance = this;
	}

	// The ad SDK loads its videos itself; a video can be offered once its result callback exists.
	public void RequestRewardedVideo()
	{
		willShowRewardedVideo = Adunion4Unity.Instance != null && AdVedioCallBack.Instance != null;
	}

	// An interstitial is shown between rounds, before the next round starts.
	public void RequestInterstitial(LevelState state)
	{
		interstitialReady = state == LevelState.RoundFinished || state == LevelState.BonusRoundFinished;
	}

	public void ShowInterstitial(Action onClosed)
	{
		interstitialReady = false;
		if (Delegates.OnAdWillDisplay != null)
		{
			Delegates.OnAdWillDisplay();
		}
		Adunion4Unity.Instance.ShowFullScreenAd(interstitialAd);
		onClosed();
	}
}
