// Stand-in for the Unity engine's Rigidbody: moves its transform by its velocity (and gravity) each fixed step; no solver.
namespace UnityEngine
{
	/// <summary>
	/// Step integrates by explicit Euler: gravity and forces since the last step join the velocity,
	/// drag scales it by 1 - drag × dt (0.96 for drag 2 at 0.02 s), then frozen axes are zeroed and
	/// the transform moves.
	/// </summary>
	public class Rigidbody : Component
	{
		[SerializeField] private float m_Mass = 1f;
		[SerializeField] private float m_Drag;
		[SerializeField] private float m_AngularDrag = 0.05f;
		[SerializeField] private bool m_UseGravity = true;
		[SerializeField] private bool m_IsKinematic;
		[SerializeField] private RigidbodyConstraints m_Constraints;
		private Vector3 m_Velocity;
		private Vector3 m_AngularVelocity;
		private Vector3 m_Acceleration;
		private Vector3 m_AngularAcceleration;
		private bool m_HasMoveTo;
		private Vector3 m_MoveTo;

		public float mass
		{
			get { return m_Mass; }
			set { m_Mass = value; }
		}

		public float drag
		{
			get { return m_Drag; }
			set { m_Drag = value; }
		}

		public float angularDrag
		{
			get { return m_AngularDrag; }
			set { m_AngularDrag = value; }
		}

		public bool useGravity
		{
			get { return m_UseGravity; }
			set { m_UseGravity = value; }
		}

		public bool isKinematic
		{
			get { return m_IsKinematic; }
			set { m_IsKinematic = value; }
		}

		public RigidbodyConstraints constraints
		{
			get { return m_Constraints; }
			set { m_Constraints = value; }
		}

		public Vector3 velocity
		{
			get { return m_Velocity; }
			set { m_Velocity = value; }
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (m_IsKinematic)
				return;
			// Any other mode adds nothing here, whereas Unity's ForceMode.Acceleration applies the
			// force as an acceleration regardless of mass.
			switch (mode)
			{
				case ForceMode.Force: m_Acceleration += force / m_Mass; break;
				case ForceMode.Impulse: m_Velocity += force / m_Mass; break;
				case ForceMode.VelocityChange: m_Velocity += force; break;
			}
		}

		// The linear part only: no inertia tensor, so the torque about the centre is not modelled.
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			AddForce(force);
		}

		// Torque in local axes; the inertia is taken as the mass about every axis.
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (m_IsKinematic)
				return;
			Vector3 world = transform.rotation * torque;
			switch (mode)
			{
				case ForceMode.Force: m_AngularAcceleration += world / m_Mass; break;
				case ForceMode.Impulse: m_AngularVelocity += world / m_Mass; break;
				case ForceMode.VelocityChange: m_AngularVelocity += world; break;
			}
		}

		// Takes effect in the next fixed step, as in Unity.
		public void MovePosition(Vector3 position)
		{
			m_HasMoveTo = true;
			m_MoveTo = position;
		}

		internal void Step(float dt)
		{
			if (m_HasMoveTo)
			{
				m_HasMoveTo = false;
				transform.position = m_MoveTo;
			}
			if (m_IsKinematic)
			{
				m_Acceleration = m_AngularAcceleration = Vector3.zero;
				return;
			}
			if (m_UseGravity)
				m_Acceleration += Physics.s_Gravity;
			m_Velocity = (m_Velocity + m_Acceleration * dt) * Mathf.Clamp01(1f - m_Drag * dt);
			m_AngularVelocity = (m_AngularVelocity + m_AngularAcceleration * dt) * Mathf.Clamp01(1f - m_AngularDrag * dt);
			m_Acceleration = m_AngularAcceleration = Vector3.zero;
			m_Velocity = Freeze(m_Velocity, RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ);
			m_AngularVelocity = Freeze(m_AngularVelocity, RigidbodyConstraints.FreezeRotationX, RigidbodyConstraints.FreezeRotationY, RigidbodyConstraints.FreezeRotationZ);
			transform.position += m_Velocity * dt;
			float angle = m_AngularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0f)
				transform.rotation = Quaternion.AngleAxis(angle, m_AngularVelocity.normalized) * transform.rotation;
		}

		Vector3 Freeze(Vector3 v, RigidbodyConstraints x, RigidbodyConstraints y, RigidbodyConstraints z)
		{
			if ((m_Constraints & x) != 0)
				v.x = 0f;
			if ((m_Constraints & y) != 0)
				v.y = 0f;
			if ((m_Constraints & z) != 0)
				v.z = 0f;
			return v;
		}
	}
}
