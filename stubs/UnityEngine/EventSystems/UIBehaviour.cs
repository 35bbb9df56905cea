// Stand-in for the Unity engine's UIBehaviour: the base of the UI and event-system components.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}
}
