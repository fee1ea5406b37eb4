// The Menu scene's leaderboards window (GSLeaderboardsUI): modes, score types, tracks and the users list with the player's row.
using System.Linq;
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static partial class Scenes
	{
		// The editor's click events with an argument (a mode, a score type, a track) are callbacks here.
		static void Leaderboards(GameObject root, GameObject header, MenuTree main)
		{
			MenuTree window = Window("Leaderboards", root, header, "LEADERBOARDS");
			Add<ShowGameServicesButton>(Node("LeaderboardsButton", main, "LEADERBOARDS"), "windowUI", window);
			GameObject go = window.gameObject;
			GameObject modes = Obj("Main", go, false), scoreTypes = Obj("ScoreTypes", go, false), tracks = Obj("Tracks", go, false), users = Obj("Users", go, false);
			GSLeaderboardsUI ui = Add<GSLeaderboardsUI>(go, "main", modes, "scoreTypes", scoreTypes, "tracks", tracks, "users", users, "loadingLabel", Label("Loading", go, ""));
			Click(Button("TabBack", go, "<"), () => ui.GoBack());

			ModeCore[] cores = gameManager.GetComponent<GameManager>().modeDB.allModes.modes.Select(m => m.modeCore).ToArray();
			foreach (ModeCore core in cores)
			{
				Click(Button(core.title, modes, core.title), () => ui.SelectMode(core));
				Add<LeaderboardModeButton>(Button(core.title + " Top", modes, "TOP"), "mode", core.modeType);
			}
			foreach (ScoreType type in cores.SelectMany(c => c.leaderboardScoreTypes).Distinct())
				Click(Button(type.ToString().ToUpperInvariant(), scoreTypes, type.ToString()), () => { ui.selectedScoreType = type; ui.ShowTracks(); });
			foreach (Track track in cores.SelectMany(c => c.trackInfos).Select(t => t.trackObj.m_track).GroupBy(t => t.sceneName).Select(g => g.First()))
				Click(Button(track.sceneName, tracks, track.trackName), () =>
				{
					Leaderboard board = GameManager.Instance.SelectLeaderboard(ui.selectedMode.modeType.Type, ui.selectedScoreType, track.sceneName);
					if (board != null)
						ui.ShowUsers(board.leaderboardId, track.trackName);
				});

			Add<LeaderboardUserListTitle>(Label("Title", users, "").gameObject);
			Add<ListSwitch>(Button("Global", users, "GLOBAL / FRIENDS"), "onObj", Label("On", users, "GLOBAL").gameObject, "offObj", Label("Off", users, "FRIENDS").gameObject);
			GameObject row = Obj("PlayerScore", users);
			Obj("Row", row);
			Add<PlayerScoreUI>(row, "rank", Label("Rank", row, ""), "username", Label("Name", row, ""), "score", Label("Score", row, ""));
			GameObject node = EngineLoop.CreatePrefab("User");
			Add<LeaderboardUserNode>(node, "rank", Label("Rank", node, ""), "username", Label("Name", node, ""), "score", Label("Score", node, ""));
			Add<LeaderboardUsersList>(Add<UIGrid>(Obj("Grid", users)).gameObject, "leaderboardUserNode", node);
		}

		static void Click(GameObject button, EventDelegate.Callback call)
		{
			button.GetComponent<UIButton>().onClick.Add(new EventDelegate(call));
		}
	}
}
