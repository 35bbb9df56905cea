// Stand-in for Unity's UnityEngine.SocialPlatforms.GameCenter namespace (the game only imports it; Game Center is iOS-only).
namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform : Local
	{
	}
}
