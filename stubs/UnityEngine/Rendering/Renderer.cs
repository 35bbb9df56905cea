// Stand-in for the Unity engine's Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer and LineRenderer: they hold their settings and materials and draw nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] m_Materials = new Material[1];

		public bool enabled { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
		public bool useLightProbes { get; set; } = true;

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials.Length == 0)
					m_Materials = new Material[1];
				m_Materials[0] = value;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = (Material[])value.Clone(); }
		}

		// The renderer's own copy of its first material, made on first use as Unity does.
		public Material material
		{
			get { return Own(0); }
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < m_Materials.Length; i++)
					Own(i);
				return (Material[])m_Materials.Clone();
			}
			set { sharedMaterials = value; }
		}

		Material Own(int index)
		{
			if (index >= m_Materials.Length)
				return null;
			Material m = m_Materials[index];
			if (m != null && m.m_Owner != this)
			{
				m = new Material(m) { name = m.name + " (Instance)", m_Owner = this };
				m_Materials[index] = m;
			}
			return m;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			m_Positions[index] = position;
		}
	}
}
