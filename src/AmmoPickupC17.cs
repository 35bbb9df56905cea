/*
 * Adds ammo to one weapon type when the player touches this object. If the player does not own
 * that weapon yet, the ammo is banked in PlayerPrefs under the WeaponID name instead. Start caches
 * the player and PlayerWeapons, which both touch handlers and PickUpItem rely on.
 */
using UnityEngine;

public class AmmoPickupC17 : MonoBehaviour
{
	GameObject playerGameObject;

	PlayerWeapons playerWeapons;

	[ReadOnlyAttribute]
	public WeaponID weaponID = 0;

	[HideInInspector]
	public int weaponNumber = 0;

	[ReadOnlyAttribute]
	public AudioClip pickupSound;

	[ReadOnlyAttribute]
	public AudioClip fullSound;
	
	[ReadOnlyAttribute]
	public Texture2D ammoPickupReticle = null;
	
	[ReadOnlyAttribute]
	public bool removeOnUse = true;

	[ReadOnlyAttribute]
	public int ammoToAdd = 1;
	
	void Start()
	{
		playerGameObject = Locator.Get<FPSPlayer>().gameObject;
		playerWeapons = Locator.Get<PlayerWeapons>();
	}

	public void PickUpItem()
	{
		Weapon weapon = playerWeapons[weaponID];

		if(weapon == null)
		{
			SaveAmmoForLater();
			PickAndDestroy();
			return;
		}

		// If we don't have full ammo, give it to us
		if(weapon.ammo < weapon.maxAmmo)
		{
			// Adds ammoToAdd but clamps at maxAmmo: ammo 8, max 10 and add 5 gives 10.
			if(weapon.ammo + ammoToAdd > weapon.maxAmmo)
				weapon.ammo = weapon.maxAmmo;
			else
				weapon.ammo += ammoToAdd;

			PickAndDestroy();
		}
		// else play the full clip ammo notification
		else
		{
			// A full weapon leaves the pickup in place so it can still be taken later.
			if(fullSound)
				AudioSource.PlayClipAtPoint(fullSound, transform.position, 0.75f);
		}
	}

	void SaveAmmoForLater()
	{
		// GetInt returns 0 for a missing key, so banked ammo accumulates across pickups: 3 banked
		// plus 2 stores 5.
		int savedAmmo = PlayerPrefs.GetInt(weaponID.ToString());
		
		PlayerPrefs.SetInt(weaponID.ToString(), savedAmmo + ammoToAdd);
		Debug.Log(weaponID.ToString() + " " + PlayerPrefs.GetInt(weaponID.ToString()));
	}

	void PickAndDestroy()
	{
		if(pickupSound)
			AudioSource.PlayClipAtPoint(pickupSound, transform.position, 0.75f);
		
		// When removeOnUse is false the object stays and can be collected again.
		if(removeOnUse)
			Destroy(gameObject);
	}
	
	void OnCollisionEnter(Collision o)
	{
		if(o.transform == playerGameObject.transform)
		{
			PickUpItem();
		}
	}

	void OnTriggerEnter(Collider o)
	{
		if(o.transform == playerGameObject.transform)
		{
			PickUpItem();
		}
	}

}
