// Stands in for the Google Play Games plugin's GooglePlayGames.BasicApi types: the client
// configuration and its builder, the leaderboard query enums and the answer of a score load.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}

	public enum LeaderboardStart { PlayerCentered = 2 }

	public enum LeaderboardCollection { Public = 1 }

	public enum LeaderboardTimeSpan { AllTime = 3 }

	public class LeaderboardScoreData
	{
		public IScore PlayerScore { get; internal set; }
	}
}

// Named only by a using; a namespace needs one type to be seen from another assembly.
namespace GooglePlayGames.BasicApi.SavedGame
{
	internal static class SavedGameNamespace { }
}
