// Stand-in for the Java ad SDK class com.sdkcalloct.UnityCallOctOnline, called by 001_part's Adunion4Unity.
// No ad is drawn here: what would be shown is logged. A shown video counts as watched to the end: like the Java side,
// it answers "1" to handleResult of the callback GameObject whose name setHandleName gave.
using com.unity3d.player;
using UnityEngine;

namespace com.sdkcalloct
{
	public static class UnityCallOctOnline
	{
		private static string handleName;
		private static Rect icon;

		public static void init(AndroidJavaObject activity)
		{
		}

		public static void setHandleName(AndroidJavaObject activity, string name)
		{
			handleName = name;
		}

		public static void showFullAd(AndroidJavaObject activity, string type)
		{
			Debug.Log("ad SDK: full-screen ad " + type);
		}

		public static void showVideo(AndroidJavaObject activity, string type)
		{
			Debug.Log("ad SDK: video " + type);
			UnityPlayer.UnitySendMessage(handleName, "handleResult", "1");
		}

		public static void showExitDialog(AndroidJavaObject activity, string message)
		{
			Debug.Log("ad SDK: exit dialog " + message);
		}

		public static void showAlertDialog(string message)
		{
			Debug.Log("ad SDK: toast " + message);
		}

		public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
		{
			Debug.Log("ad SDK: video icon " + imgName);
			icon = new Rect(x, y, w, h);
		}

		public static void hiddenVideoIcon()
		{
			icon = new Rect();
		}

		// A touch lands on the icon inside the rectangle it was shown in.
		public static bool checkVideoIconClick(float x, float y)
		{
			return x >= icon.x && y >= icon.y && x < icon.x + icon.width && y < icon.y + icon.height;
		}
	}
}
