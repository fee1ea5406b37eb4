// Stand-in for UnityEngine's AudioSource and AudioClip; nothing is heard, the source keeps its state (the engine is not available here).
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1f;
		bool paused;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			paused = false;
		}

		public void Stop() => isPlaying = paused = false;

		public void Pause()
		{
			paused = isPlaying;
			isPlaying = false;
		}

		public void UnPause()
		{
			if (paused) Play();
		}

		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}
