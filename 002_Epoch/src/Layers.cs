/*
 * Resolves the project's physics layer names to layer indices once, when the class is first used,
 * and offers checks that group related layers. LayerMask.NameToLayer returns -1 for a name the
 * project does not define, so a renamed layer shows up here as -1 rather than as an error.
 */
using UnityEngine;

public class Layers{

	//layers
	public static int roadLayer = LayerMask.NameToLayer("Road");
	public static int opponent = LayerMask.NameToLayer("Opponent");
	public static int ghost = LayerMask.NameToLayer("Ghost");
	public static int playerLayer = LayerMask.NameToLayer("Player");
	public static int aiLayer = LayerMask.NameToLayer("AI");
	public static int aiRefreshLayer = LayerMask.NameToLayer("AIRefresh");
	public static int playerRefreshLayer = LayerMask.NameToLayer("PlayerRefresh");
	public static int UI = LayerMask.NameToLayer("UI");
	public static int waypoint = LayerMask.NameToLayer("Waypoint");
	public static int lapTrigger = LayerMask.NameToLayer("LapTrigger");
	public static int offroad = LayerMask.NameToLayer("Offroad");
	public static int defaultLayer = LayerMask.NameToLayer("Default");
	public static int car = LayerMask.NameToLayer("Car");
	public static int replayCameraTrigger = LayerMask.NameToLayer("ReplayCameraTrigger");
	public static int wheel = LayerMask.NameToLayer("Wheel");
	public static int onlyPlayerInteraction = LayerMask.NameToLayer("OnlyPlayerInteraction");
	public static int plant = LayerMask.NameToLayer("Plant");
	public static int duba = LayerMask.NameToLayer("Duba");

	/// <summary>
	/// Treats the Refresh layer as the player's too, so code testing for the player matches an
	/// object on either layer; isAILayer below pairs the AI layers the same way.
	/// </summary>
	public static bool isPlayerLayer(int layer) {
		return layer == playerLayer || layer == playerRefreshLayer;
	}

	public static bool isAILayer(int layer){
		return layer == aiLayer || layer == aiRefreshLayer;
	}
}
