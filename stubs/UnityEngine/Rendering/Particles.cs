// Stand-in for the Unity engine's ParticleSystem and the legacy ParticleEmitter: they count particles and their lifetimes; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	// Runs from creation (play on awake, looping); after Stop its last particles live out their lifetime.
	public class ParticleSystem : Component
	{
		const float k_StartLifetime = 5f;
		bool m_Playing = true;
		float m_StoppedAt;

		public void Play()
		{
			m_Playing = true;
		}

		public void Stop()
		{
			if (m_Playing)
				m_StoppedAt = Time.time;
			m_Playing = false;
		}

		public bool IsAlive()
		{
			return m_Playing || Time.time < m_StoppedAt + k_StartLifetime;
		}
	}

	// Emits between minEmission and maxEmission particles a second while emit is on, each living minEnergy to maxEnergy seconds (Unity's defaults).
	public class ParticleEmitter : Component
	{
		float m_MinEmission = 50f;
		float m_MaxEmission = 50f;
		float m_MinEnergy = 3f;
		float m_MaxEnergy = 3f;
		float m_Due;
		List<float> m_DeathTimes = new List<float>();

		public bool emit { get; set; } = true;

		public int particleCount
		{
			get
			{
				m_DeathTimes.RemoveAll(t => t <= Time.time);
				return m_DeathTimes.Count;
			}
		}

		// One burst of between minEmission and maxEmission particles.
		public void Emit()
		{
			Add(Mathf.RoundToInt(Random.Range(m_MinEmission, m_MaxEmission)));
		}

		void Add(int count)
		{
			for (int i = 0; i < count; i++)
				m_DeathTimes.Add(Time.time + Random.Range(m_MinEnergy, m_MaxEnergy));
		}

		internal override void EngineUpdate()
		{
			if (!emit)
				return;
			m_Due += Time.deltaTime * Random.Range(m_MinEmission, m_MaxEmission);
			Add((int)m_Due);
			m_Due -= (int)m_Due;
		}
	}
}
