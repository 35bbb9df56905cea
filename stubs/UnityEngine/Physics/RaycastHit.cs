// Stand-in for the Unity engine's RaycastHit: what a ray or box cast struck.
namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Vector3 m_Point;
		internal Vector3 m_Normal;
		internal float m_Distance;
		internal Collider m_Collider;

		public Vector3 point
		{
			get { return m_Point; }
		}

		public Vector3 normal
		{
			get { return m_Normal; }
		}

		public float distance
		{
			get { return m_Distance; }
		}

		public Collider collider
		{
			get { return m_Collider; }
		}

		public Rigidbody rigidbody
		{
			get { return m_Collider != null ? m_Collider.Body : null; }
		}

		// The hit Rigidbody's transform, else the collider's, as in Unity.
		public Transform transform
		{
			get
			{
				Rigidbody body = rigidbody;
				return body != null ? body.transform : m_Collider != null ? m_Collider.transform : null;
			}
		}
	}
}
