/*
 * Full-screen fade on the FPSPlayer.levelLoadFadeObj prefab. FadeAndLoadLevel fades the colour
 * out over fadeLength and then removes itself (fadeIn, at level start), or fades it in and then
 * reloads the current scene (restart and death). Timed in real time, so it also ends while paused.
 */
using System.Collections;
using UnityEngine;

public class LevelLoadFade : MonoBehaviour
{
	private Color m_Color;

	public void FadeAndLoadLevel(Color color, float fadeLength, bool fadeIn)
	{
		m_Color = color;
		StartCoroutine(Fade(fadeLength, fadeIn));
	}

	private IEnumerator Fade(float fadeLength, bool fadeIn)
	{
		float start = Time.realtimeSinceStartup;
		float t = 0f;
		while (t < 1f)
		{
			t = Mathf.Clamp01((Time.realtimeSinceStartup - start) / fadeLength);
			m_Color.a = fadeIn ? 1f - t : t;
			yield return null;
		}

		if (fadeIn)
		{
			Destroy(gameObject);
		}
		else
		{
			SceneManagement.Load(SceneManagement.Index);
		}
	}

	private void OnGUI()
	{
		GUI.color = m_Color;
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), Texture2D.whiteTexture);
	}
}
