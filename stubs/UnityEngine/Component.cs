// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: lifecycle, coroutines, Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public override string name
		{
			get { return m_GameObject != null ? m_GameObject.name : base.name; }
			set
			{
				if (m_GameObject != null)
					m_GameObject.name = value;
				base.name = value;
			}
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		public bool CompareTag(string t)
		{
			return m_GameObject.CompareTag(t);
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return m_GameObject.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}

		public Component[] GetComponents(Type type)
		{
			return m_GameObject.GetComponents(type);
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return m_GameObject.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return m_GameObject.GetComponentInParent<T>();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_GameObject.SendMessage(methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			m_GameObject.SendMessage(methodName, null, options);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options)
		{
			m_GameObject.SendMessageUpwards(methodName, null, options);
		}

		internal override void DestroyNow()
		{
			if (m_Destroyed)
				return;
			// Destroying a Transform destroys its whole GameObject in this stub; Unity refuses and
			// logs an error instead.
			if (this is Transform)
			{
				m_GameObject.DestroyNow();
				return;
			}
			Engine.DestroyComponent(this);
		}

		// Engine parts (animators, agents, physics bodies) step here each frame while enabled.
		internal virtual void EngineUpdate()
		{
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (value == m_Enabled)
					return;
				m_Enabled = value;
				if (m_GameObject != null && m_GameObject.activeInHierarchy && !m_Destroyed)
					Engine.EnabledChanged(this, value);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return m_Enabled && m_GameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_Live;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = (IEnumerator)Engine.CallMethod(this, methodName, value, out bool found);
			if (!found)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Engine.StopCoroutines(this, c => c.m_Routine == routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Engine.StopCoroutines(this, c => c == routine);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, c => c.m_MethodName == methodName);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this, c => true);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Invokes.Add(new Engine.PendingInvoke { Owner = this, Method = methodName, Time = Time.time + time });
		}

		public void CancelInvoke()
		{
			Engine.Invokes.RemoveAll(i => i.Owner == this);
		}
	}
}
