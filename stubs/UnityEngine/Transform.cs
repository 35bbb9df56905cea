// Stand-in for the Unity engine's Transform: local and world position, rotation and scale over a hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> m_Children = new List<Transform>();
		Transform m_Parent;
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		internal void CopyFrom(Transform other)
		{
			m_LocalPosition = other.m_LocalPosition;
			m_LocalRotation = other.m_LocalRotation;
			m_LocalScale = other.m_LocalScale;
			m_Parent = other.m_Parent;
			if (m_Parent != null)
				m_Parent.m_Children[m_Parent.m_Children.IndexOf(other)] = this;
			m_Children.AddRange(other.m_Children);
			foreach (Transform child in m_Children)
				child.m_Parent = this;
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value); }
		}

		public Transform root
		{
			get { return m_Parent == null ? this : m_Parent.root; }
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return m_Children.ToArray().GetEnumerator();
		}

		public Transform Find(string n)
		{
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				current = current.m_Children.Find(c => c.name == part);
				if (current == null)
					return null;
			}
			return current;
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_Parent)
				return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (m_Parent != null)
				m_Parent.m_Children.Remove(this);
			m_Parent = p;
			if (p != null)
				p.m_Children.Add(this);
			else
				gameObject.m_Scene = SceneManagement.SceneManager.GetActiveScene();
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (!m_Destroyed && wasActive != gameObject.activeInHierarchy)
				Engine.ActivationChanged(gameObject, !wasActive);
		}

		static float Div(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 lossyScale
		{
			get
			{
				if (m_Parent == null)
					return m_LocalScale;
				Vector3 ps = m_Parent.lossyScale;
				// Scales multiply axis by axis and rotation is ignored: a parent of (2,1,1) gives
				// a child of (1,3,1) a lossyScale of (2,3,1) at any rotation. In Unity the child,
				// turned 90 degrees about z, would get about (1,6,1).
				return new Vector3(ps.x * m_LocalScale.x, ps.y * m_LocalScale.y, ps.z * m_LocalScale.z);
			}
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			// The point is scaled, rotated and offset once, using the world values; Unity
			// multiplies each level's matrix, so results differ where a rotated level sits under a
			// non-uniform scale.
			return position + rotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}

		public void Rotate(Vector3 eulers)
		{
			m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero)
				rotation = Quaternion.LookRotation(dir);
		}
	}
}
