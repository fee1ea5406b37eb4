using System;

//Kullanici hi score
[Serializable]
public class UserHiScore
{
	//Score turu
	public int t;
	public long s;
	public String d;
	public String tr;

}
