/*
 * Data for one vehicle level: speed range, power, price range, gear count, tier, unlock and
 * purchase state, level points and a speed limiter. The long constructor sets these from
 * arguments. parse builds a level from a string-keyed dictionary, taking only the keys present.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Prime31;

//Car'larin icindeki bilgilerin tutuldugu model.
//Sunucuya kaydederken dictionary prototype'ina cevrilir.
[Serializable]
public class VehicleLevel
{
	public int id;
	public float minSpeed;
	public float maxSpeed;
	public float maxPower;
	public int minPrice;
	public int maxPrice;
	public int maxGear;
	public String tier;
	public bool isUnlocked;
	public int purchaseCount;
	public bool hasBought;
	public int levelPts;
	public float maxSpeedLimiter;

	/// <summary>
	/// powerToBeAdded starts at 20. The parameterless constructor, which parse uses, also sets
	/// maxPower to 20, so a parsed level without a maxPower key keeps 20.
	/// </summary>
	public float powerToBeAdded = 20;
	public VehicleLevel() {
		maxPower = 20;
	}

	/// <summary>
	/// isUnlocked always starts false, purchaseCount is filled from _freeCount, and hasBought stays
	/// false.
	/// </summary>
	public VehicleLevel (int _id, float _minSpeed, float _maxSpeed, float _maxPower, int _min, int _max, int _gears, String _tier, BodyPart[] _parts, int _freeCount, int _levelPts, float _maxSpeedLimiter) {
		id = _id;
		minSpeed = _minSpeed;
		maxSpeed = _maxSpeed;
		maxPower = _maxPower;
		minPrice = _min;
		maxPrice = _max;
		maxGear = _gears;
		tier = _tier;
		levelPts = _levelPts;
		isUnlocked = false;
		purchaseCount = _freeCount;
		maxSpeedLimiter = _maxSpeedLimiter;
		//parts 2.0 ile kaldirildi ama server etc icin tutuyoruz
		//parts kaldirilmadi. json parts null edildi. 0 yapilamadi
	}

	/// <summary>
	/// obj must be a Dictionary&lt;string, object&gt;, and one attr variable is reused for every
	/// key. Integers go through Custom.ToInt32, floats are parsed from their string form, tier must
	/// be a string, and both flags must be boxed bools. For example, a dictionary with only id 4
	/// gives id 4, maxPower 20 and everything else zero, false or null.
	/// </summary>
	public static VehicleLevel parse(object obj) {
		var vehicleLevel = new VehicleLevel();
		var dict = obj as Dictionary<string, object>;
		object attr = null;
		if(dict.TryGetValue("id", out attr)) 
		{
			vehicleLevel.id = Custom.ToInt32(attr);
		}
		if(dict.TryGetValue("minSpeed", out attr)) 
		{
			vehicleLevel.minSpeed = float.Parse(attr.ToString());
		}
		if(dict.TryGetValue("maxSpeed", out attr)) 
		{
			vehicleLevel.maxSpeed = float.Parse(attr.ToString());
		}
		if(dict.TryGetValue("maxPower", out attr)) 
		{
			vehicleLevel.maxPower = float.Parse(attr.ToString());
		}
		if(dict.TryGetValue("minPrice", out attr)) 
		{
			vehicleLevel.minPrice = Custom.ToInt32(attr);
		}
		if(dict.TryGetValue("maxPrice", out attr)) 
		{
			vehicleLevel.maxPrice = Custom.ToInt32(attr);
		}
		if(dict.TryGetValue("maxGear", out attr)) 
		{
			vehicleLevel.maxGear = Custom.ToInt32(attr);
		}
		if(dict.TryGetValue("tier", out attr)) 
		{
			vehicleLevel.tier = (String) attr;
		}
		if(dict.TryGetValue("isUnlocked", out attr)) 
		{
			vehicleLevel.isUnlocked = (bool) attr;
		}
		if(dict.TryGetValue("purchaseCount", out attr)) 
		{
			vehicleLevel.purchaseCount = Custom.ToInt32(attr);
		}
		if(dict.TryGetValue("hasBought", out attr)) 
		{
			vehicleLevel.hasBought = (bool) attr;
		}
		if(dict.TryGetValue("levelPts", out attr)) 
		{
			vehicleLevel.levelPts = Custom.ToInt32(attr);
		}
		if(dict.TryGetValue("maxSpeedLimiter", out attr)) 
		{
			vehicleLevel.maxSpeedLimiter = float.Parse(attr.ToString());
		}
		return vehicleLevel;
	}
}
