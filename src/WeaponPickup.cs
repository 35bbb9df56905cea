/*
 * Gives the player the weapon this object stands for, but only when they touch it while holding no
 * weapons. An owned, unlocked weapon gets a clip of ammo, a stashed one is unlocked, and a missing
 * one is spawned through PlayerWeapons. Drop then frees a slot if one is needed, the pickup sound
 * plays, the object may be destroyed, and the weapon is selected. Start must run first, since it
 * caches the player and the PlayerWeapons used by every step.
 */
using UnityEngine;

public class WeaponPickup : MonoBehaviour
{
	GameObject playerGameObject;

	PlayerWeapons playerWeapons;

	public WeaponID weaponID = 0;
	
	public int weaponNumber = 0;

	public AudioClip pickupSound;
	
	public AudioClip fullSound;

	public Texture2D weaponPickupReticle = null;

	/// <summary>
	/// When false, the object stays after use, never adds ammo, and every weapon it unlocks is
	/// marked dropWillDupe.
	/// </summary>
	public bool removeOnUse = true;

	void Start()
	{
		playerGameObject = Locator.Get<FPSPlayer>().gameObject;
		playerWeapons = Locator.Get<PlayerWeapons>();
	}
	
	void PickUpItem()
	{
		// Read before any unlock or spawn, so that Drop compares against the weapon held at the
		// moment of the touch.
		Weapon activeWeapon = playerWeapons.activeWeapon;
		Weapon weapon = playerWeapons[weaponID];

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
		
		// Make space for the weapon by dropping something
		Drop(weapon, activeWeapon);
			
		
		// Success, remove item and clean up
		RemovePickup();
		
		playerWeapons.SelectWeapon(weapon.id);
	}

	// Unlock weapon from inventory
	void Unlock(Weapon weapon)
	{
		weapon.unlocked = true;
		// UpdateTotalWeapons recounts afterwards, so totalWeapons, which Drop and the touch
		// handlers read, matches the unlocked set.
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
			// One clip is added and clamped: ammo 25, bulletsPerClip 10 and maxAmmo 30 gives 30. A
			// weapon with a nonzero meleeSwingDelay, or any lasting pickup, gets only the full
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

		// The null check above covers touches that arrive before Start has cached the player.
		if(o.transform == playerGameObject.transform && playerWeapons.totalWeapons == 0)
		{
			PickUpItem();
		}
	}

	void OnTriggerEnter(Collider o)
	{
		if(playerGameObject == null)
			return;

		if(o.transform == playerGameObject.transform && playerWeapons.totalWeapons == 0)
		{
			PickUpItem();
		}
	}

	// Set weapon id by matching 
	[ContextMenu("Set ID")]
	void SetID()
	{
		// Compares each lowercased WeaponID name against the object's lowercased name. When
		// several names match, the last one in enum order wins.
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
