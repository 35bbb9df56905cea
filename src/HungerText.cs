// Shows the player's hunger (hungerGui, written by FPSPlayer) in the GUIText on its object.
using UnityEngine;

public class HungerText : MonoBehaviour
{
	public Color textColor = Color.white;

	[HideInInspector]
	public float hungerGui;

	private GUIText m_Text;

	private void Start()
	{
		m_Text = GetComponent<GUIText>();
	}

	private void Update()
	{
		m_Text.text = hungerGui.ToString();
	}
}
