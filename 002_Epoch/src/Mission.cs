/*
 * Mission is the fixed definition: its type, a raw targetScore and a visualTargetScore.
 * PlayerMission wraps one Mission with the player's score in a ReferenceContainer and a completed
 * flag. Completion is judged against visualTargetScore: lower is better for TimeTrial, Classic and
 * Position, and higher is better for the rest. toString formats either side per mission type.
 */
using UnityEngine;
using System;

[Serializable]
public class Mission {

	public String id;
	public MissionType missionType;
	public long targetScore;
	public float visualTargetScore; //Gosterilecek 1500 sn gibi degerler icin

	public Mission () {}
}

[Serializable]
public class PlayerMission {
	public bool completed;
	public Mission mission = new Mission();
	public ReferenceContainer<float> playerScore = new ReferenceContainer<float>(0F);

	/// <summary>
	/// Falls back to Classic when mission is null.
	/// </summary>
	public MissionType missionType 
	{
		get
		{
			if(this.mission != null) return mission.missionType;
			return MissionType.Classic;
		}
	}
	
	public long playerLongScore {
		get
		{
			// TimeTrial scores go through Custom.Time2Long; every other type uses Custom.ToUInt32.
			if(this.missionType == MissionType.TimeTrial) return Custom.Time2Long(this.playerScore.Value);
			else return Custom.ToUInt32(this.playerScore.Value);
		}
	}
	
	public long missionTargetScore
	{
		get
		{
			return this.mission.targetScore;
		}
	}
	
	public void Reset()
	{
		this.completed = false;
		this.playerScore.Value = 0F;
	}
	
	public bool CheckIsCompleted()
	{
		// For the lower-is-better types a score counts only when it is above zero and at or below
		// the target, so 0 means not finished. With target 3, position 2 completes and 0 or 4 do
		// not. Other types need the score at or above the target: drift 1500 against 1200
		// completes.
		if(mission.missionType.Equals(MissionType.TimeTrial) 
		   || mission.missionType.Equals(MissionType.Classic)
		   || mission.missionType.Equals(MissionType.Position)) this.completed = this.playerScore.Value > 0 && this.playerScore.Value <= this.mission.visualTargetScore;
		else this.completed = this.playerScore.Value >= this.mission.visualTargetScore;
		
		return completed;
	}
	
	public void CopyMission(Mission _mission)
	{
		this.mission = new Mission();
		// After this call mission is the same object as _mission, so later changes to either show
		// in both.
		this.mission = _mission;
	}

	/// <summary>
	/// TimeTrial and the fallback branch format mission.targetScore, while Position, Distance,
	/// Drift and Overtake format visualTargetScore. The player side of TimeTrial uses the converted
	/// playerLongScore.
	/// </summary>
	public String toString(bool _playerScore) {
		if (missionType == MissionType.Position) {
			if(_playerScore) return Custom.ToRank(playerScore.Value);
			else return Custom.ToRank(mission.visualTargetScore);
		} else
		if (missionType == MissionType.Distance) {
			if(_playerScore) return Custom.ToDistanceFormat(playerScore.Value);
			else return Custom.ToDistanceFormat(mission.visualTargetScore);
		} else
		if (missionType == MissionType.Drift) {
			if(_playerScore) return Custom.ToHit(playerScore.Value);
			else return Custom.ToHit(mission.visualTargetScore);
		} else
		if (missionType == MissionType.Overtake) {
			if(_playerScore) return Custom.ToString(playerScore.Value);
			else return Custom.ToString(mission.visualTargetScore);
		} else
		if (missionType == MissionType.TimeTrial) {
			if(_playerScore) return Custom.Time2String(playerLongScore);
			else return Custom.Time2String(mission.targetScore);
		} else {
			if(_playerScore) return Custom.ToString(playerScore.Value);
			else return Custom.ToString(mission.targetScore);
		}
	}
}
