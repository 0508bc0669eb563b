// Stand-in for the Google Play Games plugin and the game services behind it, a sign-in service
// that can't be had here. It keeps the service's leaderboards and achievements in memory for the
// run and knows one local player.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled;

		public static PlayGamesPlatform Instance { get; private set; }

		/// <summary>
		/// What the next sign-in answers; only a test's own call sets it to false.
		/// </summary>
		public bool SignInAnswer = true;

		/// <summary>
		/// Each achievement's progress in percent, by achievement id.
		/// </summary>
		public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();

		readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();
		readonly PlayGamesLocalUser user;

		PlayGamesPlatform()
		{
			user = new PlayGamesLocalUser(this);
		}

		/// <summary>
		/// Starts the service and makes it the platform that Social hands its calls on to.
		/// </summary>
		public static void Activate()
		{
			Instance = new PlayGamesPlatform();
			Social.Active = Instance;
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		public ILeaderboard CreateLeaderboard()
		{
			return new Leaderboard(this);
		}

		/// <summary>
		/// Keeps the local player's best score on that leaderboard.
		/// </summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!boards.TryGetValue(board, out Dictionary<string, long> best))
			{
				boards[board] = best = new Dictionary<string, long>();
			}
			if (!best.TryGetValue(user.id, out long old) || score > old)
			{
				best[user.id] = score;
			}
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Achievements[achievementID] = progress;
			callback(true);
		}

		/// <summary>
		/// In the order asked: the local player's profile for its id, null for any other.
		/// </summary>
		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			callback(userIDs.Select(id => id == user.id ? (IUserProfile)user : null).ToArray());
		}

		class Leaderboard : ILeaderboard
		{
			readonly PlayGamesPlatform platform;

			public Leaderboard(PlayGamesPlatform platform)
			{
				this.platform = platform;
			}

			public string id { get; set; }

			public IScore[] scores { get; private set; } = new IScore[0];

			/// <summary>
			/// Fills scores with each player's best, ranked from 1 in descending order.
			/// </summary>
			public void LoadScores(Action<bool> callback)
			{
				platform.boards.TryGetValue(id, out Dictionary<string, long> best);
				scores = (best ?? new Dictionary<string, long>()).OrderByDescending(s => s.Value)
					.Select((s, i) => (IScore)new Entry { userID = s.Key, value = s.Value, rank = i + 1 }).ToArray();
				callback(true);
			}
		}

		class Entry : IScore
		{
			public string userID { get; set; }
			public long value { get; set; }
			public int rank { get; set; }
		}
	}

	/// <summary>
	/// Social.localUser while Play Games is active.
	/// </summary>
	public class PlayGamesLocalUser : ILocalUser
	{
		readonly PlayGamesPlatform platform;

		internal PlayGamesLocalUser(PlayGamesPlatform platform)
		{
			this.platform = platform;
		}

		public string id { get; set; } = "local_player";
		public string userName { get; set; } = "Player";
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = platform.SignInAnswer;
			callback(authenticated);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
}

namespace GooglePlayGames.BasicApi.SavedGame
{
}
