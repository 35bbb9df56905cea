/*
 * Damage flash on the FPSPlayer.painFadeObj prefab: FadeIn shows the texture over the whole screen
 * in the given colour, fades it out over the given time and then removes itself.
 */
using System.Collections;
using UnityEngine;

public class PainFade : MonoBehaviour
{
	private Color m_Color;
	private Texture2D m_Texture;

	public void FadeIn(Color color, Texture2D texture, float time)
	{
		m_Color = color;
		m_Texture = texture;
		StartCoroutine(Fade(color.a, time));
	}

	private IEnumerator Fade(float alpha, float time)
	{
		float start = Time.time;
		while (Time.time < start + time)
		{
			m_Color.a = alpha * (1f - (Time.time - start) / time);
			yield return null;
		}
		Destroy(gameObject);
	}

	private void OnGUI()
	{
		GUI.color = m_Color;
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), m_Texture);
	}
}
