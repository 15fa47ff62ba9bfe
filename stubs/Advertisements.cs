// Stands in for the rewarded-video ad SDK: initialised with a game id (ready once it has one),
// a video "plays" (printed with "[Ads]") and reports through the show options how it ended.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Finished,
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		private static string s_strGameId;

		public static void Initialize(string gameId)
		{
			s_strGameId = gameId;
			Console.WriteLine("[Ads] video initialised" + (IsReady() ? " for " + gameId : ": no game id"));
		}

		public static bool IsReady()
		{
			return !string.IsNullOrEmpty(s_strGameId);
		}

		public static void Show(ShowOptions options)
		{
			ShowResult result = ShowResult.Failed;
			if (IsReady())
			{
				Console.WriteLine("[Ads] rewarded video playing");
				result = ShowResult.Finished;
			}
			Console.WriteLine("[Ads] rewarded video " + result.ToString().ToLower());

			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(result);
			}
		}
	}
}
