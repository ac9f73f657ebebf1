// Stand-in for Unity's Social API (sign-in, achievements, leaderboards). There is no sign-in
// service here: Authenticate calls back sign_in_succeeds, true unless a test sets it false; reports
// are kept so a run can read them, and call back false; the UI calls do nothing.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static List<(string id, double progress)> progress_reported = new List<(string, double)>();
		public static List<(string board, long score)> scores_reported = new List<(string, long)>();
		public static ILocalUser localUser { get; } = new LocalUser();
		public static bool sign_in_succeeds = true;

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			progress_reported.Add((achievementID, progress));
			callback(false);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			scores_reported.Add((board, score));
			callback(false);
		}

		public static void ShowAchievementsUI() { }
		public static void ShowLeaderboardUI() { }

		internal static void Reset()
		{
			progress_reported.Clear();
			scores_reported.Clear();
			sign_in_succeeds = true;
		}

		class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback) { callback(sign_in_succeeds); }
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>Named by a using directive only.</summary>
	public class GameCenterPlatform { }
}
