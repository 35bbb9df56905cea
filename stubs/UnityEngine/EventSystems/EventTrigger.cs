// Stand-in for the Unity engine's EventTrigger: runs the entries registered for a pointer event.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Only pointer down and up reach entries here; Unity's EventTrigger also handles enter, exit,
	/// click, drag and other events.
	/// </summary>
	public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData>
		{
		}

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerDown;
			public TriggerEvent callback = new TriggerEvent();
		}

		[SerializeField]
		List<Entry> m_Delegates = new List<Entry>();

		public List<Entry> triggers
		{
			get { return m_Delegates; }
			set { m_Delegates = value; }
		}

		void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry entry in m_Delegates.ToArray())
			{
				if (entry.eventID == id && entry.callback != null)
					entry.callback.Invoke(eventData);
			}
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			Execute(EventTriggerType.PointerDown, eventData);
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			Execute(EventTriggerType.PointerUp, eventData);
		}
	}

	public enum EventTriggerType
	{
		PointerDown = 2,
		PointerUp = 3
	}
}
