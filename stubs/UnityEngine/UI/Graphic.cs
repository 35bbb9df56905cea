// Stand-in for the Unity engine's Graphic and MaskableGraphic: a UI element's colour, drawn by nobody.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField]
		protected Color m_Color = Color.white;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}
