/*
 * Sends gameplay and store events to Firebase Analytics. The race events (start, round, bonus
 * round, game over, revive) go through LogRaceEvent, which puts the same four parameters first and
 * appends each call's own ones. The vehicle unlock, upgrade and paint events build their parameter
 * lists directly, and LogScreen sends a screen_view. Only Instance depends on Awake; the logging
 * itself goes through the static FirebaseAnalytics class.
 */
using System.Collections.Generic;
using Firebase.Analytics;
using UnityEngine;
// Parameter alone names the game's achievement enum.
using FirebaseParameter = Firebase.Analytics.Parameter;

public class FirebaseManager : MonoBehaviour
{
	public static FirebaseManager Instance;

	void Awake()
	{
		Instance = this;
	}

	public void LogScreen(string screenName)
	{
		FirebaseAnalytics.LogEvent("screen_view", new FirebaseParameter("screen_name", screenName));
	}

	public void NewGameStarted(string mode, string trackName, string vehicleId, int vehicleLevel)
	{
		LogRaceEvent("new_game_started", mode, trackName, vehicleId, vehicleLevel);
	}

	public void RoundFinished(string mode, string trackName, string vehicleId, int rounds, long distanceScore, int vehicleLevel, int totalPts)
	{
		LogRaceEvent("round_finished", mode, trackName, vehicleId, vehicleLevel, new FirebaseParameter("rounds", rounds), new FirebaseParameter("distance_score", distanceScore), new FirebaseParameter("total_pts", totalPts));
	}

	public void BonusRoundFinished(string mode, string trackName, string vehicleId, int playedBonusLevels, int score, int vehicleLevel, int totalBonusPts)
	{
		LogRaceEvent("bonus_round_finished", mode, trackName, vehicleId, vehicleLevel, new FirebaseParameter("played_bonus_levels", playedBonusLevels), new FirebaseParameter("score", score), new FirebaseParameter("total_bonus_pts", totalBonusPts));
	}

	/// <summary>
	/// Unlike RoundFinished, the last parameter here is total_money rather than total_pts.
	/// </summary>
	public void GameOver(string mode, string trackName, string vehicleId, int rounds, long distanceScore, int vehicleLevel, int totalMoney)
	{
		LogRaceEvent("game_over", mode, trackName, vehicleId, vehicleLevel, new FirebaseParameter("rounds", rounds), new FirebaseParameter("distance_score", distanceScore), new FirebaseParameter("total_money", totalMoney));
	}

	public void Revive(string mode, string trackName, string vehicleId, int vehicleLevel, int price, string currentRound)
	{
		// current_round is sent as text, since the caller passes it as a string.
		LogRaceEvent("revive", mode, trackName, vehicleId, vehicleLevel, new FirebaseParameter("price", price), new FirebaseParameter("current_round", currentRound));
	}

	public void VehicleUnlocked(string vehicleId, int price)
	{
		FirebaseAnalytics.LogEvent("vehicle_unlocked", new FirebaseParameter("vehicle_id", vehicleId), new FirebaseParameter("price", price));
	}

	public void VehicleUpgraded(string vehicleId, int level, int price)
	{
		FirebaseAnalytics.LogEvent("vehicle_upgraded", new FirebaseParameter("vehicle_id", vehicleId), new FirebaseParameter("level", level), new FirebaseParameter("price", price));
	}

	public void VehiclePainted(string vehicleId, VehiclePaintStyle style, int price)
	{
		// The paint style is sent as its enum name, Color or Sticker, not as its number.
		FirebaseAnalytics.LogEvent("vehicle_painted", new FirebaseParameter("vehicle_id", vehicleId), new FirebaseParameter("style", style.ToString()), new FirebaseParameter("price", price));
	}

	/// <summary>
	/// The order is fixed: mode, track_name, vehicle_id and vehicle_level, then the extras as
	/// given, so RoundFinished sends seven parameters in all. With no extras, as from
	/// NewGameStarted, only the four are sent.
	/// </summary>
	void LogRaceEvent(string name, string mode, string trackName, string vehicleId, int vehicleLevel, params FirebaseParameter[] more)
	{
		List<FirebaseParameter> parameters = new List<FirebaseParameter> { new FirebaseParameter("mode", mode), new FirebaseParameter("track_name", trackName), new FirebaseParameter("vehicle_id", vehicleId), new FirebaseParameter("vehicle_level", vehicleLevel) };
		parameters.AddRange(more);
		FirebaseAnalytics.LogEvent(name, parameters.ToArray());
	}
}
