// Stand-in for the Unity engine's KeyCode: the keys the game asks about, with Unity's values.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		L = 108,
		U = 117,
		Y = 121
	}
}
