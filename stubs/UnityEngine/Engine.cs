// Stand-in for the Unity player's internals: the object list, lifecycle messages by reflection, coroutines,
// Invoke, deferred Destroy and the frame loop that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class PendingInvoke
		{
			public MonoBehaviour Owner;
			public string Method;
			public float Time;
		}

		class PendingDestroy
		{
			public Object Target;
			public float Time;
		}

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<PendingInvoke> Invokes = new List<PendingInvoke>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Reset()
		{
			foreach (GameObject go in Objects.ToArray())
				go.DestroyNow();
			Objects.Clear();
			Invokes.Clear();
			Coroutines.Clear();
			s_Destroys.Clear();
		}

		// Finds a method by name on the type or its bases, private ones included.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out MethodInfo found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					.OrderBy(m => m.GetParameters().Length).FirstOrDefault();
				if (found != null)
					break;
			}
			s_Methods[(type, name)] = found;
			return found;
		}

		internal static object CallMethod(Component target, string name, object value, out bool found)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			found = m != null;
			if (m == null)
				return null;
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static bool CallMessage(Component target, string name, object value = null)
		{
			CallMethod(target, name, value, out bool found);
			return found;
		}

		// Awake once, then OnEnable when the behaviour is enabled on an active object and not yet live.
		internal static void Awaken(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || !mb)
				return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				CallMessage(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_Live && mb && mb.gameObject.activeInHierarchy)
			{
				mb.m_Live = true;
				CallMessage(mb, "OnEnable");
			}
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_Live)
				return;
			mb.m_Live = false;
			CallMessage(mb, "OnDisable");
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			foreach (Component c in go.GetComponentsInChildren<Component>(true).ToArray())
			{
				if (!(c is MonoBehaviour mb) || !mb || mb.gameObject.activeInHierarchy != active)
					continue;
				if (active)
					Awaken(mb);
				else
				{
					StopCoroutines(mb, co => true);
					Disable(mb);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b, bool enabled)
		{
			if (!(b is MonoBehaviour mb))
				return;
			if (enabled)
				Awaken(mb);
			else
				Disable(mb);
		}

		internal static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb && mb.m_Awoken)
			{
				StopCoroutines(mb, co => true);
				Disable(mb);
				CallMessage(mb, "OnDestroy");
			}
			c.m_Destroyed = true;
			c.m_GameObject.m_Components.Remove(c);
			Invokes.RemoveAll(i => i.Owner == c);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			s_Destroys.Add(new PendingDestroy { Target = obj, Time = UnityEngine.Time.time + delay });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			// Unlike Unity, which logs an error when a coroutine is started on an inactive object,
			// this gives back a coroutine already marked done and logs nothing.
			if (routine == null || !owner || !owner.gameObject.activeInHierarchy)
			{
				co.m_Done = true;
				return co;
			}
			Coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine co in Coroutines.Where(c => c.m_Owner == owner && match(c)).ToArray())
				Finish(co);
		}

		static void Finish(Coroutine co)
		{
			co.m_Done = true;
			Coroutines.Remove(co);
		}

		// Runs a coroutine up to its next yield and decides what it waits for.
		static void Step(Coroutine co)
		{
			bool more;
			try
			{
				more = co.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more || co.m_Done)
			{
				Finish(co);
				return;
			}
			object y = co.m_Routine.Current;
			co.m_Wait = y;
			co.m_YieldFrame = UnityEngine.Time.frameCount;
			if (y is WaitForSeconds w)
				co.m_ResumeAt = UnityEngine.Time.time + w.m_Seconds;
			else if (y is IEnumerator nested && !(y is CustomYieldInstruction))
				co.m_Wait = StartCoroutine(co.m_Owner, nested, null);
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object y = co.m_Wait;
			if (y is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame)
				return false;
			if (y is WaitForSeconds)
				return UnityEngine.Time.time >= co.m_ResumeAt;
			if (y is Coroutine nested)
				return nested.m_Done;
			if (y is CustomYieldInstruction custom)
				return !custom.keepWaiting;
			if (y is AsyncOperation op)
				return op.isDone;
			return true;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in Coroutines.ToArray())
			{
				if (co.m_Done || !endOfFrame && co.m_YieldFrame == UnityEngine.Time.frameCount)
					continue;
				if (Ready(co, endOfFrame))
					Step(co);
			}
		}

		static IEnumerable<MonoBehaviour> ActiveBehaviours()
		{
			foreach (GameObject go in Objects.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					if (c is MonoBehaviour mb && mb.m_Enabled && mb && mb.gameObject.activeInHierarchy)
						yield return mb;
				}
			}
		}

		// Per-frame messages go only to behaviours whose Start has run.
		static void CallStarted(string message)
		{
			foreach (MonoBehaviour mb in ActiveBehaviours())
			{
				if (mb.m_Started)
					CallMessage(mb, message);
			}
		}

		internal static void Broadcast(string message, object value = null)
		{
			foreach (MonoBehaviour mb in ActiveBehaviours())
				CallMessage(mb, message, value);
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in ActiveBehaviours())
			{
				if (!mb.m_Started && mb.m_Awoken)
				{
					mb.m_Started = true;
					if (CallMethod(mb, "Start", null, out bool found) is IEnumerator routine)
						StartCoroutine(mb, routine, null);
				}
			}
		}

		// One frame of the player loop: Start, FixedUpdate and physics, Invoke, Update, coroutines,
		// engine components, LateUpdate, OnGUI, end-of-frame coroutines, Destroy and scene loads.
		internal static void Frame(float step)
		{
			UnityEngine.Time.Advance(step);
			Input.NextFrame();
			RunStarts();
			while (UnityEngine.Time.TakeFixedStep())
			{
				CallStarted("FixedUpdate");
				Physics.FixedStep();
			}
			foreach (PendingInvoke i in Invokes.Where(i => i.Time <= UnityEngine.Time.time).ToArray())
			{
				Invokes.Remove(i);
				if (i.Owner)
					CallMessage(i.Owner, i.Method);
			}
			CallStarted("Update");
			ResumeCoroutines(false);
			foreach (GameObject go in Objects.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					if (!(c is MonoBehaviour) && (!(c is Behaviour b) || b.m_Enabled))
						c.EngineUpdate();
				}
			}
			CallStarted("LateUpdate");
			// OnGUI runs once a frame here; Unity calls it at least twice a frame, for the layout
			// and repaint events, and again for each input event.
			CallStarted("OnGUI");
			ResumeCoroutines(true);
			foreach (PendingDestroy d in s_Destroys.Where(d => d.Time <= UnityEngine.Time.time).ToArray())
			{
				s_Destroys.Remove(d);
				if (d.Target)
					d.Target.DestroyNow();
			}
			SceneManagement.SceneManager.ProcessPendingLoads();
		}
	}
}
