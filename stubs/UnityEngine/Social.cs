// Stand-in for Unity's Social API with the sign-in service behind it: signing in succeeds; reports and
// the leaderboard and achievement screens are written to the log.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		internal class LocalUser : ILocalUser
		{
			public bool authenticated { get; internal set; }
			/// <summary>
			/// Sets authenticated and answers true at once, with no service contacted, where a real
			/// Social platform can fail and answer false.
			/// </summary>
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("Social: signed in");
				if (callback != null) { callback(true); }
			}
		}

		internal static LocalUser user = new LocalUser();

		public static ILocalUser localUser { get { return user; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Report("Social.ReportProgress " + achievementID + " " + progress, callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Report("Social.ReportScore " + board + " " + score, callback);
		}

		static void Report(string line, Action<bool> callback)
		{
			if (user.authenticated) { Debug.Log(line); }
			if (callback != null) { callback(user.authenticated); }
		}

		public static void ShowAchievementsUI() { Debug.Log("Social.ShowAchievementsUI"); }
		public static void ShowLeaderboardUI() { Debug.Log("Social.ShowLeaderboardUI"); }
	}
}
