/*
 * Holds an inspector-assigned array of button objects and has no behaviour.
 */
using UnityEngine;

public class ToggleUIButton : MonoBehaviour {

	public GameObject[] m_Buttons;
}
