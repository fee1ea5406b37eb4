/*
 * Defines the serializable records that hold a player's local data: money and gold, friends, high
 * scores, options, profile, race statistics and owned vehicles. Statistics flow through
 * UserStatics.UpdateStats, which takes one LevelResults and folds it into StatNode aggregates at
 * three levels: all time, per mode string and per track name. The Get methods read those
 * aggregates back by mode or track. AspectRatio turns a pixel size into a small width:height pair.
 * CoroutineWithData runs an enumerator as a Unity coroutine and keeps the last value it yielded so
 * a caller can read it after waiting on the coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

#region LocalDB

[Serializable]
public class UserFinance
{
    public int money;

    public int gold;

    public UserFinance()
    { }

    public UserFinance(int _defaultMoney, int _defaultGold)
    {
        money = _defaultMoney;
        gold = _defaultGold;
    }

    /// <summary>
    /// Only PriceType.Gold is checked against gold; every other price type is checked against
    /// money. For example, with money 500 a non-gold price of 300 returns true, and a price of 600
    /// returns false.
    /// </summary>
    public bool HasAmount(PriceType _type, int _price)
    {
        if (_type.Equals(PriceType.Gold))
            return (gold >= _price);
        else return (money >= _price);
    }
}

[Serializable]
public class UserFriend
{
    public long clientId;

    public string displayName;

    public string mediaId;

    public string token;

    public string currentVehicleId;

    public int vehicleLevel;

    public string source;

    public int deleted;

    public string country;

    public int won;

    public int lose;

    /// <summary>
    /// Initialised here so a freshly constructed friend never has a null score list.
    /// </summary>
    public List<UserHiScore> hiscores = new List<UserHiScore>();

    public UserFriend()
    { }
}

[Serializable]
public class UserHiScore
{
    public string sceneName;

    public ScoreType scoreType;

    public long score;

    public UserHiScore()
    { }

    public UserHiScore(string _sceneName, ScoreType _scoreType, long _score)
    {
        sceneName = _sceneName;
        scoreType = _scoreType;
        score = _score;
    }
}

[Serializable]
public class UserOptions
{
    public Control ctrl;

    /// <summary>
    /// Range only bounds the slider in the Unity Inspector; code that assigns volume, tiltSens or
    /// steeringSens is not clamped.
    /// </summary>
    [Range(0.1f, 1f)]
    public float volume;

    [Range(0.1f, 1f)]
    public float tiltSens;

    [Range(0.1f, 1f)]
    public float steeringSens;

    public bool music;

    public bool soundFx;

    public bool uiSound;

    public int currentCamInd;

    public GraphicQuality graphicQuality;

    public ScreenResolution resolution;

    public bool colorFx;

    public bool dof;

    public bool assist;

    public string language;

    public bool facebook;

    public bool gameservices;

    public bool everyplayRecording = true; // Everyplay record, default true

    public bool everyplayMic;

    public bool everyplayCam;

    public bool replayAutoCam;

    public int[] orgScreenSize;

    public ControlType ctrlType;

    /// <summary>
    /// These values are the defaults for a new options record; everyplayRecording is also set to
    /// true by its field initializer.
    /// </summary>
    public UserOptions()
    {
    	ctrl = Control.SemiAuto; // Default
    	volume = 0.6f;
        steeringSens = 1f;
        tiltSens = 1f;
    	music = true;
    	currentCamInd = 0;
        graphicQuality = GraphicQuality.NORMAL;
        resolution = ScreenResolution.HIGH; 
    	soundFx = false;
        uiSound = true;
        colorFx = false;
        everyplayRecording = true;
        everyplayMic = false;
        everyplayCam = false;
        language = "English";
        replayAutoCam = false;
        assist = true;
        facebook = true;
        gameservices = true;
        dof = true;
        ctrlType = ControlType.Easy;
    }

    /// <summary>
    /// Copies each setting from the given options into this instance field by field, so afterwards
    /// the two objects stay independent apart from the shared language string.
    /// </summary>
    public void Clone(UserOptions _defaultOptions)
    {
        ctrl = _defaultOptions.ctrl;
        volume = _defaultOptions.volume;
        steeringSens = _defaultOptions.steeringSens;
        tiltSens = _defaultOptions.tiltSens;
        music = _defaultOptions.music;
        soundFx = _defaultOptions.soundFx;
        uiSound = _defaultOptions.uiSound;
        currentCamInd = _defaultOptions.currentCamInd;
        graphicQuality = _defaultOptions.graphicQuality;
        resolution = _defaultOptions.resolution;
        colorFx = _defaultOptions.colorFx;
        everyplayRecording = _defaultOptions.everyplayRecording;
        language = _defaultOptions.language;
        everyplayRecording = _defaultOptions.everyplayRecording;
        everyplayMic = _defaultOptions.everyplayMic;
        everyplayCam = _defaultOptions.everyplayCam;
        replayAutoCam = _defaultOptions.replayAutoCam;
        assist = _defaultOptions.assist;
        facebook = _defaultOptions.facebook;
        gameservices = _defaultOptions.gameservices;
        dof = _defaultOptions.dof;
        ctrlType = _defaultOptions.ctrlType;
    }

    /// <summary>
    /// True only for Control.TiltAuto; every other control setting reports no tilt.
    /// </summary>
    public bool TiltActive()
    {
        return ctrl.Equals(Control.TiltAuto);
    }
}

[Serializable]
public class UserProfile
{
    public long client_id;

    public string token;

    public string gs_id;

    public string fb_id;
    
    public string gs_username;

    public string gs_name;

    public string fb_name;

    public string display_name;

    public string email;
    
    /// <summary>
    /// Read together with gender and country as optional profile data that the constructor starts
    /// as 0 or empty.
    /// </summary>
    public int age; // 0 = not defined

    public string gender; // Gender: M or F
    
    public string country;

    public long last_sync;

    public long last_friend_invite;

    public long last_check_challenge;

    public string device_id;

    /// <summary>
    /// Identity fields start as empty strings rather than null; token, the name fields and the
    /// timestamps keep their default null or 0.
    /// </summary>
    public UserProfile()
    {   
        client_id = 0;
        gs_id = string.Empty;
        fb_id = string.Empty;
        device_id = string.Empty;
        gs_username = string.Empty;
        email = string.Empty;
        age = 0;
        gender = string.Empty;
        country = string.Empty;
    }

    /// <summary>
    /// Overwrites this profile with the listed fields of another profile; only the fields assigned
    /// here change.
    /// </summary>
    public void Set(UserProfile _default)
    {
        client_id = _default.client_id;
        token = _default.token;
        gs_id = _default.gs_id;
        gs_username = _default.gs_username;
        gs_name = _default.gs_name;
        fb_name = _default.fb_name;
        display_name = _default.display_name;
        email = _default.email;
        age = _default.age;
        gender = _default.gender;
        country = _default.country;
        last_sync = _default.last_sync;
        last_friend_invite = _default.last_friend_invite;
        device_id = _default.device_id;
    }

    /// <summary>
    /// Sets only the display name and device id; every other field keeps its current value.
    /// </summary>
    public void Create(string _displayName, string _deviceId)
    {
        display_name = _displayName;
        device_id = _deviceId;
    }
}

[Serializable]
public class UserStatics
{
    public int totalPlayed;

    public int won; // Race won

    public int lose; // Race lost

    public List<ModeStat> modeStats = new List<ModeStat>();

    public List<TrackStat> trackStats = new List<TrackStat>();

    public StatNode allTimeStats = new StatNode();

    public UserStatics()
    { }

    /// <summary>
    /// The new lists hold the same ModeStat and TrackStat objects as the source, so later updates
    /// through either UserStatics change both. The all-time StatNode, by contrast, is a separate
    /// object with its values copied one by one.
    /// </summary>
    public UserStatics(UserStatics _stats)
    {
    	modeStats = new List<ModeStat>(_stats.modeStats);
        trackStats = new List<TrackStat>(_stats.trackStats);

    	allTimeStats.bestDistance = _stats.allTimeStats.bestDistance;
    	allTimeStats.bestDrift = _stats.allTimeStats.bestDrift;
    	allTimeStats.bestOvertake = _stats.allTimeStats.bestOvertake;
        allTimeStats.bestPosition = _stats.allTimeStats.bestPosition;
    	allTimeStats.totalDistance = _stats.allTimeStats.totalDistance;
    	allTimeStats.totalDrift = _stats.allTimeStats.totalDrift;
        allTimeStats.totalOvertake = _stats.allTimeStats.totalOvertake;

        allTimeStats.bronzeCups = _stats.allTimeStats.bronzeCups;
        allTimeStats.silverCups = _stats.allTimeStats.silverCups;
        allTimeStats.goldCups = _stats.allTimeStats.goldCups;
        allTimeStats.totalCups = _stats.allTimeStats.totalCups;
        allTimeStats.maxRound = _stats.allTimeStats.maxRound;

    	totalPlayed = _stats.totalPlayed;
    	won = _stats.won;
    	lose = _stats.lose;
    }

    /// <summary>
    /// Applies one race result three times: to the all-time node, to the node for mode, and to the
    /// node for trackName. Each StatNode call adds to running totals and keeps best values. A
    /// missing mode or track entry is created on first use and appended. For example, the first
    /// result for mode "X" adds ModeStat "X" with totals equal to that single result.
    /// </summary>
    public void UpdateStats(string mode, string trackName, LevelResults results)
    {
        // All time.
        allTimeStats.SetDistance(results.distanceScore);
        allTimeStats.SetDrift(results.driftScore);
        allTimeStats.SetOvertake(results.overtakeScore);
        allTimeStats.MaxRound(results.rounds);
        allTimeStats.BestPosition(results.positionScore);
        allTimeStats.SetCups(results.cups);

        // Mode stats
        if(mode != null)
        {
        	// Entries are found by exact string equality. Because mode is only checked for null,
        	// an empty string still gets its own entry, unlike trackName below.
        	bool found = false;

	        if(modeStats.Count > 0)
	        {
	            for(int i = 0; i < modeStats.Count; i++)
	            {
	            	ModeStat ms = modeStats[i];
                    if (ms.mode == mode)
	                {
	                	found = true;
	                    ms.stats.SetDistance(results.distanceScore);
	                    ms.stats.SetDrift(results.driftScore);
	                    ms.stats.SetOvertake(results.overtakeScore);
	                    ms.stats.MaxRound(results.rounds);
	                    ms.stats.BestPosition(results.positionScore);
	                    ms.stats.SetCups(results.cups);
	                    break;
	                }

	            }

	            // Reached when no entry matched. This does the same as the empty-list branch: a
	            // fresh node is filled from this result and appended.
	            if(!found)
	            {
	            	found = true;
	                ModeStat nms = new ModeStat(mode);
	                nms.stats = new StatNode();
                    nms.stats.SetDistance(results.distanceScore);
	                nms.stats.SetDrift(results.driftScore);
	                nms.stats.SetOvertake(results.overtakeScore);
	                nms.stats.MaxRound(results.rounds);
	                nms.stats.BestPosition(results.positionScore);
                    nms.stats.SetCups(results.cups);

	                modeStats.Add(nms);
	            }
	        }
	        else 
	        {
	        	found = true;
	            ModeStat nms = new ModeStat(mode);
	            nms.stats = new StatNode();
	            nms.stats.SetDistance(results.distanceScore);
	            nms.stats.SetDrift(results.driftScore);
	            nms.stats.SetOvertake(results.overtakeScore);
	            nms.stats.MaxRound(results.rounds);
	            nms.stats.BestPosition(results.positionScore);
                nms.stats.SetCups(results.cups);

	            modeStats.Add(nms);
	        }
	    }

        // Track stats
        if(!string.IsNullOrEmpty(trackName))
        {
        	// Track statistics skip both null and empty names, so a result with no track only
        	// updates the all-time and mode nodes.
        	bool found = false;

	        if(trackStats.Count > 0)
	        {
	            for(int i = 0; i < trackStats.Count; i++)
	            {
	            	TrackStat ts = trackStats[i];
                    // The loop stops at the first match, so if the list held duplicate names only
                    // the first entry would be updated.
                    if (ts.track == trackName)
	                {
	                	found = true;
	                    ts.stats.SetDistance(results.distanceScore);
	                    ts.stats.SetDrift(results.driftScore);
	                    ts.stats.SetOvertake(results.overtakeScore);
	                    ts.stats.MaxRound(results.rounds);
	                    ts.stats.BestPosition(results.positionScore);
	                    ts.stats.SetCups(results.cups);
	                    break;
	                }

	            }

	            if(!found)
	            {
	            	found = true;
	                TrackStat nts = new TrackStat(trackName);
	                nts.stats = new StatNode();
                    nts.stats.SetDistance(results.distanceScore);
	                nts.stats.SetDrift(results.driftScore);
	                nts.stats.SetOvertake(results.overtakeScore);
	                nts.stats.MaxRound(results.rounds);
	                nts.stats.BestPosition(results.positionScore);
                    nts.stats.SetCups(results.cups);

	                trackStats.Add(nts);
	            }
	        }
	        else 
	        {
	        	found = true;
	            TrackStat nts = new TrackStat(trackName);
	            nts.stats = new StatNode();
	            nts.stats.SetDistance(results.distanceScore);
	            nts.stats.SetDrift(results.driftScore);
	            nts.stats.SetOvertake(results.overtakeScore);
	            nts.stats.MaxRound(results.rounds);
	            nts.stats.BestPosition(results.positionScore);
                nts.stats.SetCups(results.cups);

	            trackStats.Add(nts);
	        }
	    }
    }

    /// <summary>
    /// Lookup order is mode first, then track, then all time. A mode argument wins even when
    /// trackName is also given. A mode or track with no entry returns 0 rather than falling back to
    /// the all-time value. The other Get methods below follow the same pattern and differ only in
    /// the field they return.
    /// </summary>
    public int GetTotalCups(Type mode = null, string trackName = "")
    {
        // Type.ToString yields the type's full name, namespace included. A mode entry only matches
        // if UpdateStats was given that same string.
        string modeStr = mode != null ? mode.ToString() : null;

        if(mode != null)
        { 
            for(int i = 0; i < modeStats.Count; i++)
            {
                ModeStat ms = modeStats[i];
                if(ms.mode == modeStr)
                {
                    return ms.stats.totalCups;
                }
            }

            return 0;
        }
        else if(!String.IsNullOrEmpty(trackName))
        {
            for(int i = 0; i < trackStats.Count; i++)
            {
                TrackStat ts = trackStats[i];
                if(ts.track == trackName)
                {
                    return ts.stats.totalCups;
                }
            }

            return 0;
        }

        // Reached only when mode is null and trackName is null or empty.
        return allTimeStats.totalCups;
    }

    public long GetBestDistance(Type mode = null, string trackName = "")
    {
        string modeStr = mode != null ? mode.ToString() : null;

        if(mode != null)
        { 
            for(int i = 0; i < modeStats.Count; i++)
            {
                ModeStat ms = modeStats[i];
                if(ms.mode == modeStr)
                {
                    return ms.stats.bestDistance;
                }
            }

            return 0;
        }
        else if(!String.IsNullOrEmpty(trackName))
        {
            for(int i = 0; i < trackStats.Count; i++)
            {
                TrackStat ts = trackStats[i];
                if(ts.track == trackName)
                {
                    return ts.stats.bestDistance;
                }
            }

            return 0;
        }

        return allTimeStats.bestDistance;
    }

    public long GetBestDrift(Type mode = null, string trackName = "")
    {
        string modeStr = mode != null ? mode.ToString() : null;

        if(mode != null)
        { 
            for(int i = 0; i < modeStats.Count; i++)
            {
                ModeStat ms = modeStats[i];
                if(ms.mode == modeStr)
                {
                    return ms.stats.bestDrift;
                }
            }

            return 0;
        }
        else if(!String.IsNullOrEmpty(trackName))
        {
            for(int i = 0; i < trackStats.Count; i++)
            {
                TrackStat ts = trackStats[i];
                if(ts.track == trackName)
                {
                    return ts.stats.bestDrift;
                }
            }

            return 0;
        }

        return allTimeStats.bestDrift;
    }

    public long GetTotalDistance(Type mode = null, string trackName = "")
    {
        string modeStr = mode != null ? mode.ToString() : null;

        if(mode != null)
        { 
            for(int i = 0; i < modeStats.Count; i++)
            {
                ModeStat ms = modeStats[i];
                if(ms.mode == modeStr)
                {
                    return ms.stats.totalDistance;
                }
            }

            return 0;
        }
        else if(!String.IsNullOrEmpty(trackName))
        {
            for(int i = 0; i < trackStats.Count; i++)
            {
                TrackStat ts = trackStats[i];
                if(ts.track == trackName)
                {
                    return ts.stats.totalDistance;
                }
            }

            return 0;
        }

        return allTimeStats.totalDistance;
    }

    public long GetTotalOvertake(Type mode = null, string trackName = "")
    {
        string modeStr = mode != null ? mode.ToString() : null;

        if(mode != null)
        { 
            for(int i = 0; i < modeStats.Count; i++)
            {
                ModeStat ms = modeStats[i];
                if(ms.mode == modeStr)
                {
                    return ms.stats.totalOvertake;
                }
            }

            return 0;
        }
        else if(!String.IsNullOrEmpty(trackName))
        {
            for(int i = 0; i < trackStats.Count; i++)
            {
                TrackStat ts = trackStats[i];
                if(ts.track == trackName)
                {
                    return ts.stats.totalOvertake;
                }
            }

            return 0;
        }

        return allTimeStats.totalOvertake;
    }

    /// <summary>
    /// Returns 0 when no position has been recorded yet, which matches the unset value StatNode
    /// uses for bestPosition.
    /// </summary>
    public long GetBestPosition(Type mode = null, string trackName = "")
    {
        string modeStr = mode != null ? mode.ToString() : null;

        if(mode != null)
        { 
            for(int i = 0; i < modeStats.Count; i++)
            {
                ModeStat ms = modeStats[i];
                if(ms.mode == modeStr)
                {
                    return ms.stats.bestPosition;
                }
            }

            return 0;
        }
        else if(!String.IsNullOrEmpty(trackName))
        {
            for(int i = 0; i < trackStats.Count; i++)
            {
                TrackStat ts = trackStats[i];
                if(ts.track == trackName)
                {
                    return ts.stats.bestPosition;
                }
            }

            return 0;
        }

        return allTimeStats.bestPosition;
    }
}

[Serializable]
public class ModeStat
{
    public string mode;

    /// <summary>
    /// Initialised so a ModeStat loaded or built without stats still has a node to update.
    /// </summary>
    public StatNode stats = new StatNode();

    public ModeStat()
    {

    }

    public ModeStat(string m_mode)
    {
        mode = m_mode;
    }
}


[Serializable]
public class TrackStat
{
    public string track;

    public StatNode stats = new StatNode();

    public TrackStat()
    {

    }

    public TrackStat(string m_track)
    {
        track = m_track;
    }
}


/// <summary>
/// Holds running totals and best values for one scope. Each Set method adds its input to the total
/// and keeps the larger of the old best and the input. Positions and cups follow their own rules
/// below.
/// </summary>
[Serializable]
public class StatNode
{
    public long totalDistance;

    public long bestDistance;

    public long totalDrift;

    public long bestDrift;

    public int totalOvertake;

    public int bestOvertake;

    /// <summary>
    /// 0 means unset; BestPosition keeps the lowest nonzero value.
    /// </summary>
    public int bestPosition;

    public int maxRound;

    // Cups

    public int goldCups;

    public int silverCups;

    public int bronzeCups;

    /// <summary>
    /// Derived value, recomputed from the three medal counters on every SetCups call.
    /// </summary>
    public int totalCups;

    public StatNode()
    {}

    /// <summary>
    /// For example, starting from 0/0, distances 120 then 80 give totalDistance 200 and
    /// bestDistance 120.
    /// </summary>
    public void SetDistance(long distance)
    {
        totalDistance += distance;
        bestDistance = bestDistance >= distance ? bestDistance : distance;
    }

    public void SetDrift(long drift)
    {
        totalDrift += drift;
        bestDrift = bestDrift >= drift ? bestDrift : drift;
    }

    public void SetOvertake(int overtake)
    {
        totalOvertake += overtake;
        bestOvertake = bestOvertake >= overtake ? bestOvertake : overtake;
    }

    /// <summary>
    /// Keeps the highest round seen; nothing is added, unlike the Set methods.
    /// </summary>
    public void MaxRound(int round)
    {
        maxRound = (maxRound >= round) ? maxRound : round;
    }

    /// <summary>
    /// Traced: with bestPosition 3, pos 2 gives 2 and pos 5 keeps 3; with bestPosition 0, pos 5
    /// gives 5; pos 0 always leaves the value unchanged.
    /// </summary>
    public void BestPosition(int pos)
    {
        // Lower values count as better here, so the smaller position is kept; 0 is no position yet.
        bestPosition = (pos == 0 || bestPosition != 0 && bestPosition <= pos) ? bestPosition : pos;
    }

    /// <summary>
    /// Adds one to the matching medal counter for each entry. CupType values other than Gold,
    /// Silver and Bronz are not counted. cups must not be null, since Count is read straight away.
    /// </summary>
    public void SetCups(List<CupType> cups)
    {
        for(int i = 0; i < cups.Count; i++)
        {
            CupType cup = cups[i];

            if(cup == CupType.Gold)
            		goldCups += 1;
        	else if(cup == CupType.Silver)
        		silverCups += 1;
        	else if(cup == CupType.Bronz)
        		bronzeCups += 1;
        }

        // Recomputed from the counters instead of incremented, so totalCups always equals their
        // sum after this call.
        totalCups = goldCups+silverCups+bronzeCups;
    }
}

[Serializable]
public class UserVehicle
{
    public string vehicleId = null;

    /// <summary>
    /// currentLevel starts at 1 while lastUpgradeInd starts at -1; the two are stored separately.
    /// </summary>
    public int lastUpgradeInd = -1; // -1 = No upgrade yet, 0 = 1.Upgrade, 1 = 2.Upgrade

    public VehiclePaintStyle currentPaintStyle;

    public int currentLevel = 1;

    public List<int> stickers = new List<int>();

    public List<int> colors = new List<int>();

    /// <summary>
    /// -1 is the value the constructor gives when no style has been chosen.
    /// </summary>
    public int currentStyleId = -1;

    public UserVehicle()
    {
        lastUpgradeInd = -1;
        currentStyleId = -1;
        currentLevel = 1;
        currentPaintStyle = VehiclePaintStyle.Color;
    }

    /// <summary>
    /// The sticker and color lists are copied into new lists, so later changes to the caller's
    /// lists do not reach this vehicle. Passing null for either list throws.
    /// </summary>
    public UserVehicle(string _vehicleId, int _lastUpgradeInd, int _currentLevel, List<int> _stickers, List<int> _colors, VehiclePaintStyle _currentPaintStyle, int _currentStyleId)
    {
        vehicleId = _vehicleId;
        lastUpgradeInd = _lastUpgradeInd;
        currentLevel = _currentLevel;
        stickers = new List<int>(_stickers);
        colors = new List<int>(_colors);
        currentPaintStyle = _currentPaintStyle;
        currentStyleId = _currentStyleId;
    }
}

[Serializable]
public class VehicleInventory
{
    /// <summary>
    /// Stored as an id only; nothing in this class checks that it appears in vehicles.
    /// </summary>
    public string currentVehicleId;

    public List<UserVehicle> vehicles = new List<UserVehicle>();

    public VehicleInventory()
    {}
}
#endregion

// Public class with some helper functions to work out aspect ratios



public static class AspectRatio {
	
    /// <summary>
    /// Searches for the smallest integer height multiplier whose product with x/y rounds, to two
    /// decimals, to a whole number, and returns that product and the multiplier as (width, height).
    /// For example, 1920x1080 gives a ratio of about 1.7778. Multipliers 1 to 8 give 1.78, 3.56,
    /// 5.33, 7.11, 8.89, 10.67, 12.44 and 14.22, none of which is whole. At 9 the product is 16.00,
    /// so the result is (16, 9).
    /// </summary>
    public static Vector2 GetAspectRatio(int x, int y) {  //get value from screen.width and Screen.height
         float temp = (float)x / (float)y;
         int width = 0;
         while (true) {
             width++;
             // Compares the two-decimal rounding with the nearest integer. A product such as 5.33
             // fails because 5.33 is not equal to 5, and the loop moves on to the next multiplier.
             if (System.Math.Round(temp * width, 2) == Mathf.RoundToInt(temp * width)) break;
         }
         // The width is rounded to two decimals, so a ratio that never lands exactly on an integer
         // still reports a tidy value, e.g. 1280x1024 returns (5, 4).
         return new Vector2((float)System.Math.Round(temp * width, 2), width);
    }

    /// <summary>
    /// Same search as the int overload, but it divides the Vector2 components directly, as floats.
    /// </summary>
    public static Vector2 GetAspectRatio(Vector2 xy) {  //get value from screen.width and Screen.height
         float temp = xy.x / xy.y;
         int width = 0;
         while (true) {
             width++;
             if (System.Math.Round(temp * width, 2) == Mathf.RoundToInt(temp * width)) break;
         }
         return new Vector2((float)System.Math.Round(temp * width, 2), width);
    }


    // Debug

    public static Vector2 GetAspectRatio(int x, int y, bool debug)
    {  //get value from screen.width and Screen.height
         float temp = (float)x / (float)y;
         int width = 0;
         while (true) {
             width++;
             if (System.Math.Round(temp * width, 2) == Mathf.RoundToInt(temp * width)) break;
         }

        // The log prints the unrounded product, so it can show trailing float digits such as
        // 16.0000002 where the returned vector holds 16.
        if(debug)
            Debug.Log("Aspect ratio is "+(temp*width)+":"+width+ " (Resolution: "+x+"x"+y+")");
         return new Vector2((float)System.Math.Round(temp * width, 2), width);
    }

    /// <summary>
    /// Vector2 version of the debug overload; the search and return value are the same as above.
    /// </summary>
    public static Vector2 GetAspectRatio(Vector2 xy, bool debug) {  //get value from screen.width and Screen.height
         float temp = xy.x / xy.y;
         int width = 0;
         while (true) {
             width++;
             if (System.Math.Round(temp * width, 2) == Mathf.RoundToInt(temp * width)) break;
         }

        if(debug)
            Debug.Log("Aspect ratio is "+(temp*width)+":"+width+ " (Resolution: "+xy.x+"x"+xy.y+")");
         return new Vector2((float)System.Math.Round(temp * width, 2), width);
    }

}

/// <summary>
/// A caller yields on coroutine to wait for the wrapped enumerator to finish, then reads result to
/// get the last value it yielded.
/// </summary>
public class CoroutineWithData
{
    public Coroutine coroutine { get; private set; }
    /// <summary>
    /// Updated on every step, so while the coroutine runs it holds the most recent yield and
    /// afterwards the final one. It stays null if the target never yields.
    /// </summary>
    public object result;
    private IEnumerator target;

    /// <summary>
    /// Coroutine with return data.
    /// </summary>
    /// <param name="owner"> Mono behaviour.</param>
    /// <param name="target"> IEnumerator object.</param>
    public CoroutineWithData(MonoBehaviour owner, IEnumerator target)
    {
        this.target = target;
        // The coroutine starts as soon as the object is constructed, so owner must be an active
        // MonoBehaviour at that moment.
        this.coroutine = owner.StartCoroutine(Run());
    }

    private IEnumerator Run()
    {
        // Steps the target by hand instead of handing it to Unity, so that each yielded value can
        // be captured. Passing that value back to Unity keeps yield instructions such as waits
        // working as they would in the target.
        while(target.MoveNext())
        {
            result = target.Current;
            yield return result;
        }
    }
}
