// Stand-in for the Unity engine's GUIStyle, GUIStyleState, GUISkin and FontStyle: styles hold their settings.
using System;

namespace UnityEngine
{
	public enum FontStyle
	{
		Normal = 0,
		Bold = 1
	}

	[Serializable]
	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	[Serializable]
	public class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
	}

	public class GUISkin : ScriptableObject
	{
	}
}
