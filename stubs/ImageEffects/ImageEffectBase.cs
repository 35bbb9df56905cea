// Stand-in for the Standard Assets ImageEffectBase (global namespace, old Image Effects package): a shader and the material made from it (written from the game's calls).
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	private Material m_Material;

	protected Material material
	{
		get
		{
			if (m_Material == null)
			{
				m_Material = new Material(shader);
			}
			return m_Material;
		}
	}
}
