/*
 * Shows the gold sprite when the difficulty highlight is at least m_StarIndex, otherwise grey,
 * checked on each enable. A highlight of 2 lights stars 0 through 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarHandleScript : MonoBehaviour {

	public int m_StarIndex;
	public Sprite m_GreyStar;
	public Sprite m_GoldStar;
	Image m_ThisStar;

	// Use this for initialization
	void Awake () {
		m_ThisStar = GetComponent<Image>();
	}

	void OnEnable()
	{
		if( DynamicDifficultyManager.Instance.GetDifficultyHighlight() >= m_StarIndex )
		{
			m_ThisStar.sprite = m_GoldStar;
		}
		else
		{
			m_ThisStar.sprite = m_GreyStar;
		}
	}
}
