/*
 * Stops game time while a full-screen ad shows and puts back the time scale it found.
 */
using UnityEngine;

public static class GamePauseTool
{
	private static bool m_Paused;
	private static float m_TimeScale = 1f;

	public static void PauseTheGame()
	{
		if (!m_Paused)
		{
			m_TimeScale = Time.timeScale;
			m_Paused = true;
		}
		Time.timeScale = 0f;
	}

	public static void ResumeTheGame()
	{
		if (!m_Paused)
			return;

		m_Paused = false;
		Time.timeScale = m_TimeScale;
	}
}
