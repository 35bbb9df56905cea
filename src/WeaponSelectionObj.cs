// One slot (image and ammo text) of the pause screen's weapon carousel.
using UnityEngine.UI;

[System.Serializable]
public class WeaponSelectionObj
{
	public Image WeaponImg;
	public Text WeaponAmmo;
}
