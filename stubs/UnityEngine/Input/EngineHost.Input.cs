// The host's part of the engine stand-in for input (Unity itself has no such class): sets what Input reads.
namespace UnityEngine
{
	public static partial class EngineHost
	{
		public static void SetKey(KeyCode key, bool down)
		{
			Input.s_Keys.Set(key, down);
		}

		public static void SetButton(string buttonName, bool down)
		{
			Input.s_Buttons.Set(buttonName, down);
		}

		public static void SetAxis(string axisName, float value)
		{
			Input.s_Axes[axisName] = value;
		}

		public static void SetMousePosition(Vector3 position)
		{
			Input.mousePosition = position;
		}

		public static void SetMouseButton(int button, bool down)
		{
			Input.s_MouseButtons.Set(button, down);
		}

		public static void SetTouches(params Touch[] touches)
		{
			Input.s_Touches = (Touch[])(touches ?? new Touch[0]).Clone();
		}

		// A click that hits the object's collider: Unity sends OnMouseDown() to the object's MonoBehaviours (disabled ones too).
		public static void ClickObject(GameObject target)
		{
			if (target == null || !target.activeInHierarchy)
				return;
			foreach (Component c in target.m_Components.ToArray())
			{
				System.Reflection.MethodInfo m = c is MonoBehaviour ? Engine.FindMethod(c.GetType(), "OnMouseDown") : null;
				if (m != null && m.GetParameters().Length == 0 && !c.m_Destroyed)
					Engine.CallMessage(c, "OnMouseDown");
			}
		}
	}
}
