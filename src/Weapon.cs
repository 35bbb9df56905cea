/*
 * The player's weapon on each child of PlayerWeapons. While the fire input (or aiFire) is held it
 * casts a ray from the main camera forward and gives what it hits the game's own damage call.
 * Guns spend a bullet per shot and, fired with an empty clip or on a reload press with the clip not
 * full, reload from ammo through the "Reload" coroutine; melee weapons (meleeSwingDelay not 0) strike
 * after the swing delay and need no ammo; unarmed never attacks.
 */
using System;
using System.Collections;
using UnityEngine;

public class Weapon : MonoBehaviour
{
	[Serializable]
	public struct Values
	{
		public float damage;
		public float fireRate;
		public float range;
		public float fov;

		public static Values operator +(Values a, Values b)
		{
			a.damage += b.damage;
			a.fireRate += b.fireRate;
			a.range += b.range;
			a.fov += b.fov;
			return a;
		}
	}

	public WeaponID id;
	public Values values;
	public Sprite mySprite;

	public bool unlocked;
	public bool startedWeapon;
	public bool droppable;
	public bool dropWillDupe;
	public bool addsToTotalWeaps;
	public bool unarmed;
	public bool canZoom;
	public bool PistolSprintAnim;

	public int ammo;
	public int maxAmmo;
	public int bulletsPerClip;
	public int bulletsLeft;
	public int bulletsToReload;
	public float reloadLastTime;
	public float meleeSwingDelay;

	public float swayAmountUnzoomed = 1f;
	public float swayAmountZoomed = 1f;

	public GameObject muzzleFlash;
	public GameObject weaponDropObj;
	public GameObject weaponMesh;

	[HideInInspector]
	public int bulletsReloaded;

	[HideInInspector]
	public float reloadLastStartTime;

	[HideInInspector]
	public bool shooting;

	[HideInInspector]
	public bool sprintState;

	[HideInInspector]
	public bool aiFire;

	private FPSPlayer m_Player;
	private float m_NextFireTime;

	// True while the last stage of a reload that is not a whole clip plays.
	public bool lastReload
	{
		get { return bulletsToReload != bulletsPerClip && Time.time < reloadLastStartTime + reloadLastTime; }
	}

	private void Start()
	{
		m_Player = Locator.Get<FPSPlayer>();
	}

	private void Update()
	{
		InputControl input = m_Player.InputComponent;
		bool fire = aiFire || input.fireHold;
		shooting = fire && !unarmed;

		if (unarmed || m_Player.IronsightsComponent.reloading)
		{
			return;
		}

		if (meleeSwingDelay == 0f && ((fire && bulletsLeft == 0) || (input.reloadPress && bulletsLeft < bulletsPerClip)) && ammo > 0)
		{
			StartCoroutine("Reload");
			return;
		}

		if (fire && Time.time >= m_NextFireTime && (bulletsLeft > 0 || meleeSwingDelay != 0f))
		{
			m_NextFireTime = Time.time + values.fireRate;
			if (meleeSwingDelay != 0f)
			{
				Invoke("Hit", meleeSwingDelay);
			}
			else
			{
				bulletsLeft--;
				Hit();
			}
		}
	}

	private void Hit()
	{
		Transform view = Camera.main.transform;
		RaycastHit hit;
		if (!Physics.Raycast(view.position, view.forward, out hit, values.range))
		{
			return;
		}

		Collider target = hit.collider;
		float damage = values.damage;
		Vector3 direction = view.forward;

		// An enemy takes the hit on its health only; a spider's charge goes off through its own attack.
		Stats stats = target.GetComponentInParent<Stats>();
		if (stats)
		{
			stats.Damage(damage, direction, hit.point);
			return;
		}
		CharacterDamage character = target.GetComponentInParent<CharacterDamage>();
		if (character)
		{
			character.ApplyDamage(damage, direction, hit.point);
		}
		TankDamaged tank = target.GetComponentInParent<TankDamaged>();
		if (tank)
		{
			tank.ApplyDamage((int)damage);
		}
		HelicopterDamage helicopter = target.GetComponentInParent<HelicopterDamage>();
		if (helicopter)
		{
			helicopter.ApplyDamage((int)damage);
		}
		FlyingObjectDamaged flyingObject = target.GetComponentInParent<FlyingObjectDamaged>();
		if (flyingObject)
		{
			flyingObject.ApplyDamage((int)damage);
		}
		BreakableObject breakable = target.GetComponentInParent<BreakableObject>();
		if (breakable)
		{
			breakable.ApplyDamage(damage);
		}
		AppleFall apple = target.GetComponentInParent<AppleFall>();
		if (apple)
		{
			apple.ApplyDamage(damage);
		}
		ExplosiveObject explosive = target.GetComponentInParent<ExplosiveObject>();
		if (explosive)
		{
			explosive.Damage(damage);
		}
		MineExplosion mine = target.GetComponentInParent<MineExplosion>();
		if (mine)
		{
			mine.ApplyDamage(damage);
		}
	}

	// Loads bulletsToReload bullets from ammo each frame until the clip is full or ammo is out.
	private IEnumerator Reload()
	{
		Ironsights ironsights = m_Player.IronsightsComponent;
		ironsights.reloading = true;
		bulletsReloaded = 0;
		while (bulletsLeft < bulletsPerClip && ammo > 0)
		{
			yield return null;
			int count = Mathf.Min(bulletsToReload, Mathf.Min(bulletsPerClip - bulletsLeft, ammo));
			bulletsLeft += count;
			ammo -= count;
			bulletsReloaded += count;
		}
		ironsights.reloading = false;
		reloadLastStartTime = Time.time;
	}
}
