// Stand-in for the Unity engine's Canvas: the root of a UI tree, drawn by nobody.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
	}
}
