// Stand-in for the Unity engine's AudioSource and AudioRolloffMode: settings are held and a clip counts as playing for its length; nothing is heard.
namespace UnityEngine
{
	public enum AudioRolloffMode
	{
		Logarithmic = 0,
		Linear = 1,
		Custom = 2
	}

	public class AudioSource : Behaviour
	{
		bool m_Playing;
		bool m_Paused;
		float m_Time;
		float m_OneShotLeft;
		float m_LastTick;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool bypassEffects { get; set; }
		public bool bypassListenerEffects { get; set; }
		public bool bypassReverbZones { get; set; }
		public bool playOnAwake { get; set; } = true;
		public int priority { get; set; } = 128;
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public float spatialBlend { get; set; }
		public float reverbZoneMix { get; set; } = 1f;
		public float dopplerLevel { get; set; } = 1f;
		public AudioRolloffMode rolloffMode { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public float spread { get; set; }

		public bool isPlaying
		{
			get { return (m_Playing || m_OneShotLeft > 0f) && m_Enabled && m_GameObject.activeInHierarchy; }
		}

		// Starts the clip from its beginning, or resumes it after Pause.
		public void Play()
		{
			if (clip == null)
				return;
			if (!m_Paused)
				m_Time = 0f;
			m_Paused = false;
			m_Playing = true;
			m_LastTick = Time.unscaledTime;
		}

		public void Pause()
		{
			m_Paused = m_Playing;
			m_Playing = false;
		}

		public void Stop()
		{
			m_Playing = m_Paused = false;
			m_Time = m_OneShotLeft = 0f;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (clip == null)
				return;
			m_OneShotLeft = Mathf.Max(m_OneShotLeft, clip.length);
			m_LastTick = Time.unscaledTime;
		}

		// Plays the clip from a temporary object at the point, destroyed when the clip has played.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.spatialBlend = 1f;
			source.volume = volume;
			source.Play();
			Destroy(go, clip != null ? clip.length * (Time.timeScale < 0.01f ? 0.01f : Time.timeScale) : 0f);
		}

		// Sound runs in real time at the source's pitch.
		internal override void EngineUpdate()
		{
			float step = (Time.unscaledTime - m_LastTick) * Mathf.Abs(pitch);
			m_LastTick = Time.unscaledTime;
			m_OneShotLeft = Mathf.Max(0f, m_OneShotLeft - step);
			if (!m_Playing)
				return;
			m_Time += step;
			float length = clip != null ? clip.length : 0f;
			if (m_Time < length)
				return;
			if (loop && length > 0f)
				m_Time %= length;
			else
				Stop();
		}
	}
}
