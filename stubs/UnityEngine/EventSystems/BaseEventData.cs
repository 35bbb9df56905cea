// Stand-in for the Unity engine's BaseEventData: the event passed to event-system handlers.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}
}
