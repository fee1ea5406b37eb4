/*
 * Names the GameObject tags the game compares and searches for, so every lookup shares one
 * spelling. Each must exist in the project's tag list; Untagged, Respawn, Finish, Player and
 * MainCamera are Unity's built-in tags, and spawnpoint uses Respawn rather than a tag of its own.
 */
using UnityEngine;

public class Tags{

	public const string offroad = "Offroad";
	public const string asfalt = "Asfalt";
	public const string untagged = "Untagged";
	public const string waypointCircuit = "WaypointCircuit";
	public const string radar = "Radar";
	public const string checkpointsParent = "CheckpointsParent";
	public const string playerRadar = "PlayerRadar";
	public const string car = "Car";
	public const string player = "Player";
	public const string AI = "AI";
	public const string spawnpoint = "Respawn";
	public const string overtakeSpawnpoint = "OvertakeSpawnpoint";
	public const string UI = "UI";
	public const string waypoint = "Waypoint";
	public const string mainCamera = "MainCamera";
	public const string assist = "Assist";
	public const string wood = "Wood";
	public const string metal = "Metal";
	public const string snow = "Snow";
	public const string lapTrigger = "LapTrigger";
	public const string ghost = "Ghost";
	public const string overtakeAIparent = "OvertakeAIs";
	public const string cup = "Cup";
	public const string finish = "Finish";
	public const string dubaParent = "DubaParent";
}
