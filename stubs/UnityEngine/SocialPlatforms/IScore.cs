// Stand-in for Unity's UnityEngine.SocialPlatforms.IScore (the members the game calls).
namespace UnityEngine.SocialPlatforms
{
	public interface IScore
	{
		int rank { get; }
		string userID { get; }
		string formattedValue { get; }
	}
}
