// Stand-in for the Unity engine's Physics: casts against colliders' world boxes (AABB); the fixed step moves Rigidbodies and sends contact messages.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		const int k_DefaultRaycastLayers = ~(1 << 2);
		internal static readonly Vector3 s_Gravity = new Vector3(0f, -9.81f, 0f);
		static readonly int[] s_IgnoredLayers = new int[32];
		static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = k_DefaultRaycastLayers)
		{
			return Cast(origin, direction, Vector3.zero, maxDistance, layerMask, out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = k_DefaultRaycastLayers)
		{
			return Linecast(start, end, out RaycastHit hit, layerMask);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = k_DefaultRaycastLayers)
		{
			Vector3 d = end - start;
			return Cast(start, d, Vector3.zero, d.magnitude, layerMask, out hitInfo);
		}

		// The box is swept without its orientation: each collider's box grows by the half extents and a ray is cast.
		public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, Quaternion orientation, float maxDistance, int layerMask)
		{
			return Cast(center, direction, halfExtents, maxDistance, layerMask, out hitInfo);
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore)
			{
				s_IgnoredLayers[layer1] |= 1 << layer2;
				s_IgnoredLayers[layer2] |= 1 << layer1;
			}
			else
			{
				s_IgnoredLayers[layer1] &= ~(1 << layer2);
				s_IgnoredLayers[layer2] &= ~(1 << layer1);
			}
		}

		// Nearest entry of the ray into a collider's box, grown by grow; boxes that hold the origin are not hit.
		static bool Cast(Vector3 origin, Vector3 direction, Vector3 grow, float maxDistance, int layerMask, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero)
				return false;
			bool found = false;
			foreach (Collider c in LiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Bounds b = c.bounds;
				Vector3 lo = b.min - grow, hi = b.max + grow;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int axis = -1;
				for (int i = 0; i < 3 && enter <= exit; i++)
				{
					if (dir[i] == 0f)
					{
						if (origin[i] < lo[i] || origin[i] > hi[i])
							exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (lo[i] - origin[i]) / dir[i], t2 = (hi[i] - origin[i]) / dir[i];
					if (Mathf.Min(t1, t2) > enter)
					{
						enter = Mathf.Min(t1, t2);
						axis = i;
					}
					exit = Mathf.Min(exit, Mathf.Max(t1, t2));
				}
				if (axis < 0 || enter > exit || enter < 0f || enter > maxDistance || found && enter >= hitInfo.m_Distance)
					continue;
				Vector3 normal = Vector3.zero;
				normal[axis] = dir[axis] > 0f ? -1f : 1f;
				found = true;
				hitInfo.m_Distance = enter;
				hitInfo.m_Point = b.ClosestPoint(origin + dir * enter);
				hitInfo.m_Normal = normal;
				hitInfo.m_Collider = c;
			}
			return found;
		}

		static List<Collider> LiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.Objects)
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_Components)
				{
					if (c is Collider col && col.Live)
						list.Add(col);
				}
			}
			return list;
		}

		internal static void FixedStep()
		{
			foreach (GameObject go in Engine.Objects.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					if (c is Rigidbody body && !body.m_Destroyed)
						body.Step(Time.fixedDeltaTime);
				}
			}
			List<Collider> all = LiveColliders();
			int n = all.Count;
			Bounds[] bounds = new Bounds[n];
			Rigidbody[] bodies = new Rigidbody[n];
			for (int i = 0; i < n; i++)
			{
				bounds[i] = all[i].bounds;
				bodies[i] = all[i].Body;
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < n; i++)
			{
				// A CharacterController counts as moving, so it makes contacts even with static
				// colliders, and a non-trigger pair gets OnCollision messages. Unity sends none
				// for a CharacterController hitting a static collider and calls
				// OnControllerColliderHit instead.
				bool moving = bodies[i] != null || all[i] is CharacterController;
				for (int j = i + 1; j < n; j++)
				{
					if (!moving && bodies[j] == null && !(all[j] is CharacterController))
						continue;
					if (bodies[i] != null && bodies[i] == bodies[j] || all[i].gameObject == all[j].gameObject)
						continue;
					if ((s_IgnoredLayers[all[i].gameObject.layer] & (1 << all[j].gameObject.layer)) != 0 || !bounds[i].Intersects(bounds[j]))
						continue;
					(Collider, Collider) pair = (all[i], all[j]);
					if (s_Touching.Contains((all[j], all[i])))
						pair = (all[j], all[i]);
					now.Add(pair);
				}
			}
			HashSet<(Collider, Collider)> before = s_Touching;
			s_Touching = now;
			foreach ((Collider a, Collider b) in now)
				Contact(a, b, before.Contains((a, b)) ? "Stay" : "Enter");
			foreach ((Collider a, Collider b) in before)
			{
				if (!now.Contains((a, b)) && a.Live && b.Live)
					Contact(a, b, "Exit");
			}
		}

		static void Contact(Collider a, Collider b, string phase)
		{
			if (a.isTrigger || b.isTrigger)
			{
				Deliver(a, "OnTrigger" + phase, b);
				Deliver(b, "OnTrigger" + phase, a);
				return;
			}
			Bounds ba = a.bounds, bb = b.bounds;
			Deliver(a, "OnCollision" + phase, new Collision(b, ba, bb));
			Deliver(b, "OnCollision" + phase, new Collision(a, bb, ba));
		}

		// To the MonoBehaviours of the collider's GameObject, and of its Rigidbody's when that is another one.
		static void Deliver(Collider self, string message, object arg)
		{
			if (self.m_Destroyed)
				return;
			Rigidbody body = self.Body;
			foreach (GameObject go in new[] { self.gameObject, body != null && body.gameObject != self.gameObject ? body.gameObject : null })
			{
				if (go == null)
					continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					if (c is MonoBehaviour && !c.m_Destroyed)
						Engine.CallMessage(c, message, arg);
				}
			}
		}

		internal static void Reset()
		{
			s_Touching = new HashSet<(Collider, Collider)>();
			System.Array.Clear(s_IgnoredLayers, 0, s_IgnoredLayers.Length);
		}
	}
}
