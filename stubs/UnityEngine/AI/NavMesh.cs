// Stand-in for the Unity engine's NavMesh: the whole world is one flat walkable area with no edges or obstacles.
namespace UnityEngine.AI
{
	public static class NavMesh
	{
		public const int AllAreas = -1;

		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			path.corners = new[] { sourcePosition, targetPosition };
			path.status = NavMeshPathStatus.PathComplete;
			return true;
		}

		// Nothing blocks a straight walk: the ray reaches its target.
		public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
		{
			hit = new NavMeshHit { position = targetPosition, distance = Vector3.Distance(sourcePosition, targetPosition) };
			return false;
		}

		// An endless mesh has no edge to find.
		public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition, distance = Mathf.Infinity };
			return false;
		}
	}
}
