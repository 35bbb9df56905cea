// Stand-in for the Unity engine's StandaloneInputModule: marks where pointer input would be read; hosts and tests call the handlers.
namespace UnityEngine.EventSystems
{
	public class StandaloneInputModule : UIBehaviour
	{
	}
}
