/*
 * Grants one weapon type on any touch by the player. An owned, unlocked weapon gets a clip of
 * ammo, a stashed one is unlocked, and a missing one is spawned and unlocked through
 * PlayerWeapons. The pickup sound then plays, the object may be destroyed, and the weapon is
 * selected only when currentWeaponID is 0.
 */
using UnityEngine;

public class WeaponPickupC17 : MonoBehaviour
{
	GameObject playerGameObject;
	
	PlayerWeapons playerWeapons;
	
	public WeaponID weaponID = 0;
	
	[HideInInspector]
	public int weaponNumber = 0;
	
	public AudioClip pickupSound;
	
	public AudioClip fullSound;
	
	public Texture2D weaponPickupReticle = null;
	
	public bool removeOnUse = true;
	
	void Start()
	{
		playerGameObject = Locator.Get<FPSPlayer>().gameObject;
		playerWeapons = Locator.Get<PlayerWeapons>();
	}
	
	void PickUpItem()
	{
		Weapon activeWeapon = playerWeapons.activeWeapon;
		Weapon weapon = playerWeapons[weaponID];
		bool ignoreDrop = (weapon != null);
		
		// If we have the gun, give it ammo
		if(weapon && weapon.unlocked)
		{
			GiveAmmo(weapon);
		}
		
		// Is the weapon Stashed, unlock it
		if(weapon && !weapon.unlocked)
		{
			Unlock(weapon);
		}
		
		// We don't have the weapon, add it
		if(!weapon)
		{
			weapon = SpawnWeapon();
			if(!weapon)
				return;
		}
		
		// Success, remove item and clean up
		RemovePickup();

		// Selecting only when currentWeaponID is 0 keeps a pickup from switching away from a
		// weapon already in hand.
		if(playerWeapons.currentWeaponID == 0)
		{
			playerWeapons.SelectWeapon(weapon.id);
		}
	}
	
	// Unlock weapon from inventory
	void Unlock(Weapon weapon)
	{
		weapon.unlocked = true;
		// True exactly when this pickup stays after use. The recount below keeps totalWeapons in
		// step with the unlocked set.
		weapon.dropWillDupe = !removeOnUse;
		
		playerWeapons.UpdateTotalWeapons();
	}
	
	// Spawn the weapon into our inventory
	Weapon SpawnWeapon()
	{
		Weapon weapon = playerWeapons.SpawnWeapon(weaponID);
		
		if(!weapon)
			return null;
		
		Unlock(weapon);
		
		return weapon;
	}
	
	// Give our existing weapon ammo
	void GiveAmmo(Weapon weapon)
	{
		// If we don't have full ammo, give it to us
		if(weapon.ammo < weapon.maxAmmo && removeOnUse && weapon.meleeSwingDelay == 0)
		{
			// One clip is added and clamped: ammo 25, bulletsPerClip 10 and maxAmmo 30 gives 30.
			// Weapons with a nonzero meleeSwingDelay, and lasting pickups, get only the full
			// sound.
			if(weapon.ammo + weapon.bulletsPerClip > weapon.maxAmmo)
				weapon.ammo = weapon.maxAmmo;
			else
				weapon.ammo += weapon.bulletsPerClip;
		}
		// else play the full clip ammo notification
		else
		{
			if(fullSound)
				AudioSource.PlayClipAtPoint(fullSound, transform.position, 0.75f);
		}
	}
	
	// Clean up space for new weapon by dropping one
	void Drop(Weapon weapon, Weapon activeWeapon)
	{
		// Do we have the max weapons
		// and is it a weapon that takes up space?
		if(playerWeapons.totalWeapons == playerWeapons.maxWeapons+1 &&
		   weapon.addsToTotalWeaps)
		{
			// Is the drop button weapon clutching
			// or is it the weapon our pickup we're trying to pickup?
			if(activeWeapon.droppable && weapon.id != activeWeapon.id)
			{
				playerWeapons.DropWeapon(playerWeapons.currentWeaponID);
			}
			else
			{
				// Lets go through all our weapons and find one to drop
				Weapon tempWeapon = null;
				for(int i = 0; i < playerWeapons.Weapons.Count; i++)
				{
					tempWeapon = playerWeapons[i];
					if(tempWeapon.droppable &&
					   weapon.id != tempWeapon.id &&
					   tempWeapon.unlocked)
					{
						break;
					}
				}
				
				// If we found a weapon to drop, drop it
				if(tempWeapon && removeOnUse && !weapon.dropWillDupe)
				{
					playerWeapons.DropWeapon(tempWeapon.id);
				}
				// else we have stronger weapons to drop, store this gun in the back
				else if(tempWeapon)
				{
					tempWeapon.unlocked = false;
					tempWeapon.dropWillDupe = false;
					weapon.dropWillDupe = true;
				}
			}
		}
	}
	
	
	void RemovePickup()
	{
		if(pickupSound)
			AudioSource.PlayClipAtPoint(pickupSound, transform.position, 0.75f);
		
		if(removeOnUse)
			Destroy(gameObject);
	}
	
	void OnCollisionEnter(Collision o)
	{
		if(playerGameObject == null)
			return;
		
		if(o.transform == playerGameObject.transform)
		{
			PickUpItem();
		}
	}
	
	void OnTriggerEnter(Collider o)
	{
		if(playerGameObject == null)
			return;
		
		if(o.transform == playerGameObject.transform)
		{
			PickUpItem();
		}
	}
	
	// Set weapon id by matching 
	[ContextMenu("Set ID")]
	void SetID()
	{
		// Lowercased WeaponID names are matched against the lowercased object name, and the last
		// match in enum order wins.
		System.Array ids = System.Enum.GetValues(typeof(WeaponID));
		string aID = string.Empty, bID = string.Empty;
		for(int i = 0; i < ids.Length; i++)
		{
			aID = ids.GetValue(i).ToString();
			aID = aID.ToLower();
			bID = name.ToLower();
			if(bID.Contains(aID))
				weaponID = (WeaponID)ids.GetValue(i);
		}
	}
}
