/*
 * On-screen frame-rate counter, counted over half-second windows of real time; switched on and off
 * by the settings popup, it starts a fresh window each time it is switched on.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	[SerializeField] private GUIStyle style = new GUIStyle();

	private float m_Fps;
	private int m_Frames;
	private float m_WindowStart;

	private void OnEnable()
	{
		m_Frames = 0;
		m_WindowStart = Time.realtimeSinceStartup;
	}

	private void Update()
	{
		m_Frames++;
		float elapsed = Time.realtimeSinceStartup - m_WindowStart;
		if (elapsed >= 0.5f)
		{
			m_Fps = m_Frames / elapsed;
			m_Frames = 0;
			m_WindowStart = Time.realtimeSinceStartup;
		}
	}

	private void OnGUI()
	{
		GUI.Label(new Rect(10f, 10f, 200f, 30f), string.Format("{0:0.} FPS", m_Fps), style);
	}
}
