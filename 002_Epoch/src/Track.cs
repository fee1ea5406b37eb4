using System;
using UnityEngine;
using System.Collections.Generic;

//Choose Track screen icin kullan覺lan track obje.
[Serializable]
public class Track {
	
	//Track galeride gozukmesi icin kullan覺lir.
	//Oyun ici scene ismi, araba hesaplamalari vs bu id uzerinden gidilir.
	public String sceneName;
	public String trackName;
	public AudioClip soundtrack;
	public float musicVolume = 1;
	public bool hasTunnel;
	public bool headlight;
	public Cubemap cubemap;
	public Color dustColor = new Color(.0f,.0f,.0f,1.0f);
	public int price;
	public PriceType priceType;
	public bool isLoop;
	public TrackValue[] timers;
	public TrackValue[] aiCount;
	public TrackWeather weather;

	//Vehicle levellerine gore o track'te konacak zaman ve ai sayisi
	public Dictionary<int,float> timersByVehicleLevel = new Dictionary<int, float>();
	public Dictionary<int, int> aiCountByVehicleLevel = new Dictionary<int, int>();

	public String km;
	public UIAtlas menuAtlas;
	public String menuSpriteName;
}

//Modlar kendi track listesini buradan alir
[Serializable]
public class ModeTrackInfo {
	//Mod icin overwrite edilen track bilgisi (time,lap,ai sayisi..)
	public TrackObj trackObj;
	//Mod icin overwrite edilen baslama zamani
	public float startTime;
	//Mod icin overwrite edilen bonus level zamanlayicisi
	public float bonusStageTimer;
	//Mod icin overwrite edilen bolum sayisi
	public int laps;

	public ModeTrackInfo (TrackObj _trackObj, float _startTime, int _laps, float _bonusTimer) {
		this.trackObj = _trackObj;
		this.startTime = _startTime;
		this.laps = _laps;
		this.bonusStageTimer = _bonusTimer;

	}

	public ModeTrackInfo () {}
}
