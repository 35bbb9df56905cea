// Stand-in for the Unity engine's Time: frames advance only when the host runs them.
namespace UnityEngine
{
	public static class Time
	{
		static float s_FixedAccumulator;
		static float s_LevelLoadTime;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		internal static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup
		{
			// Here this is the stepped unscaled time, which stands still between frames; Unity's
			// realtimeSinceStartup reads the real clock instead.
			get { return unscaledTime; }
		}
		public static float timeSinceLevelLoad
		{
			get { return time - s_LevelLoadTime; }
		}
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = s_FixedAccumulator = s_LevelLoadTime = 0f;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledTime += step;
			deltaTime = step * timeScale;
			time += deltaTime;
			s_FixedAccumulator += deltaTime;
		}

		internal static bool TakeFixedStep()
		{
			if (s_FixedAccumulator < fixedDeltaTime || fixedDeltaTime <= 0f)
				return false;
			s_FixedAccumulator -= fixedDeltaTime;
			return true;
		}

		internal static void LevelLoaded()
		{
			s_LevelLoadTime = time;
		}
	}
}
