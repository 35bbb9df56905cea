// Stand-in for Unity's UnityEngine.SocialPlatforms.Impl.Score: one player's entry on a leaderboard.
namespace UnityEngine.SocialPlatforms.Impl
{
	public class Score : IScore
	{
		public Score(string userID, long value, int rank)
		{
			this.userID = userID;
			this.value = value;
			this.rank = rank;
		}

		public string userID { get; private set; }
		public long value { get; private set; }
		public int rank { get; private set; }

		public string formattedValue
		{
			get { return value.ToString(); }
		}
	}
}
