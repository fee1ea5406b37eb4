using UnityEngine;
using System;

//Kullanici Avatari
[Serializable]
public class UserProfile
{
    public String username;
	public String email;
	public String displayName;
}
