// Stand-in for the Unity engine's Light: it holds its settings and lights nothing.
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public int cullingMask { get; set; } = -1;
	}
}
