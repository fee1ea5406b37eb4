using UnityEngine;

// Plays the button's sound when UI sounds are on.
public class PlayUISound : MonoBehaviour
{
	public AudioClip audioClip;

	void OnClick()
	{
		PlayIfCan();
	}

	public void PlayIfCan()
	{
		if (audioClip == null || GameManager.Instance == null || !GameManager.Instance.options.uiSound)
			return;
		NGUITools.AddMissingComponent<AudioSource>(gameObject).PlayOneShot(audioClip);
	}
}
