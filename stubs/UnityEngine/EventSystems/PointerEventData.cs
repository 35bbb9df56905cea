// Stand-in for the Unity engine's PointerEventData: the screen position of a pointer event, set by the caller.
namespace UnityEngine.EventSystems
{
	public class PointerEventData : BaseEventData
	{
		public Vector2 position;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}
	}
}
