/*
 * Serializable data for achievements. Each Achievement carries its platform ids, texts, the Mode
 * subtype it belongs to, an atlas sprite and a list of AchieveCondition entries. Each condition
 * pairs a Parameter with a target score, a comparison operator, a check time, a score type, a
 * duration and a running timer. Both constructors start with completed false; conditions also
 * start with zero score, duration and timer and Runtime checking.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AchieveCondition {
	public Parameter param;
	public float score;
	public bool completed;
	public CustomOperator comparing;
	public AchievementCheckTime checkTime;
	public AchievementScoreType scoreType;
	public float duration;
	public float m_timer;

	public AchieveCondition() {
		this.completed = false;
		this.score = .0f;
		this.duration = .0f;
		this.checkTime = AchievementCheckTime.Runtime;
		this.m_timer = .0f;
	}
}

[Serializable]
public class Achievement {

	public String title;
	public String androidId;
	public String iosId;
	public int gsId;
	public String description;
	public String unachievedDescription;
	public DateTime lastReportedDate;
	public SocialPlatform socialPlatform = SocialPlatform.Both;
	[TypeReferences.ClassExtends(typeof (Mode))]
	public TypeReferences.ClassTypeReference mode;

	public List<AchieveCondition> conditions = new List<AchieveCondition>();

	public bool completed;
	public bool allCond;

	[SerializeField]
	public UIAtlas atlas;
	[SerializeField]
	public string spritename;

	[HideInInspector]
	public string achievementId;

	public Achievement() {
		this.completed = false;
		this.socialPlatform = SocialPlatform.Both;
	}
	
	/// <summary>
	/// Takes over only title, both descriptions, completed, lastReportedDate and socialPlatform.
	/// Ids, mode, conditions, allCond, atlas, sprite and achievementId keep this instance's values.
	/// </summary>
	public void Copy (Achievement other) {
		this.title = other.title;
		this.description = other.description;
		this.completed = other.completed;
		this.lastReportedDate = other.lastReportedDate;
		this.unachievedDescription = other.unachievedDescription;
		this.socialPlatform = other.socialPlatform;
	}
}
