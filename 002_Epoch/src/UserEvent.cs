/*
 * Serializable event id with a list of mission ints. completedMissionsCount is simply the list
 * length, so duplicate entries count as well.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class UserEvent {

	public String eventId;
	public List<int> missions = new List<int>();

	public UserEvent (String _eventId, List<int> _missions) {
		this.eventId = _eventId;
		this.missions = _missions;
	}
	
	public UserEvent () { }

	public int completedMissionsCount
	{
		get{ return missions.Count;}
	}
}
