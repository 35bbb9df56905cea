// Stand-in for Unity's UnityEngine.SocialPlatforms.IUserProfile (the members the game calls).
namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}
}
