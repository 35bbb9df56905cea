/*
 * Holds the single instance that sets the stamina slider to current divided by max.
 */
using UnityEngine;

public class FPSUI : MonoBehaviour
{
	public static FPSUI instance;

	public UnityEngine.UI.Slider StaminaBar;

	void Awake()
	{
		instance = this;
	}

	public void SetStamina(float Current, float Max)
	{
		StaminaBar.value = Current/Max;
	}
}
