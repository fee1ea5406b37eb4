using System;

[Serializable]
public class Checkpoint {
	public int vehicleLevel;
	//race sırasında ai'lar gectigi zaman oyuncuya eklenecek zaman
	//tabii target time da var
	public float extraTime;

	public Checkpoint () { }
	public Checkpoint (int _vehicleLevel, float _extraTime) {
		this.vehicleLevel = _vehicleLevel;
		this.extraTime = _extraTime;
	}
}
