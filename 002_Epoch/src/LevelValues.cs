/*
 * Per-track level settings: laps, AI count, track name and countdown and bonus-stage timers. The
 * parameterless constructor zeroes them, and the object constructor, which Parse wraps, fills them
 * from a string-keyed dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//Track level degerlerinin tutuldugu yer
[Serializable]
public class LevelValues {

	public int laps;
	public int aiCount;
	public String track;
	public float countDownTimer;
	public float bonusStageTimer;

	public LevelValues () {
		laps = 0;
		aiCount = 0;
		track = String.Empty;
	}

	public LevelValues(object obj) //Prime 31'den gelen obje form覺ad覺r : await etc...
	{
		// obj must be a Dictionary<string, object>. Absent keys leave defaults, so track stays
		// null here rather than String.Empty. The timers are read by parsing their string form,
		// and the track value must be a string for the cast.
		var dict = obj as Dictionary<string, object>;
		object outLaps = null;
		if(dict.TryGetValue("laps", out outLaps)) {
			laps = Custom.ToInt32(outLaps);
		}
		object outCountDownTimer = null;
		if(dict.TryGetValue("countDownTimer", out outCountDownTimer)) {
			countDownTimer = float.Parse(outCountDownTimer.ToString());
		}
		object outBonusTimer = null;
		if(dict.TryGetValue("bonusStageTimer", out outBonusTimer)) {
			bonusStageTimer = float.Parse(outBonusTimer.ToString());
		}
		object outAiCount = null;
		if(dict.TryGetValue("aiCount", out outAiCount)) {
			aiCount = Custom.ToInt32(outAiCount);
		}
		object outTrack = null;
		if(dict.TryGetValue("track", out outTrack)) {
			track = (String) outTrack;
		}
	}

	public static LevelValues Parse(object obj) //Her farkl覺 tipten gelen obje nesneyi olusturup doner : await etc...
	{
		return new LevelValues(obj);
	}
}
