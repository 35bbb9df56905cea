/*
 * Fades every listed Text and Image to transparent, then deactivates this object. FadeOut sets
 * bFadingOut and starts the coroutine. Each frame the coroutine rewrites only the alpha channel
 * and keeps the existing RGB.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class TextOrImageFader : MonoBehaviour {

	public float FadeSpeed;

    public Text[] m_Texts;
    public Image[] m_Images;

    [HideInInspector]
    public bool bFadingOut;

    public void FadeOut()
    {
        bFadingOut = true;
        StartCoroutine(FadeOutCoroutine());
    }
    IEnumerator FadeOutCoroutine (){
		// Alpha always starts at 1, whatever the current alpha is. With FadeSpeed 2 the fade takes
		// about 0.5 s. FadeSpeed must be positive, or Alpha never reaches 0 and the object stays
		// active.
		float Alpha = 1.0f;

		while (true)
        {
			Alpha = Mathf.Max(0, Alpha - (Time.deltaTime * FadeSpeed));

            for (int i = 0; i < m_Images.Length; i++)
            {
                m_Images[i].color = new Color(m_Images[i].color.r, m_Images[i].color.g, m_Images[i].color.b, Alpha);
            }

            for (int i = 0; i < m_Texts.Length; i++)
            {
                m_Texts[i].color = new Color(m_Texts[i].color.r, m_Texts[i].color.g, m_Texts[i].color.b, Alpha);
            }

            if (Alpha <= 0)
            {
                break;
            }

            yield return new WaitForEndOfFrame();
		}

		gameObject.SetActive(false);
	}
}
