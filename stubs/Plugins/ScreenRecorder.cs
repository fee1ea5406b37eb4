// Stand-in for Unity's ReplayKit (UnityEngine.Apple.ReplayKit), the device's screen recorder that the game's ReplayKitRecorder calls.
// No screen is captured here: it keeps the recorder's states (recording, a finished recording ready to show) and logs the
// preview and share sheet it would show.
namespace UnityEngine.Apple.ReplayKit
{
	public static class ReplayKit
	{
		public static bool APIAvailable => true;
		public static bool isRecording { get; private set; }
		public static bool recordingAvailable { get; private set; }
		public static string lastError => "";

		public static bool StartRecording(bool enableMicrophone = false, bool enableCamera = false)
		{
			if (isRecording) return false;
			isRecording = true;
			recordingAvailable = false;
			return true;
		}

		public static bool StopRecording()
		{
			if (!isRecording) return false;
			isRecording = false;
			recordingAvailable = true;
			return true;
		}

		public static bool Preview()
		{
			if (!recordingAvailable) return false;
			Debug.Log("screen recorder: preview and share sheet of the recording");
			return true;
		}

		public static bool Discard()
		{
			recordingAvailable = false;
			return true;
		}

		internal static void Unload()
		{
			isRecording = recordingAvailable = false;
		}
	}
}
