using System;

//Kullanici Track
[Serializable]
public class UserTrack
{
	//Oyun icinde o track'in indexi.
	public int id;
	public String ns;
}
