// Stand-in for the Unity engine's CapsuleCollider (center, radius, height, axis; tested as its enclosing box).
namespace UnityEngine
{
	public class CapsuleCollider : Collider
	{
		[SerializeField] private Vector3 m_Center;
		[SerializeField] private float m_Radius = 0.5f;
		[SerializeField] private float m_Height = 2f;
		[SerializeField] private int m_Direction = 1;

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

		public float height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}

		// 0, 1, 2: the capsule's long axis is X, Y or Z.
		public int direction
		{
			get { return m_Direction; }
			set { m_Direction = value; }
		}

		internal override Vector3 LocalCenter
		{
			get { return m_Center; }
		}

		internal override Vector3 LocalSize
		{
			get { return CapsuleSize(m_Radius, m_Height, m_Direction); }
		}

		internal static Vector3 CapsuleSize(float radius, float height, int direction)
		{
			Vector3 size = Vector3.one * (radius * 2f);
			size[direction] = Mathf.Max(height, radius * 2f);
			return size;
		}
	}
}
