// Stand-in for the Google Play Games plugin's LeaderboardScoreData: the loaded rows and the local player's entry.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class LeaderboardScoreData
	{
		internal LeaderboardScoreData(IScore[] scores, IScore playerScore)
		{
			Scores = scores;
			PlayerScore = playerScore;
		}

		public IScore[] Scores { get; private set; }
		public IScore PlayerScore { get; private set; }
	}
}
