// Stand-in for the Unity engine's Material and Shader: a material holds its shader, colours and textures by property name; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		internal Renderer m_Owner;
		Shader m_Shader;
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

		public Material(Shader shader)
		{
			m_Shader = shader;
			name = "";
		}

		public Material(Material source)
		{
			m_Shader = source.m_Shader;
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_Textures = new Dictionary<string, Texture>(source.m_Textures);
			name = source.name;
		}

		// "_Color" starts white, as the shaders' defaults do.
		public Color color
		{
			get { return m_Colors.TryGetValue("_Color", out Color c) ? c : Color.white; }
			set { m_Colors["_Color"] = value; }
		}

		public Texture mainTexture
		{
			get { return m_Textures.TryGetValue("_MainTex", out Texture t) ? t : null; }
			set { SetTexture("_MainTex", value); }
		}

		public void SetTexture(string name, Texture value)
		{
			m_Textures[name] = value;
		}
	}
}
