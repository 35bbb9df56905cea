// Stand-in for the Unity engine's immediate-mode GUI: the calls draw nothing and no control is ever clicked.
namespace UnityEngine
{
	public static class GUI
	{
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
			return false;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return false;
		}

		public static int Toolbar(Rect position, int selected, string[] texts)
		{
			return selected;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}
	}
}
