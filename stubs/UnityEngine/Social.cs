// Stands in for Unity's Social API (UnityEngine.Social) and the UnityEngine.SocialPlatforms interfaces
// it routes through. Calls go to the platform set in Social.Active; with none, they do nothing or fail.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		private static readonly ILocalUser s_noUser = new NoLocalUser();

		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser => Active != null ? Active.localUser : s_noUser;

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (Active != null) Active.ReportProgress(achievementID, progress, callback);
			else callback?.Invoke(false);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (Active != null) Active.ReportScore(score, board, callback);
			else callback?.Invoke(false);
		}

		public static void ShowAchievementsUI() => Active?.ShowAchievementsUI();

		public static void ShowLeaderboardUI() => Active?.ShowLeaderboardUI();

		// The user seen while no platform is active: never signed in.
		private class NoLocalUser : ILocalUser
		{
			public bool authenticated => false;
			public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		int rank { get; }
	}
}
