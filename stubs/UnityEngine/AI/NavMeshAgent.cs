// Stand-in for the Unity engine's NavMeshAgent: walks straight toward its destination at its speed, turning to face it.
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		[SerializeField] private Vector3 m_Destination;
		[SerializeField] private float m_BaseOffset;
		private bool m_HasPath;
		private bool m_IsStopped;
		private Vector3 m_Velocity;
		private float m_RemainingDistance;
		private bool m_Placed;
		private float m_AppliedOffset;

		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public float speed { get; set; } = 3.5f;
		public float angularSpeed { get; set; } = 120f;
		public float acceleration { get; set; } = 8f;
		public float stoppingDistance { get; set; }
		public bool autoBraking { get; set; } = true;
		public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
		public int avoidancePriority { get; set; } = 50;
		public bool autoTraverseOffMeshLink { get; set; } = true;
		public bool autoRepath { get; set; } = true;
		public int areaMask { get; set; } = NavMesh.AllAreas;

		// Height of the transform above the agent's place on the (flat, endless) NavMesh.
		public float baseOffset
		{
			get { return m_BaseOffset; }
			set { m_BaseOffset = value; }
		}

		public Vector3 destination
		{
			get { return m_Destination; }
			set { SetDestination(value); }
		}

		public bool SetDestination(Vector3 target)
		{
			Place();
			m_Destination = target;
			m_HasPath = true;
			m_RemainingDistance = Vector3.Distance(GroundPosition, target);
			return true;
		}

		public float remainingDistance
		{
			get { return m_HasPath ? m_RemainingDistance : 0f; }
		}

		public Vector3 velocity
		{
			get { return m_Velocity; }
		}

		public bool isStopped
		{
			get { return m_IsStopped; }
			set { m_IsStopped = value; }
		}

		public void Stop()
		{
			m_IsStopped = true;
			m_Velocity = Vector3.zero;
		}

		public void Resume()
		{
			m_IsStopped = false;
		}

		// Moves the agent there and drops its path.
		public bool Warp(Vector3 newPosition)
		{
			Place();
			transform.position = newPosition + Vector3.up * m_AppliedOffset;
			m_HasPath = false;
			m_Velocity = Vector3.zero;
			return true;
		}

		public bool isOnNavMesh
		{
			// True whenever the agent is active and enabled; Unity also requires the agent to be
			// placed on a NavMesh.
			get { return isActiveAndEnabled; }
		}

		public bool hasPath
		{
			get { return m_HasPath; }
		}

		public bool pathPending
		{
			// Always false here, as SetDestination sets the path at once; in Unity it is true
			// while the path is still being computed.
			get { return false; }
		}

		Vector3 GroundPosition
		{
			get { return transform.position - Vector3.up * m_AppliedOffset; }
		}

		// The transform starts where the scene put it, already at its base offset.
		void Place()
		{
			if (m_Placed)
				return;
			m_Placed = true;
			m_AppliedOffset = m_BaseOffset;
		}

		internal override void EngineUpdate()
		{
			Place();
			Vector3 ground = GroundPosition;
			bool moved = m_AppliedOffset != m_BaseOffset;
			m_AppliedOffset = m_BaseOffset;
			m_Velocity = Vector3.zero;
			if (m_HasPath && !m_IsStopped)
			{
				Vector3 to = m_Destination - ground;
				float dist = to.magnitude;
				if (dist > stoppingDistance && dist > 0f)
				{
					Vector3 dir = to / dist;
					// The agent moves at full speed from its first frame: acceleration and
					// autoBraking are ignored here, while Unity speeds up and slows down.
					float step = Mathf.Min(speed * Time.deltaTime, dist);
					ground = step >= dist ? m_Destination : ground + dir * step;
					dist -= step;
					m_Velocity = dir * speed;
					moved = true;
					Vector3 flat = new Vector3(dir.x, 0f, dir.z);
					if (flat != Vector3.zero)
					{
						Quaternion target = Quaternion.LookRotation(flat);
						float angle = Quaternion.Angle(transform.rotation, target);
						transform.rotation = angle <= 0f ? target : Quaternion.Slerp(transform.rotation, target, Mathf.Min(1f, angularSpeed * Time.deltaTime / angle));
					}
				}
				m_RemainingDistance = dist;
			}
			if (moved)
				transform.position = ground + Vector3.up * m_AppliedOffset;
		}
	}
}
