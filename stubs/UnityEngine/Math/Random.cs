// Stand-in for the Unity engine's Random (plain math, written from the game's calls).
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random m_Rng = new System.Random();

		public static float value { get { return m_Rng.Next(0x1000001) / (float)0x1000000; } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static int Range(int min, int max)
		{
			if (min == max)
			{
				return min;
			}
			return min < max ? min + m_Rng.Next(max - min) : min - m_Rng.Next(min - max);
		}
	}
}
