/*
 * Unit tests for rules that need no running menu: currency checks, mission-to-score mapping,
 * position missions, time and vector text, track loading, aspect-ratio groups and waypoint routes.
 * Only the culture test changes shared state, and it puts the culture back in a finally block.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class RulesTests
{
	[Fact]
	public void HasAmountChecksTheCurrencyOfThePrice()
	{
		// The first argument is money and the second is gold. Each currency is checked at its
		// exact amount and at one above it.
		UserFinance finance = new UserFinance(100, 5);
		Assert.True(finance.HasAmount(PriceType.Money, 100));
		Assert.False(finance.HasAmount(PriceType.Money, 101));
		Assert.True(finance.HasAmount(PriceType.Gold, 5));
		Assert.False(finance.HasAmount(PriceType.Gold, 6));
	}

	[Fact]
	public void MissionTypesMapToTheirScoreTypes()
	{
		// The two mapping functions are checked separately: for Classic, GetScoreType gives
		// Distance while MissionTypeToScoreType gives Drift.
		Assert.Equal(ScoreType.TimeTrial, Custom.MissionTypeToScoreType(MissionType.TimeTrial));
		Assert.Equal(ScoreType.Overtake, Custom.GetScoreType(MissionType.Overtake));
		Assert.Equal(ScoreType.Distance, Custom.GetScoreType(MissionType.Classic));
		Assert.Equal(ScoreType.Drift, Custom.MissionTypeToScoreType(MissionType.Classic));
	}

	// A rank is better the lower it is.
	[Fact]
	public void PositionMissionIsCompletedAtOrAboveItsRank()
	{
		PlayerMission third = new PlayerMission { mission = new Mission { missionType = MissionType.Position, visualTargetScore = 3f } };
		third.playerScore.Value = 2f;
		Assert.True(third.CheckIsCompleted());
		third.playerScore.Value = 4f;
		Assert.False(third.CheckIsCompleted());
	}

	[Fact]
	public void ReadableTimeCountsWholeDaysAndVectorsParseWhateverTheCulture()
	{
		// 176400 seconds is two days and one hour, and the extra hour is dropped.
		Assert.Equal("2 days", Custom.ToReadableTime(2 * 86400 + 3600));
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, so the round trip fails if writing or parsing
		// follows the current culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Vector3 v = new Vector3(1.5f, -2.25f, 0f);
			Assert.Equal(v, Custom.ParseVector3(Custom.Vector3ToString(v)));
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	// Missing tracks are dropped, however many in a row; a track's AI counts come from its own list.
	[Fact]
	public void TrackDBDropsMissingTracksAndReadsTheAICounts()
	{
		TrackObj forest = ScriptableObject.CreateInstance<TrackObj>();
		forest.m_track = new Track { sceneName = "Forest", timers = new[] { new TrackValue { vehicleLevel = 1, val = 90f } }, aiCount = new[] { new TrackValue { vehicleLevel = 1, val = 4f } } };
		TrackDB db = ScriptableObject.CreateInstance<TrackDB>();
		db.allTracks.tracks = new List<TrackObj> { null, null, forest };
		db.Init();
		Assert.Equal(new[] { forest.m_track }, db.tracks);
		// The 4f from the track's own aiCount list comes back as the integer 4 under vehicle level
		// 1.
		Assert.Equal(4, forest.m_track.aiCountByVehicleLevel[1]);
	}

	[Fact]
	public void AspectRatioGivesTheResolutionGroup()
	{
		// 16/9 is about 1.78 and 1.6 is 16/10. 2.1 matches neither and is expected to give R4_3.
		Assert.Equal(Resolutions.R16_9, Custom.GetResolution(16f / 9f));
		Assert.Equal(Resolutions.R16_10, Custom.GetResolution(1.6f));
		Assert.Equal(Resolutions.R4_3, Custom.GetResolution(2.1f));
	}

	[Fact]
	public void CircuitRouteWrapsRoundTheLap()
	{
		EngineLoop.Reset();
		WaypointCircuit circuit = new GameObject("Circuit").AddComponent<WaypointCircuit>();
		WaypointProgressTracker tracker = new GameObject("Car").AddComponent<WaypointProgressTracker>();
		List<Transform> points = new List<Transform>();
		foreach (Vector3 p in new[] { Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(0, 0, 10) })
		{
			Transform t = new GameObject("W").transform;
			t.position = p;
			points.Add(t);
		}
		circuit.CreatePath(tracker, points);
		Assert.Equal(4, circuit.Waypoints(tracker).Length);
		// The points form a 10-by-10 square, so a lap is 40 long. 5 is halfway along the first
		// side, 35 is halfway along the last side back to the start, and 45 wraps to 5.
		Assert.Equal(new Vector3(5, 0, 0), circuit.GetRoutePosition(tracker, 5));
		Assert.Equal(new Vector3(0, 0, 5), circuit.GetRoutePosition(tracker, 35));
		Assert.Equal(new Vector3(5, 0, 0), circuit.GetRoutePosition(tracker, 45));
		// Distance 12 lies on the second side, from (10,0,0) to (10,0,10), so the route points
		// along +z.
		Assert.Equal(new Vector3(0, 0, 1), circuit.GetRoutePoint(tracker, 12).direction);
	}
}
