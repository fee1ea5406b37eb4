using UnityEngine;
using System;
using System.Collections.Generic;

//Kullanici araba ve track'lari burada tutar
[Serializable]
public class VehicleInventory
{
	//String bastaki kisimdir, car veya track
	public List<UserTrack> userTracks = new List<UserTrack>();
	public List<UserVehicle> userVehicles = new List<UserVehicle>();
}
