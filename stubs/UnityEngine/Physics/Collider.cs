// Stand-in for the Unity engine's Collider: a world-space box (AABB) that physics queries and contact messages test.
namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] private bool m_Enabled = true;
		[SerializeField] private bool m_IsTrigger;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public bool isTrigger
		{
			get { return m_IsTrigger; }
			set { m_IsTrigger = value; }
		}

		// The world AABB of the collider's local box, through the transform's position, rotation and scale.
		public Bounds bounds
		{
			get
			{
				Vector3 c = LocalCenter, e = LocalSize * 0.5f;
				Bounds b = new Bounds(transform.TransformPoint(c), Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
					b.Encapsulate(transform.TransformPoint(c + corner));
				}
				return b;
			}
		}

		internal virtual Vector3 LocalCenter
		{
			get { return Vector3.zero; }
		}

		internal virtual Vector3 LocalSize
		{
			get { return Vector3.one; }
		}

		// The Rigidbody this collider moves with: on its own GameObject or a parent.
		internal Rigidbody Body
		{
			get { return m_GameObject.GetComponentInParent<Rigidbody>(); }
		}

		internal bool Live
		{
			get { return !m_Destroyed && m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; }
		}
	}
}
