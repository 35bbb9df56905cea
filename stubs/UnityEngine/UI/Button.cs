// Stand-in for the Unity engine's UI Button: its onClick listeners run when the event is invoked.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[SerializeField]
		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}
	}
}
