// Stand-in for Unity Standard Assets' CrossPlatformInputManager: virtual axes set by on-screen controls (written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		private static readonly Dictionary<string, VirtualAxis> s_Axes = new Dictionary<string, VirtualAxis>();

		public class VirtualAxis
		{
			private float m_Value;

			public string name { get; private set; }

			public float GetValue
			{
				get { return m_Value; }
			}

			public VirtualAxis(string name)
			{
				this.name = name;
			}

			public void Update(float value)
			{
				m_Value = value;
			}
		}

		public static void RegisterVirtualAxis(VirtualAxis axis)
		{
			s_Axes[axis.name] = axis;
		}

		// Mobile input: only the virtual axes count; callers add the keyboard axis themselves (Movement.Axis).
		public static float GetAxis(string name)
		{
			return s_Axes.TryGetValue(name, out VirtualAxis axis) ? axis.GetValue : 0f;
		}

		public static void SetAxis(string name, float value)
		{
			if (!s_Axes.ContainsKey(name))
			{
				RegisterVirtualAxis(new VirtualAxis(name));
			}
			s_Axes[name].Update(value);
		}

		// The game registers no virtual buttons, so buttons come from Input.
		public static bool GetButton(string name)
		{
			return Input.GetButton(name);
		}
	}
}
