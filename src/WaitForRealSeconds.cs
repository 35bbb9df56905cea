// Waits the given seconds of real time, so it runs out while the game is paused (timeScale 0).
using UnityEngine;

public class WaitForRealSeconds : CustomYieldInstruction
{
	private float m_EndTime;

	public WaitForRealSeconds(float seconds)
	{
		m_EndTime = Time.realtimeSinceStartup + seconds;
	}

	public override bool keepWaiting
	{
		get { return Time.realtimeSinceStartup < m_EndTime; }
	}
}
