// Stand-in for the Unity engine's Collision: the other side of a contact, as its receiver sees it.
namespace UnityEngine
{
	public class Collision
	{
		private readonly Collider m_Collider;
		private readonly ContactPoint[] m_Contacts;

		internal Collision(Collider other, Bounds selfBounds, Bounds otherBounds)
		{
			m_Collider = other;
			Vector3 lo = Vector3.Max(selfBounds.min, otherBounds.min), hi = Vector3.Min(selfBounds.max, otherBounds.max);
			Vector3 normal = (selfBounds.center - otherBounds.center).normalized;
			// Always one contact, at the centre of the boxes' overlap; Unity reports contacts
			// found on the real shapes.
			m_Contacts = new[] { new ContactPoint((lo + hi) * 0.5f, normal == Vector3.zero ? Vector3.up : normal, other) };
		}

		public Collider collider
		{
			get { return m_Collider; }
		}

		public GameObject gameObject
		{
			get { return m_Collider.gameObject; }
		}

		public Transform transform
		{
			get { return m_Collider.transform; }
		}

		public ContactPoint[] contacts
		{
			get { return m_Contacts; }
		}
	}
}
