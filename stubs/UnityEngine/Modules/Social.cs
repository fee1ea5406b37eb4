// Stand-in for UnityEngine.Social and the game service behind it (Google Play Games; neither is available here):
// Authenticate signs in one local user at once; the scores and achievements reported to it are kept in memory and in
// social.json under Application.persistentDataPath, so a restart keeps them. Sign-in and reports answer at once; a board's
// scores come on the next frame, as the service answers later. A board keeps each user's last reported score, ranked
// highest first; the user has no friends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		class Store
		{
			public Dictionary<string, Dictionary<string, long>> scores = new Dictionary<string, Dictionary<string, long>>();
			public Dictionary<string, double> achievements = new Dictionary<string, double>();
		}

		static Store store;
		static readonly List<Action> answers = new List<Action>();
		static readonly LocalUser user = new LocalUser();
		static string FilePath => Path.Combine(Application.persistentDataPath, "social.json");
		static Store Data => store ??= File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : new Store();
		static void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));

		// A new run: signed out, the file read again.
		internal static void Unload()
		{
			store = null;
			user.authenticated = false;
			answers.Clear();
		}

		// The frame loop gives the answers asked for in earlier frames.
		internal static void Answer()
		{
			Action[] due = answers.ToArray();
			answers.Clear();
			foreach (Action answer in due)
				answer();
		}

		public static ILocalUser localUser => user;

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated)
			{
				if (!Data.scores.TryGetValue(board, out var users))
					Data.scores[board] = users = new Dictionary<string, long>();
				users[user.id] = score;
				Save();
			}
			callback?.Invoke(user.authenticated);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (user.authenticated)
			{
				Data.achievements[achievementID] = Math.Max(progress, Data.achievements.GetValueOrDefault(achievementID));
				Save();
			}
			callback?.Invoke(user.authenticated);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) =>
			callback(user.authenticated ? Data.achievements.Select(a => (IAchievement)new Achievement { id = a.Key, percentCompleted = a.Value }).ToArray() : new IAchievement[0]);

		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) =>
			callback(userIDs.Contains(user.id) ? new IUserProfile[] { user } : new IUserProfile[0]);

		public static ILeaderboard CreateLeaderboard() => new Leaderboard();

		public static void ShowLeaderboardUI() => Debug.Log("Social.ShowLeaderboardUI: the game service's own leaderboard screen");

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public string id => "local_player";
			public string userName => Environment.UserName;

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback?.Invoke(true);
			}
		}

		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed => percentCompleted >= 100.0;
		}

		class Score : IScore
		{
			public string userID { get; set; }
			public long value { get; set; }
			public string formattedValue => value.ToString();
			public int rank { get; set; }
		}

		class Leaderboard : ILeaderboard
		{
			public string id { get; set; }
			public UserScope userScope { get; set; }
			public IScore[] scores { get; private set; } = new IScore[0];
			public IScore localUserScore { get; private set; }

			public void LoadScores(Action<bool> callback) => answers.Add(() =>
			{
				if (user.authenticated)
				{
					var ranked = Data.scores.GetValueOrDefault(id, new Dictionary<string, long>()).OrderByDescending(s => s.Value)
						.Select((s, i) => new Score { userID = s.Key, value = s.Value, rank = i + 1 }).ToArray();
					localUserScore = ranked.FirstOrDefault(s => s.userID == user.id);
					scores = userScope == UserScope.FriendsOnly ? ranked.Where(s => s == localUserScore).ToArray() : ranked;
				}
				callback?.Invoke(user.authenticated);
			});
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public enum UserScope { Global, FriendsOnly }

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		string userID { get; }
		long value { get; }
		string formattedValue { get; }
		int rank { get; }
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
	}

	public interface IAchievementDescription
	{
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		UserScope userScope { get; set; }
		IScore[] scores { get; }
		IScore localUserScore { get; }
		void LoadScores(Action<bool> callback);
	}
}
