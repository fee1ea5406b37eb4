// Stand-in for NGUI's RealTime (the NGUI plug-in is not available here).
using UnityEngine;

public class RealTime : MonoBehaviour
{
	public static float time => Time.realtimeSinceStartup;
}
