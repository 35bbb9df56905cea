// Stand-in for the Google Play Games plugin's leaderboard query enums (the values the game names).
namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardTimeSpan
	{
		Daily,
		Weekly,
		AllTime
	}

	public enum LeaderboardStart
	{
		TopScores
	}

	public enum LeaderboardCollection
	{
		Public
	}
}
