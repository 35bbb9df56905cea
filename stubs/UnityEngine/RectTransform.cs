// Stand-in for the Unity engine's RectTransform: a Transform that holds its anchors, pivot, position and size.
namespace UnityEngine
{
	/// <summary>
	/// At pivot 0.5, raising offsetMin.x by 10 gives sizeDelta.x −10, anchoredPosition.x +5.
	/// </summary>
	public sealed class RectTransform : Transform
	{
		Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		Vector2 m_AnchoredPosition;
		Vector2 m_SizeDelta = new Vector2(100f, 100f);
		Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchorMin
		{
			get { return m_AnchorMin; }
			set { m_AnchorMin = value; }
		}

		public Vector2 anchorMax
		{
			get { return m_AnchorMax; }
			set { m_AnchorMax = value; }
		}

		public Vector2 offsetMin
		{
			get { return m_AnchoredPosition - new Vector2(m_SizeDelta.x * m_Pivot.x, m_SizeDelta.y * m_Pivot.y); }
			set
			{
				Vector2 offset = value - offsetMin;
				m_SizeDelta -= offset;
				m_AnchoredPosition += new Vector2(offset.x * (1f - m_Pivot.x), offset.y * (1f - m_Pivot.y));
			}
		}
	}
}
