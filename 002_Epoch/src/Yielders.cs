/*
 * Reuses coroutine yield objects instead of allocating new ones, and waits by RealTime.time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Yielders
{
    private static Dictionary<float, WaitForSeconds> _timeInterval = new Dictionary<float, WaitForSeconds>(100);
    private static WaitForEndOfFrame _endOfFrame = new WaitForEndOfFrame();
    private static WaitForFixedUpdate _fixedUpdate = new WaitForFixedUpdate();

    public static WaitForSeconds Get(float seconds)
    {
        // Keys are exact float values, so asking for 0.5f twice reuses one instance, while each
        // distinct duration adds an entry that stays cached.
        if (!_timeInterval.ContainsKey(seconds))
        {
            _timeInterval.Add(seconds, new WaitForSeconds(seconds));
        }
        return _timeInterval[seconds];
    }

    public static WaitForEndOfFrame EndOfFrame
    {
        get
        {
            return _endOfFrame;
        }
    }

    public static WaitForFixedUpdate FixedUpdate
    {
        get
        {
            return _fixedUpdate;
        }
    }

	/// <summary>
	/// Yields once per frame until RealTime.time reaches start plus time; a zero or negative time
	/// ends without yielding.
	/// </summary>
	public static IEnumerator WaitForRealSeconds(float time) {
		float start = RealTime.time;
		while (RealTime.time < start + time) {
			yield return null;
		}
	}
}
