/*
 * Keeps the achievement list as an asset and builds a lookup from id to achievement. Init clears
 * the completed flag on every achievement and condition, restarts each condition timer at its
 * duration, copies androidId into achievementId and indexes the first achievement for each id.
 * AddAchievementIfNotExist appends an achievement only when no listed one has its id.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementsDB : ScriptableObject {

    public List<Achievement> achievements = new List<Achievement>();
    public Dictionary<string,Achievement> achievementById = new Dictionary<string, Achievement>();

    public void Init () {
        for(var i = 0;i < achievements.Count;i++){
            var achievement = achievements[i];
            achievement.completed = false;
            for(var j = 0; j < achievement.conditions.Count;j++){
                var condition = achievement.conditions[j];
                condition.completed = false;
                condition.m_timer = condition.duration;
            }
            achievement.achievementId = achievement.androidId;
            // Init does not clear the lookup, so a repeated call keeps each id's first mapping.
            if(!achievementById.ContainsKey(achievement.achievementId)){
                achievementById.Add(achievement.achievementId,achievement);
            }
        }
    }

	public void AddAchievementIfNotExist (Achievement achievement) {
		for(var i = 0;i < achievements.Count;i++){
			var existing = achievements[i];
			if(existing.achievementId == achievement.achievementId){
				return;
			}
		}
		
		Custom.DebugLog("BAŞARIM DB YE EKLENECEK: " + achievement.title, Custom.DebugType.GameServices);
		achievements.Add(achievement);
	}
}
