// Stand-in for the Unity engine's CanvasRenderer: the draw part of a UI element, drawn by nobody.
namespace UnityEngine
{
	public sealed class CanvasRenderer : Component
	{
	}
}
