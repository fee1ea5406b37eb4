using System;
using Prime31;
using UnityEngine;

//Version ayni olan alt kullanicilarin son gamedatasini kiyaslamak ve farkliliklari bulmak icin kullanilir.
[Serializable]
public class GameDataSummary
{
	public long money;
	public int gold;
	//Veritabaninda kayitli car, ac覺lan ya da join oldugu track.
	public int vehicleCount;
	public int trackCount;
	public long bestTime;
	public long bestDrift;
	public long bestDistance;

	public bool isDifferent;

	//remote icin
	public long last_sync;
	

	public GameDataSummary(long _money, int _gold, int _vehicleCount, int _trackCount, long _bestTime, long _bestDrift, long _bestDistance, bool _isDifferent, long _last_sync) {
		this.money = _money;
		this.gold = _gold;
		this.vehicleCount = _vehicleCount;
		this.trackCount = _trackCount;
		this.bestTime = _bestTime;
		this.bestDrift = _bestDrift;
		this.bestDistance = _bestDistance;
		this.isDifferent = _isDifferent;
		this.last_sync = _last_sync;
	}

	public GameDataSummary () {}
}
