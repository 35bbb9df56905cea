// The older C17 ammo pickup, superseded by AmmoPickupC17: only its settings remain, for its proxy.
using UnityEngine;

public class AmmoPickup : MonoBehaviour
{
	public int weaponNumber;

	public int ammoToAdd = 1;
}
