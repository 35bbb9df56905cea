// Stand-in for the Unity engine's GraphicRaycaster: marks a canvas as taking pointer input; hosts and tests call the handlers.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class GraphicRaycaster : UIBehaviour
	{
	}
}
