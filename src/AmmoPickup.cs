// The older ammo pickup: PickUpItem adds ammoToAdd to the player's weapon in slot weaponNumber, up to its maxAmmo, and uses it up.
using UnityEngine;

public class AmmoPickup : MonoBehaviour
{
	public int weaponNumber;

	public int ammoToAdd = 1;

	public void PickUpItem()
	{
		Weapon weapon = Locator.Get<PlayerWeapons>()[weaponNumber];
		weapon.ammo = Mathf.Min(weapon.ammo + ammoToAdd, weapon.maxAmmo);
		Destroy(gameObject);
	}
}
