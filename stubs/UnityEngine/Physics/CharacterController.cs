// Stand-in for the Unity engine's CharacterController: an upright capsule collider that counts as a moving body.
namespace UnityEngine
{
	public class CharacterController : Collider
	{
		[SerializeField] private float m_SlopeLimit = 45f;
		[SerializeField] private float m_StepOffset = 0.3f;
		[SerializeField] private Vector3 m_Center;
		[SerializeField] private float m_Radius = 0.5f;
		[SerializeField] private float m_Height = 2f;

		public float slopeLimit
		{
			get { return m_SlopeLimit; }
			set { m_SlopeLimit = value; }
		}

		public float stepOffset
		{
			get { return m_StepOffset; }
			set { m_StepOffset = value; }
		}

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

		internal override Vector3 LocalCenter
		{
			get { return m_Center; }
		}

		internal override Vector3 LocalSize
		{
			// Gives the box around the upright capsule, for example (1, 2, 1) for the defaults,
			// whereas Unity collides against the capsule itself.
			get { return CapsuleCollider.CapsuleSize(m_Radius, m_Height, 1); }
		}
	}
}
