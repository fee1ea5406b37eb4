/*
 * ServiceUserProfile holds profile fields, friend ids and a SocialMediaName. RemoteUser groups a
 * user's profile, finance, track names, vehicle inventory, options, events keyed by string, high
 * scores and statistics. Every field starts as an empty instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ServiceUserProfile {
	public String playerId;
	public String email;
	public String username;
	public String displayName;
	public int age;
	public String gender;
	public String country;
	public String[] friendIds;
	public SocialMediaName media;
}	

//Server'dan ugiyana bilgileri gelir. Burada toplan覺r.
[Serializable]
public class RemoteUser {

    public UserProfile profile = new UserProfile();

    public UserFinance finance = new UserFinance();

    public List<String> userTracks = new List<String>();

    public VehicleInventory vehicleInventory = new VehicleInventory();

    public UserOptions options = new UserOptions();

    public Dictionary<String,List<UserEvent>> userEvents = new Dictionary<String, List<UserEvent>>();

	public List<UserHiScore> userHiScores = new List<UserHiScore>();

    public UserStatics statics = new UserStatics();
}
