// Stand-in for the Unity engine's UI Shadow and Outline effects: they hold their colour.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Shadow : UIBehaviour
	{
		[SerializeField]
		Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

		public Color effectColor
		{
			get { return m_EffectColor; }
			set { m_EffectColor = value; }
		}
	}

	public class Outline : Shadow
	{
	}
}
