// Stand-in for the Unity engine's Animator and AnimatorStateInfo: parameters and the current state are kept, Play/CrossFade and registered transitions switch states and call their StateMachineBehaviours; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal int m_FullPathHash;
		internal int m_ShortNameHash;

		public int fullPathHash
		{
			get { return m_FullPathHash; }
		}

		public bool IsName(string name)
		{
			int hash = Animator.StringToHash(name);
			return hash != 0 && (hash == m_FullPathHash || hash == m_ShortNameHash);
		}
	}

	public class Animator : Behaviour
	{
		class Transition
		{
			public int From;
			public string To;
			public string Bool;
			public float ExitTime;
		}

		readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
		readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
		readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
		readonly Dictionary<int, List<StateMachineBehaviour>> m_Behaviours = new Dictionary<int, List<StateMachineBehaviour>>();
		readonly List<Transition> m_Transitions = new List<Transition>();
		AnimatorStateInfo m_State;
		float m_Entered;
		Transition m_Running;

		Vector3 m_LookAtPosition;
		float m_LookAtWeight;

		public Vector3 bodyPosition { get; set; }

		public bool isInitialized
		{
			get { return m_Enabled && m_GameObject.activeInHierarchy; }
		}

		// Unity's hash of a state or parameter name: the CRC-32 of its text.
		public static int StringToHash(string name)
		{
			return (int)Crc32.Compute(System.Text.Encoding.UTF8.GetBytes(name));
		}

		public void SetFloat(string name, float value)
		{
			m_Floats[StringToHash(name)] = value;
		}

		public float GetFloat(string name)
		{
			return m_Floats.TryGetValue(StringToHash(name), out float value) ? value : 0f;
		}

		public void SetInteger(string name, int value)
		{
			m_Ints[StringToHash(name)] = value;
		}

		public int GetInteger(string name)
		{
			return m_Ints.TryGetValue(StringToHash(name), out int value) ? value : 0;
		}

		public void SetBool(string name, bool value)
		{
			m_Bools[StringToHash(name)] = value;
		}

		public bool GetBool(string name)
		{
			return m_Bools.TryGetValue(StringToHash(name), out bool value) && value;
		}

		public void SetTrigger(string name)
		{
			m_Bools[StringToHash(name)] = true;
		}

		// Where the head would turn, and how much: held only, as nothing is posed.
		public void SetLookAtPosition(Vector3 lookAtPosition)
		{
			m_LookAtPosition = lookAtPosition;
		}

		public void SetLookAtWeight(float weight)
		{
			m_LookAtWeight = weight;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return m_State;
		}

		// The target of the transition in progress, which lasts one frame; empty when there is none.
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
		{
			return m_Running == null ? new AnimatorStateInfo() : Info(m_Running.To);
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			AnimatorStateInfo next = Info(stateName);
			AnimatorStateInfo previous = m_State;
			if (next.m_FullPathHash == previous.m_FullPathHash && float.IsNegativeInfinity(normalizedTime))
				return;
			if (previous.m_FullPathHash != 0)
			{
				foreach (StateMachineBehaviour b in Behaviours(previous).ToArray())
					b.OnStateExit(this, previous, 0);
			}
			m_State = next;
			m_Entered = Time.time;
			foreach (StateMachineBehaviour b in Behaviours(next).ToArray())
				b.OnStateEnter(this, next, 0);
		}

		// The blend is not modelled: the state changes at once.
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			Play(stateName, layer, normalizedTime);
		}

		// Engine-side setup in place of a controller asset: the behaviour runs while the named state is current.
		public void AddStateBehaviour(string stateName, StateMachineBehaviour behaviour)
		{
			int hash = StringToHash(FullPath(stateName));
			if (!m_Behaviours.TryGetValue(hash, out List<StateMachineBehaviour> list))
				m_Behaviours[hash] = list = new List<StateMachineBehaviour>();
			list.Add(behaviour);
		}

		// Engine-side setup in place of a controller asset: a transition from a state (null: from any state) to another,
		// taken when the bool parameter is true (null: no condition) and the state has lasted exitTime seconds.
		public void AddTransition(string from, string to, string boolParameter, float exitTime = 0f)
		{
			m_Transitions.Add(new Transition { From = from == null ? 0 : StringToHash(FullPath(from)), To = to, Bool = boolParameter, ExitTime = exitTime });
		}

		static AnimatorStateInfo Info(string stateName)
		{
			string fullPath = FullPath(stateName);
			return new AnimatorStateInfo { m_FullPathHash = StringToHash(fullPath), m_ShortNameHash = StringToHash(fullPath.Substring(fullPath.LastIndexOf('.') + 1)) };
		}

		// States are named alone or as "Layer.State"; all live on the base layer.
		static string FullPath(string stateName)
		{
			return stateName.Contains('.') ? stateName : "Base Layer." + stateName;
		}

		List<StateMachineBehaviour> Behaviours(AnimatorStateInfo state)
		{
			return m_Behaviours.TryGetValue(state.m_FullPathHash, out List<StateMachineBehaviour> list) ? list : new List<StateMachineBehaviour>();
		}

		// A transition found in one frame ends in the next, when the Animator moves to its target.
		internal override void EngineUpdate()
		{
			Transition running = m_Running;
			m_Running = null;
			if (running != null)
				Play(running.To);
			else
				m_Running = m_Transitions.Find(t => (t.From == 0 || t.From == m_State.m_FullPathHash) && (t.Bool == null || GetBool(t.Bool)) && Time.time - m_Entered >= t.ExitTime);
			if (m_State.m_FullPathHash == 0)
				return;
			foreach (StateMachineBehaviour b in Behaviours(m_State).ToArray())
				b.OnStateUpdate(this, m_State, 0);
		}
	}
}
