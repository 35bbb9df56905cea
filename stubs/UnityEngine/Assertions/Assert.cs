// Stand-in for the Unity engine's UnityEngine.Assertions namespace, which the game imports and does not call.
namespace UnityEngine.Assertions
{
	public static class Assert
	{
	}
}
