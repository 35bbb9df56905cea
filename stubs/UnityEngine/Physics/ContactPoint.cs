// Stand-in for the Unity engine's ContactPoint: where two colliders' boxes meet.
namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's ContactPoint, this one has no thisCollider or separation.
	/// </summary>
	public struct ContactPoint
	{
		private readonly Vector3 m_Point;
		private readonly Vector3 m_Normal;
		private readonly Collider m_OtherCollider;

		internal ContactPoint(Vector3 point, Vector3 normal, Collider otherCollider)
		{
			m_Point = point;
			m_Normal = normal;
			m_OtherCollider = otherCollider;
		}

		public Vector3 point
		{
			get { return m_Point; }
		}

		public Vector3 normal
		{
			get { return m_Normal; }
		}

		public Collider otherCollider
		{
			get { return m_OtherCollider; }
		}
	}
}
