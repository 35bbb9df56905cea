// Shows the player's thirst (thirstGui, written by FPSPlayer) in the GUIText on its object.
using UnityEngine;

public class ThirstText : MonoBehaviour
{
	public Color textColor = Color.white;

	[HideInInspector]
	public float thirstGui;

	private GUIText m_Text;

	private void Start()
	{
		m_Text = GetComponent<GUIText>();
	}

	private void Update()
	{
		m_Text.text = thirstGui.ToString();
	}
}
