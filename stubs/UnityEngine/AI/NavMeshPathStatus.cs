// Stand-in for the Unity engine's NavMeshPathStatus (Unity's values).
namespace UnityEngine.AI
{
	public enum NavMeshPathStatus
	{
		PathComplete = 0,
		PathPartial = 1,
		PathInvalid = 2
	}
}
