// Stand-in for the Unity engine's NavMeshPath: the corners of a calculated path and whether it reaches its end.
namespace UnityEngine.AI
{
	public sealed class NavMeshPath
	{
		public Vector3[] corners { get; internal set; } = new Vector3[0];
		public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
	}
}
