/*
 * Collects the outcome of one level. It holds raw scores per category, the points derived from
 * them, bonus-stage figures, money, gold, cups and a list of ResultNode rows for the result
 * screen. CalculatePts turns a score into points and appends a row, AddNode appends a row for
 * values already set, and GameOverScore adds to running totals before appending. TotalPts sums the
 * category points and stores them, and Pts2Money reads that stored total, so TotalPts must run
 * first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//Level sonuclarinin saklandigi obje.
[Serializable]
public class LevelResults {

	#region --Local Only--
	//missions
	//UI display icin score'lar ayriliyor, orjinal scorlar total pts kullanildigi icin degismiyor
	[HideInInspector]public int completedMissionCount = 0;
	[HideInInspector]public int missionsCompletedMoney = 0;
	[HideInInspector]public bool isMainMissionCompleted = false;
	[HideInInspector] public string missionScore;
	[HideInInspector]public int timeScore;
	public int extendedTimeScore;
	public int driftScore;
	public int overtakeScore;
	[HideInInspector]public long distanceScore;
	public int positionScore;
	[HideInInspector]public int perfectScore;
	[HideInInspector]public int excellentScore;
	[HideInInspector]public int outstandingScore;

	public int rounds = 0;
	public int playedBonusLevels = 0;
	public int bonusScore = 0;
	public int bonusMissedScore = 0;
	public int revives = 0;
	
	[HideInInspector]public int timePts;
	public int extendedTimePts;
	public int driftPts;
	public int overtakePts;
	[HideInInspector]public int distancePts;
	public int positionPts;
	[HideInInspector]public int perfectPts;
	[HideInInspector]public int excellentPts;
	[HideInInspector]public int outstandingPts;
	public int roundsPts;
	public int bonusScorePts;
	public int bonusMissedScorePts;
	public int totalBonusPts;
	
	//odul, score * level
	public int totalPts;
	public int totalMoney;
	[HideInInspector]public int totalGold;
	//kupalar
	
	//kupa kazandi mi
	public bool wonCup;
	public List<CupType> cups = new List<CupType>();
	
	//hiscore bu sonuclar ile kirilmis mi?
	public bool isHiScore;
	#endregion

	#region --Common--

	//tum sonuclari gosterilecek node'lar
	public List<ResultNode> nodes = new List<ResultNode>();
	#endregion

	public LevelResults(){
	}

	/// <summary>
	/// Copies every field. cups and nodes get new lists, so adding to one object's lists leaves the
	/// other's unchanged, but the ResultNode objects inside are shared.
	/// </summary>
	public LevelResults(LevelResults _copy) {
		this.timeScore = _copy.timeScore;
		this.extendedTimeScore = _copy.extendedTimeScore;
		this.driftScore = _copy.driftScore;
		this.overtakeScore = _copy.overtakeScore;
		this.distanceScore = _copy.distanceScore;
		this.positionScore = _copy.positionScore;
		this.perfectScore = _copy.perfectScore;
		this.excellentScore = _copy.excellentScore;
		this.outstandingScore = _copy.outstandingScore;
		
		this.timePts = _copy.timePts;
		this.extendedTimePts = _copy.extendedTimePts;
		this.driftPts = _copy.driftPts;
		this.overtakePts = _copy.overtakePts;
		this.distancePts = _copy.distancePts;
		this.positionPts = _copy.positionPts;
		this.perfectPts = _copy.perfectPts;
		this.excellentPts = _copy.excellentPts;
		this.outstandingPts = _copy.outstandingPts;
		this.roundsPts = _copy.roundsPts;
		this.totalPts = _copy.totalPts;
		this.totalMoney = _copy.totalMoney;
		
		this.revives = _copy.revives;
		//bonus
		this.playedBonusLevels = _copy.playedBonusLevels;
		this.bonusScorePts = _copy.bonusScorePts;
		this.bonusScore = _copy.bonusScore;
		this.totalBonusPts = _copy.totalBonusPts;
		this.bonusMissedScore = _copy.bonusMissedScore;
		this.bonusMissedScorePts = _copy.bonusMissedScorePts;
		this.cups = new List<CupType>(_copy.cups);
		this.nodes = new List<ResultNode>(_copy.nodes);
		this.isHiScore = _copy.isHiScore;
		this.rounds = _copy.rounds;
		this.wonCup = _copy.wonCup;
		this.totalGold = _copy.totalGold;
		this.completedMissionCount = _copy.completedMissionCount;
		this.missionsCompletedMoney = _copy.missionsCompletedMoney;
		this.isMainMissionCompleted = _copy.isMainMissionCompleted;
		this.missionScore = _copy.missionScore;
	}
	
	/// <summary>
	/// Adds totalBonusPts, not bonusScorePts or bonusMissedScorePts separately. Example: timePts
	/// 100, driftPts 50 and totalBonusPts 20 with the rest zero store and return 170.
	/// </summary>
	public int TotalPts ()
	{
		this.totalPts = timePts 
				+ extendedTimePts
				+ driftPts 
				+ overtakePts
				+ distancePts 
				+ positionPts 
				+ perfectPts 
				+ excellentPts
				+ outstandingPts 
				+ roundsPts
				+ totalBonusPts;
		return this.totalPts;
	}

	/// <summary>
	/// The cup counters scan cups each call. For example, [Gold, Silver, Gold] gives totalCups 3,
	/// gold 2, silver 1 and bronze 0.
	/// </summary>
	public int totalCups { get{ return cups.Count; } }
	public int totalGoldCups
	{
		get
		{
			int l_totalGold = 0;
			for(int i = 0; i < cups.Count; ++i) {
				CupType l_cup = cups[i];
				if(l_cup == CupType.Gold) ++l_totalGold;
			}
			return l_totalGold;
		}
	}
	public int totalSilverCups
	{
		get
		{
			int l_totalSilver = 0;
			for(int i = 0; i < cups.Count; ++i) {
				CupType l_cup = cups[i];
				if(l_cup == CupType.Silver) ++l_totalSilver;
			}
			return l_totalSilver;
		}
	}
	public int totalBronzeCups
	{
		get
		{
			int l_totalBronze = 0;
			for(int i = 0; i < cups.Count; ++i) {
				CupType l_cup = cups[i];
				if(l_cup == CupType.Bronz) ++l_totalBronze;
			}
			return l_totalBronze;
		}
	}
	
	/// <summary>
	/// Writes score into the caller's score field and the rounded product into its points field
	/// through ref, then appends a row via AddNode. Example: score 37 at 2.5 pts per score gives
	/// 92.5, and Mathf.RoundToInt returns 92 because halfway values go to the even integer.
	/// </summary>
	public ResultNode CalculatePts (ref int m_ScoreName, ref int m_PtsName, int score, float ptsPerScore, string nodeLocalizeTitle, System.Func<int, string> func) {
		m_ScoreName = score;
		m_PtsName = Mathf.RoundToInt(m_ScoreName * ptsPerScore);

		return AddNode(ref m_ScoreName, ref m_PtsName, nodeLocalizeTitle, func);
	}

	/// <summary>
	/// Builds a row from the key, func applied to the score and the points. It appends the row to
	/// nodes and returns it; the ref parameters are only read here.
	/// </summary>
	public ResultNode AddNode (ref int m_ScoreName, ref int m_PtsName, string nodeLocalizeTitle, System.Func<int, string> func) {
		ResultNode resultNode = new ResultNode(nodeLocalizeTitle, func(m_ScoreName), m_PtsName);
		this.nodes.Add(resultNode);

		return resultNode;
	}


	/// <summary>
	/// Adds m_Score and m_Pts to the caller's running fields, then appends a new row that reuses
	/// m_ResultNode's key; the earlier row stays in nodes. Example: 10 score and 40 pts plus 5 and
	/// 20 give a row of func(15) with 60 pts.
	/// </summary>
	public void GameOverScore(ref int m_ScoreName, ref int m_PtsName, int m_Score, int m_Pts,ResultNode m_ResultNode, System.Func<int,string> func)
	{
		m_PtsName = m_PtsName + m_Pts;
		m_ScoreName = m_ScoreName + m_Score;
		ResultNode resultNode = new ResultNode(m_ResultNode.localizeKey, func(m_ScoreName), m_PtsName);
		this.nodes.Add(resultNode);
	}

	
	/// <summary>
	/// Example: a stored totalPts of 170 at 0.5 money per point sets totalMoney to 85.
	/// </summary>
	public void Pts2Money(float moneyPerPts) {
		this.totalMoney = Mathf.RoundToInt(totalPts * moneyPerPts);
	}

	/// <summary>
	/// Keeps the lowest non-zero position, treating 0 as unset. Reports of 3, then 1, then 2 leave
	/// positionScore at 1.
	/// </summary>
	public void SetBestPosition(int m_PosScore) {
		if(positionScore == 0) positionScore = m_PosScore;
		else if(positionScore > m_PosScore) positionScore = m_PosScore;
	}
}
