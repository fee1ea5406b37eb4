// Stand-in for the Java ad SDK class com.sdkcalloct.UnityCallOctOnline, called by 001_part's Adunion4Unity.
// No ad is drawn here. A shown video counts as watched to the end: like the Java side, it answers "1" to
// handleResult of the callback GameObject whose name setHandleName gave.
using com.unity3d.player;
using UnityEngine;

namespace com.sdkcalloct
{
	public static class UnityCallOctOnline
	{
		private static string handleName;

		public static void init(AndroidJavaObject activity)
		{
		}

		public static void setHandleName(AndroidJavaObject activity, string name)
		{
			handleName = name;
		}

		public static void showFullAd(AndroidJavaObject activity, string type)
		{
		}

		public static void showVideo(AndroidJavaObject activity, string type)
		{
			UnityPlayer.UnitySendMessage(handleName, "handleResult", "1");
		}

		public static void showExitDialog(AndroidJavaObject activity, string message)
		{
		}

		public static void showAlertDialog(string message)
		{
		}

		public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
		{
		}

		public static void hiddenVideoIcon()
		{
		}

		// No icon is drawn, so no touch lands on it.
		public static bool checkVideoIconClick(float x, float y)
		{
			return false;
		}
	}
}
