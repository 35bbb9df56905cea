// Stand-in for the Unity engine's EventSystem: the scene's marker that pointer events are delivered; hosts and tests call the handlers.
namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
	}
}
