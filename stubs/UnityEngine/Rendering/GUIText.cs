// Stand-in for the Unity engine's legacy GUIText: it holds its material and shows nothing.
namespace UnityEngine
{
	public class GUIText : Behaviour
	{
		Material m_Material;

		public string text { get; set; }

		public Material material
		{
			get
			{
				if (m_Material == null)
					m_Material = new Material(Shader.Find("GUI/Text Shader"));
				return m_Material;
			}
		}
	}
}
