// Stand-in for the Unity engine's immediate-mode GUI: the calls draw nothing; a control is clicked only when the host clicks its text.
namespace UnityEngine
{
	public static class GUI
	{
		// The text of the button or toolbar item the host clicked, taken by the first control showing it.
		internal static string s_Click;

		public static int depth { get; set; }
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color color { get; set; } = Color.white;

		public static void DrawTexture(Rect position, Texture image)
		{
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
		}

		public static void Box(Rect position, string text)
		{
		}

		public static bool Button(Rect position, string text)
		{
			if (s_Click == null || text != s_Click)
				return false;
			s_Click = null;
			return true;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Button(position, text);
		}

		public static int Toolbar(Rect position, int selected, string[] texts)
		{
			int clicked = s_Click == null ? -1 : System.Array.IndexOf(texts, s_Click);
			if (clicked < 0)
				return selected;
			s_Click = null;
			return clicked;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}
	}

	public static partial class EngineHost
	{
		// A tap on the IMGUI button or toolbar item showing this text during the next frame's OnGUI.
		public static void ClickGUI(string text)
		{
			GUI.s_Click = text;
			RunFrames(1);
			GUI.s_Click = null;
		}
	}
}
