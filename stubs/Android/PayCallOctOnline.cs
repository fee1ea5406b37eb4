// Stand-in for the Java pay SDK class paycom.payoctnew.PayCallOctOnline, called by 001_part's Adunion4Unity.
// There is no billing here: every charge is answered as not paid, "0,<payid>,<payStr>", to handleResult of the
// callback GameObject whose name setHandleName gave, as the Java side answers. AdPayCallback grants only "1,...".
using com.unity3d.player;
using UnityEngine;

namespace paycom.payoctnew
{
	public static class PayCallOctOnline
	{
		// Set only by tests, to have charges answered as paid.
		public static bool paid;

		private static string handleName;

		public static void onCreate(AndroidJavaObject activity)
		{
		}

		public static void setHandleName(string name)
		{
			handleName = name;
		}

		public static void doCharge(int payid, string payStr)
		{
			UnityPlayer.UnitySendMessage(handleName, "handleResult", (paid ? "1," : "0,") + payid + "," + payStr);
		}
	}
}
