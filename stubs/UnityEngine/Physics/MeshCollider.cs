// Stand-in for the Unity engine's MeshCollider (no mesh data: tested as a unit box around its transform).
namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		[SerializeField] private bool m_Convex;

		public bool convex
		{
			get { return m_Convex; }
			set { m_Convex = value; }
		}
	}
}
