// Stand-in for the Unity engine's legacy Animation, AnimationState, AnimationClip and PlayMode: clips are held by name and their time runs while they play; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode
	{
		StopSameLayer = 0
	}

	public class AnimationClip : Object
	{
		// Unity works the length out from the clip's curves; here whoever builds the clip sets it.
		public float length { get; set; }
	}

	[System.Serializable]
	public class AnimationState
	{
		internal AnimationClip m_Clip;
		internal bool m_Playing;
		internal float m_Time;

		public float speed { get; set; } = 1f;

		public float normalizedTime
		{
			get { return m_Clip.length > 0f ? m_Time / m_Clip.length : 0f; }
			set { m_Time = value * m_Clip.length; }
		}

		public static implicit operator bool(AnimationState state)
		{
			return state != null;
		}
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get { return m_States.TryGetValue(name, out AnimationState state) ? state : null; }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			m_States[newName] = new AnimationState { m_Clip = clip };
		}

		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState other in m_States.Values)
			{
				if (other != state)
					other.m_Playing = false;
			}
			state.m_Playing = true;
			return true;
		}

		// The blend is not modelled: the clip plays at once and the others stop.
		public void CrossFade(string animation, float fadeLength = 0.3f)
		{
			Play(animation);
		}

		public void Rewind(string name)
		{
			AnimationState state = this[name];
			if (state != null)
				state.m_Time = 0f;
		}

		// A clip plays once: at its end (or its start, playing backwards) it stops and rewinds.
		internal override void EngineUpdate()
		{
			foreach (AnimationState state in m_States.Values)
			{
				if (!state.m_Playing)
					continue;
				state.m_Time += Time.deltaTime * state.speed;
				if (state.m_Time >= state.m_Clip.length || state.m_Time <= 0f && state.speed < 0f)
				{
					state.m_Playing = false;
					state.m_Time = 0f;
				}
			}
		}
	}
}
