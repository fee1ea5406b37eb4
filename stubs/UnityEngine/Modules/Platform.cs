// Stand-in for UnityEngine's platform and quality information (the engine is not available here).
namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public static class SystemInfo
	{
		public static string graphicsDeviceName => "Null Device";
	}

	public static class QualitySettings
	{
		static int level;
		public static int vSyncCount { get; set; } = 1;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = index;
		public static int GetQualityLevel() => level;
	}
}
