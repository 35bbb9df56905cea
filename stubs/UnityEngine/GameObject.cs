// Stand-in for the Unity engine's GameObject: components, tag, layer, active state, Find and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal Scene m_Scene;
		Transform m_Transform;

		public string tag = "Untagged";
		/// <summary>
		/// Any int is kept here; Unity accepts only layers 0 to 31 and logs an error for others.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_Scene = SceneManager.GetActiveScene();
			m_Transform = (Transform)AddComponentInternal(typeof(Transform), false);
			Engine.Objects.Add(this);
			foreach (Type t in components)
				AddComponent(t);
		}

		// Builds an object without lifecycle calls or components; Instantiate fills it.
		internal GameObject(string name, bool bare)
		{
			this.name = name;
			m_Scene = SceneManager.GetActiveScene();
			Engine.Objects.Add(this);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Scene scene
		{
			get { return transform.root.gameObject.m_Scene; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed || !m_ActiveSelf)
					return false;
				Transform parent = m_Transform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (value == m_ActiveSelf)
				return;
			bool before = activeInHierarchy;
			m_ActiveSelf = value;
			bool after = activeInHierarchy;
			if (before != after)
				Engine.ActivationChanged(this, after);
		}

		public bool CompareTag(string t)
		{
			return tag == t;
		}

		internal Component AddComponentInternal(Type type, bool runLifecycle)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			FillSerializedFields(c);
			c.name = name;
			m_Components.Add(c);
			if (type == typeof(Transform) || type.IsSubclassOf(typeof(Transform)))
				m_Transform = (Transform)c;
			if (runLifecycle && activeInHierarchy)
				Engine.Awaken(c);
			return c;
		}

		// As Unity's serializer does, serialized strings, arrays, lists and serializable classes are never null.
		static void FillSerializedFields(object target)
		{
			foreach (System.Reflection.FieldInfo f in JsonUtility.SerializedFields(target.GetType()))
			{
				Type t = f.FieldType;
				if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(t) || t.IsValueType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || typeof(System.Collections.IDictionary).IsAssignableFrom(t))
					continue;
				if (t == typeof(string))
					f.SetValue(target, "");
				else if (t.IsArray)
					f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if ((t.IsSerializable || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && t.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(target, Activator.CreateInstance(t));
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				// A RectTransform replaces the plain Transform, as in Unity.
				if (m_Transform != null && m_Transform.GetType() == componentType)
					return m_Transform;
				Transform old = m_Transform;
				Transform rect = (Transform)AddComponentInternal(componentType, true);
				if (old != null)
				{
					rect.CopyFrom(old);
					m_Components.Remove(old);
					m_Components.Remove(rect);
					m_Components.Insert(0, rect);
				}
				return rect;
			}
			// No [RequireComponent] or [DisallowMultipleComponent] handling here: Unity adds the
			// required components first and refuses a second copy of a disallowed one.
			return AddComponentInternal(componentType, true);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (c && type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			return GetComponents(typeof(T)).Cast<T>().ToArray();
		}

		public Component[] GetComponents(Type type)
		{
			return m_Components.Where(c => c && type.IsInstanceOfType(c)).ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(type, includeInactive, found);
			return found.ToArray();
		}

		void CollectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			found.AddRange(GetComponents(type));
			foreach (Transform child in m_Transform.m_Children.ToArray())
				child.gameObject.CollectInChildren(type, includeInactive, found);
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_Transform; t != null; t = t.parent)
			{
				Component c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent(type) : null;
				if (c)
					return c;
			}
			return null;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options)
		{
			SendMessageUpwards(methodName, null, options);
		}

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			for (Transform t = m_Transform; t != null; t = t.parent)
				received |= t.gameObject.Deliver(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		bool Deliver(string methodName, object value)
		{
			if (!activeInHierarchy)
				return false;
			bool received = false;
			foreach (Component c in m_Components.ToArray())
			{
				if (c is MonoBehaviour && c)
					received |= Engine.CallMessage(c, methodName, value);
			}
			return received;
		}

		internal override void DestroyNow()
		{
			if (m_Destroyed)
				return;
			// Parents first: a parent's OnDisable and OnDestroy still find its children.
			foreach (Component c in GetComponentsInChildren<Component>(true))
			{
				if (!(c is Transform))
					Engine.DestroyComponent(c);
			}
			foreach (Transform t in GetComponentsInChildren<Transform>(true))
			{
				t.gameObject.m_Destroyed = t.m_Destroyed = true;
				Engine.Objects.Remove(t.gameObject);
			}
			if (m_Transform.parent != null)
				m_Transform.parent.m_Children.Remove(m_Transform);
		}

		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject go in Engine.Objects.ToArray())
			{
				if (go.activeInHierarchy && go.name == path[path.Length - 1] && MatchesPath(go.transform, path, name.StartsWith("/")))
					return go;
			}
			return null;
		}

		static bool MatchesPath(Transform t, string[] path, bool rooted)
		{
			for (int i = path.Length - 2; i >= 0; i--)
			{
				t = t.parent;
				if (t == null || t.name != path[i])
					return false;
			}
			return !rooted || t.parent == null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}

		/// <summary>
		/// Any string matches as a tag here; Unity throws an exception when the tag is not defined
		/// in the tag manager.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Objects.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
