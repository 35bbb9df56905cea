// Stand-in for the Unity engine's NavMeshHit.
namespace UnityEngine.AI
{
	public struct NavMeshHit
	{
		public Vector3 position { get; set; }
		public float distance { get; set; }
	}
}
