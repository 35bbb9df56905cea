// Stand-in for the Unity engine's ObstacleAvoidanceType (Unity's values; the agent avoids nothing).
namespace UnityEngine.AI
{
	public enum ObstacleAvoidanceType
	{
		NoObstacleAvoidance = 0,
		LowQualityObstacleAvoidance = 1,
		MedQualityObstacleAvoidance = 2,
		GoodQualityObstacleAvoidance = 3,
		HighQualityObstacleAvoidance = 4
	}
}
