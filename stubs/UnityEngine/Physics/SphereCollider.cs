// Stand-in for the Unity engine's SphereCollider (center and radius; tested as its enclosing box).
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		[SerializeField] private Vector3 m_Center;
		[SerializeField] private float m_Radius = 0.5f;

		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		public float radius
		{
			get { return m_Radius; }
			set { m_Radius = value; }
		}

		internal override Vector3 LocalCenter
		{
			get { return m_Center; }
		}

		internal override Vector3 LocalSize
		{
			get { return Vector3.one * (m_Radius * 2f); }
		}
	}
}
