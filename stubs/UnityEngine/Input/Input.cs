// Stand-in for the Unity engine's Input: keys, buttons, axes, mouse and touches as the host sets them (EngineHost).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Key, button and mouse state here changes only when the host sets it and calls NextFrame or
	/// Reset. An axis or button name that was never set reads as 0 or false, whereas Unity throws
	/// an ArgumentException for names missing from its input settings.
	/// </summary>
	public static class Input
	{
		// Held state plus the edges seen since the previous frame; NextFrame makes those this frame's Down/Up.
		internal sealed class Edges<T>
		{
			readonly HashSet<T> m_Held = new HashSet<T>();
			readonly HashSet<T> m_Pressed = new HashSet<T>();
			readonly HashSet<T> m_Released = new HashSet<T>();
			readonly HashSet<T> m_Down = new HashSet<T>();
			readonly HashSet<T> m_Up = new HashSet<T>();

			internal void Set(T key, bool down)
			{
				if (down ? m_Held.Add(key) : m_Held.Remove(key))
					(down ? m_Pressed : m_Released).Add(key);
			}

			internal bool Held(T key)
			{
				return m_Held.Contains(key);
			}

			internal bool Down(T key)
			{
				return m_Down.Contains(key);
			}

			internal bool Up(T key)
			{
				return m_Up.Contains(key);
			}

			internal void NextFrame()
			{
				m_Down.Clear();
				m_Down.UnionWith(m_Pressed);
				m_Pressed.Clear();
				m_Up.Clear();
				m_Up.UnionWith(m_Released);
				m_Released.Clear();
			}

			internal void Clear()
			{
				m_Held.Clear();
				m_Pressed.Clear();
				m_Released.Clear();
				m_Down.Clear();
				m_Up.Clear();
			}
		}

		internal static readonly Edges<KeyCode> s_Keys = new Edges<KeyCode>();
		internal static readonly Edges<string> s_Buttons = new Edges<string>();
		internal static readonly Edges<int> s_MouseButtons = new Edges<int>();
		internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		internal static Touch[] s_Touches = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key)
		{
			return s_Keys.Down(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return s_Keys.Up(key);
		}

		public static bool GetButton(string buttonName)
		{
			return s_Buttons.Held(buttonName);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return s_Buttons.Down(buttonName);
		}

		public static float GetAxis(string axisName)
		{
			return s_Axes.TryGetValue(axisName, out float value) ? value : 0f;
		}

		public static float GetAxisRaw(string axisName)
		{
			// Returns the same stored value as GetAxis, with no smoothing on either. Unity smooths
			// GetAxis for keyboard and joystick input and leaves only GetAxisRaw unsmoothed.
			return GetAxis(axisName);
		}

		public static bool GetMouseButton(int button)
		{
			return s_MouseButtons.Held(button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return s_MouseButtons.Down(button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return s_MouseButtons.Up(button);
		}

		public static int touchCount
		{
			get { return s_Touches.Length; }
		}

		public static Touch[] touches
		{
			get { return (Touch[])s_Touches.Clone(); }
		}

		internal static void NextFrame()
		{
			s_Keys.NextFrame();
			s_Buttons.NextFrame();
			s_MouseButtons.NextFrame();
		}

		internal static void Reset()
		{
			s_Keys.Clear();
			s_Buttons.Clear();
			s_MouseButtons.Clear();
			s_Axes.Clear();
			s_Touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}
}
