// Stands in for the Google Play Games plugin's GooglePlayGames.PlayGamesPlatform: the social platform
// that Activate puts behind UnityEngine.Social. Sign-in succeeds, answered a second of game time
// later; the best score per board and the progress per achievement are kept, as on the servers, in a
// file beside the prefs file (loaded when the platform is created, written on each report); a rank is
// counted from what was reported.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform s_instance;

		private readonly PlayGamesLocalUser m_localUser = new PlayGamesLocalUser();
		// Only this player reports here, so each board holds one best score.
		private readonly Dictionary<string, long> m_scores = new Dictionary<string, long>();
		private readonly Dictionary<string, double> m_progress = new Dictionary<string, double>();

		public static PlayGamesPlatform Instance => s_instance ??= new PlayGamesPlatform();

		private static string SavedFile => PlayerPrefs.FilePath == null ? null : PlayerPrefs.FilePath + ".googleplay";

		// What the servers hold for this player: one line a board ("score") or achievement ("achievement").
		private PlayGamesPlatform()
		{
			if (SavedFile == null || !File.Exists(SavedFile))
				return;
			foreach (string[] w in File.ReadAllLines(SavedFile).Select(l => l.Split('\t')).Where(w => w.Length == 3))
			{
				if (w[0] == "score")
					m_scores[w[1]] = long.Parse(w[2], CultureInfo.InvariantCulture);
				else if (w[0] == "achievement")
					m_progress[w[1]] = double.Parse(w[2], CultureInfo.InvariantCulture);
			}
		}

		private void Save()
		{
			if (SavedFile == null)
				return;
			File.WriteAllLines(SavedFile, m_scores.Select(e => "score\t" + e.Key + "\t" + e.Value.ToString(CultureInfo.InvariantCulture))
				.Concat(m_progress.Select(e => "achievement\t" + e.Key + "\t" + e.Value.ToString(CultureInfo.InvariantCulture))));
		}

		// The configuration holds no settings here; a new instance starts signed out.
		public static void InitializeInstance(PlayGamesClientConfiguration config)
		{
			s_instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser => m_localUser;

		public void SignOut()
		{
			m_localUser.m_bAuthenticated = false;
			Print("signed out");
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!m_localUser.authenticated)
			{
				Print("score " + score + " on " + board + " not reported: not signed in");
				callback?.Invoke(false);
				return;
			}
			if (!m_scores.TryGetValue(board, out long best) || score > best)
				m_scores[board] = score;
			Save();
			Print("score " + score + " reported on " + board + " (best " + m_scores[board] + ")");
			callback?.Invoke(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!m_localUser.authenticated)
			{
				Print("achievement " + achievementID + " not reported: not signed in");
				callback?.Invoke(false);
				return;
			}
			if (!m_progress.TryGetValue(achievementID, out double old) || progress > old)
				m_progress[achievementID] = progress;
			Save();
			Print("achievement " + achievementID + " at " + m_progress[achievementID] + "%");
			callback?.Invoke(true);
		}

		// Answers the player's own entry: rank 1 on a board holding the player's score (no one else
		// reports here), no entry (PlayerScore null) when the player has none there.
		public void LoadScores(string board, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
			LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			int nRank = m_scores.ContainsKey(board) ? 1 : 0;
			Print("rank on " + board + ": " + nRank);
			callback(new LeaderboardScoreData { PlayerScore = nRank == 0 ? null : new PlayGamesScore(nRank) });
		}

		public void ShowLeaderboardUI()
		{
			Print("leaderboards:" + (m_scores.Count == 0 ? " none" : string.Empty));
			foreach (KeyValuePair<string, long> entry in m_scores)
				Print("  " + entry.Key + ": " + entry.Value);
		}

		public void ShowAchievementsUI()
		{
			Print("achievements:" + (m_progress.Count == 0 ? " none" : string.Empty));
			foreach (KeyValuePair<string, double> entry in m_progress)
				Print("  " + entry.Key + ": " + entry.Value + "%");
		}

		internal static void Print(string strText) => Console.WriteLine("[GooglePlay] " + strText);
	}

	internal class PlayGamesLocalUser : ILocalUser
	{
		internal bool m_bAuthenticated;

		public bool authenticated => m_bAuthenticated;

		// The answer comes a moment later, as a server's does.
		public void Authenticate(Action<bool> callback)
		{
			PlayGamesPlatform.Print("signing in");
			EngineHost.Later(1f, () =>
			{
				m_bAuthenticated = true;
				PlayGamesPlatform.Print("signed in");
				callback?.Invoke(true);
			});
		}
	}

	internal class PlayGamesScore : IScore
	{
		public PlayGamesScore(int nRank) { rank = nRank; }

		public int rank { get; }
	}
}
