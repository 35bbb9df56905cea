/*
 * Keeps the player's list of Weapon instances and decides which one is shown. Awake fills the
 * list, with only Unarmed in the tutorial and otherwise the settings' starting or saved-unlocked
 * weapons. Each frame Update turns InputControl presses into DropWeapon,
 * SwitchToNext/SwitchToPrevious or SelectWeapon by slot index. Every selection runs a coroutine
 * that prepares and hides the old weapon, then activates the new one and points Ironsights,
 * FPSPlayer and CameraKick at it. Update converts the timestamps switchTime and sprintSwitchTime
 * into the switching and sprintSwitching flags, which block further input. The second AudioSource
 * on this object is paused while timeScale is zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// LateUpdate moves this object to the main camera's position, and SpawnWeapon(WeaponID) and
/// SpawnInitialWeapons parent weapon instances to it.
/// </summary>
public class PlayerWeapons : MonoBehaviour
{
	[HideInInspector]
	public Weapon activeWeapon;

	[HideInInspector]
	public int totalWeapons;

	[HideInInspector]
	public WeaponID currentWeaponID;

	public AudioClip changesnd;

	[SerializeField]
	[FormerlySerializedAs("prefabManager")]
	private PlayerWeaponSettings settings;

	[HideInInspector]
	public GameObject playerObj;

	[HideInInspector]
	public GameObject cameraObj;

	[HideInInspector]
	public GameObject weaponObj;

	private InputControl InputComponent;

	private FPSRigidBodyWalker FPSWalkerComponent;

	private FPSPlayer FPSPlayerComponent;

	private Ironsights IronsightsComponent;

	private CameraKick CameraKickComponent;

	private Transform mainCamTransform;

	/// <summary>
	/// Weapon that DropWeapon falls back to when the last counted weapon is dropped, if it is
	/// unlocked and hit points are above 1.
	/// </summary>
	private WeaponID backupWeaponID = WeaponID.Machete;

	[HideInInspector]
	public Color waterMuzzleFlashColor;

	[HideInInspector]
	public float switchTime;

	[HideInInspector]
	public float sprintSwitchTime;

	[HideInInspector]
	public bool switching;

	[HideInInspector]
	public bool sprintSwitching;

	/// <summary>
	/// SpawnInitialWeapons adds one for each droppable weapon it spawns.
	/// </summary>
	public int maxWeapons = 10;

	[SerializeField]
	[ReadOnly]
	public List<Weapon> weapons = new List<Weapon>();

	private bool proneMove;

	/// <summary>
	/// Becomes true once, the first gated Update after hit points drop below 1; it then changes
	/// drop force and makes DropWeapon fall back to slot 0.
	/// </summary>
	private bool deadDropped;

	private bool audioPaused;

	/// <summary>
	/// Index 1 is the only source used, so the object needs at least two AudioSources.
	/// </summary>
	private AudioSource[] aSources;

	public int Count
	{
		get
		{
			return weapons.Count;
		}
	}

	public int CurrentWeaponIndex
	{
		get
		{
			// Gives -1 when activeWeapon is not in the list.
			return weapons.IndexOf(this.activeWeapon);
		}
	}

	public PlayerWeaponSettings Settings
	{
		get
		{
			return this.settings;
		}
	}

	public WeaponID[] UnlockableIDs
	{
		get
		{
			return this.settings.Unlockables;
		}
	}

	public Weapon[] Persistent
	{
		get
		{
			return this.settings.Weapons;
		}
	}

	public List<Weapon> Weapons
	{
		get
		{
			return this.weapons;
		}
	}

	public Weapon this[int i]
	{
		get
		{
			return this.weapons[i];
		}
	}

	public Weapon this[WeaponID id]
	{
		get
		{
			// Linear search returning the first match, or null when no weapon has the id.
			for (int i = 0; i < this.weapons.Count; i++)
			{
				if (this.weapons[i].id == id)
				{
					return this.weapons[i];
				}
			}
			return null;
		}
	}

	private void Awake()
	{
		// Tutorial scenes get only Unarmed; other scenes spawn the settings weapons and reset the
		// ammo prefs.
		Locator.Add<PlayerWeapons>(this, true);
		if (SceneManagement.IsTutorial)
		{
			this.SpawnWeapon(WeaponID.Unarmed);
		}
		else
		{
			this.SpawnInitialWeapons();
			this.SetAmmoPrefs();
		}
	}

	private void Start()
	{
		this.mainCamTransform = Camera.main.transform;
		// playerObj must be assigned before Start, since every player component comes from it.
		this.InputComponent = this.playerObj.GetComponent<InputControl>();
		this.FPSWalkerComponent = this.playerObj.GetComponent<FPSRigidBodyWalker>();
		this.FPSPlayerComponent = this.playerObj.GetComponent<FPSPlayer>();
		this.IronsightsComponent = this.playerObj.GetComponent<Ironsights>();
		this.CameraKickComponent = this.mainCamTransform.GetComponent<CameraKick>();
		// Within the first 2 s of a level the selection coroutine never yields, so Unarmed is
		// fully active before Start returns.
		this.activeWeapon = this[WeaponID.Unarmed];
		this.SelectWeapon(WeaponID.Unarmed);
		this.AddWeaponNamesToTimeManager();
		this.UpdateTotalWeapons();
		this.aSources = base.transform.GetComponents<AudioSource>();
	}

	private void Update()
	{
		// Input is read only after 2 s, when not mid-switch, not holding an object or zoom, not
		// sprinting while airborne, and not shooting unless dead.
		if (Time.timeSinceLevelLoad > 2f && (this.FPSWalkerComponent.grounded || !this.FPSWalkerComponent.sprintActive) && !this.switching && (!this.activeWeapon.shooting || this.FPSPlayerComponent.hitPoints < 1f) && !this.FPSWalkerComponent.holdingObject && !this.sprintSwitching && !this.InputComponent.zoomHold)
		{
			if ((this.InputComponent.dropPress || this.InputComponent.xboxDpadDownPress) && this.currentWeaponID != WeaponID.Unarmed && !this.FPSWalkerComponent.sprintActive && this.activeWeapon.droppable && !this.activeWeapon.dropWillDupe)
			{
				this.DropWeapon(this.currentWeaponID);
			}
			// Death only marks the active weapon droppable and hides its muzzle flash; the drop
			// itself still needs the drop press.
			if (this.FPSPlayerComponent.hitPoints < 1f && !this.deadDropped)
			{
				this.activeWeapon.droppable = true;
				if (this.activeWeapon.muzzleFlash)
				{
					this.activeWeapon.muzzleFlash.GetComponent<Renderer>().enabled = false;
				}
				this.deadDropped = true;
			}
			if (this.InputComponent.xboxDpadLeftPress)
			{
				this.SwitchToPrevious();
			}
			else if (this.InputComponent.xboxDpadRightPress)
			{
				this.SwitchToNext();
			}
			// Holster selects index 0, and key N selects index N only when the list has more than
			// N entries; with 4 weapons key 3 works and key 4 is ignored. Only the first pressed
			// key in the chain acts.
			if (this.InputComponent.holsterPress)
			{
				if (this.CurrentWeaponIndex != 0)
				{
					this.SelectWeapon(0);
				}
			}
			else if (this.InputComponent.selectWeap1Press && this.weapons.Count - 1 > 0)
			{
				if (this.CurrentWeaponIndex != 1)
				{
					this.SelectWeapon(1);
				}
			}
			else if (this.InputComponent.selectWeap2Press && this.weapons.Count - 1 > 1)
			{
				if (this.CurrentWeaponIndex != 2)
				{
					this.SelectWeapon(2);
				}
			}
			else if (this.InputComponent.selectWeap3Press && this.weapons.Count - 1 > 2)
			{
				if (this.CurrentWeaponIndex != 3)
				{
					this.SelectWeapon(3);
				}
			}
			else if (this.InputComponent.selectWeap4Press && this.weapons.Count - 1 > 3)
			{
				if (this.CurrentWeaponIndex != 4)
				{
					this.SelectWeapon(4);
				}
			}
			else if (this.InputComponent.selectWeap5Press && this.weapons.Count - 1 > 4)
			{
				if (this.CurrentWeaponIndex != 5)
				{
					this.SelectWeapon(5);
				}
			}
			else if (this.InputComponent.selectWeap6Press && this.weapons.Count - 1 > 5)
			{
				if (this.CurrentWeaponIndex != 6)
				{
					this.SelectWeapon(6);
				}
			}
			else if (this.InputComponent.selectWeap7Press && this.weapons.Count - 1 > 6)
			{
				if (this.CurrentWeaponIndex != 7)
				{
					this.SelectWeapon(7);
				}
			}
			else if (this.InputComponent.selectWeap8Press && this.weapons.Count - 1 > 7)
			{
				if (this.CurrentWeaponIndex != 8)
				{
					this.SelectWeapon(8);
				}
			}
			else if (this.InputComponent.selectWeap9Press && this.weapons.Count - 1 > 8 && this.CurrentWeaponIndex != 9)
			{
				this.SelectWeapon(9);
			}
		}
		// For a switch at t = 10 the flag stays true until about t = 10.87.
		if (this.switchTime + 0.87f > Time.time)
		{
			this.switching = true;
		}
		else
		{
			this.switching = false;
		}
		if (this.sprintSwitchTime + 0.44f > Time.time)
		{
			this.sprintSwitching = true;
		}
		else
		{
			this.sprintSwitching = false;
		}
		// aSources[1] is paused while timeScale is zero and played again on the first frame it is
		// positive.
		if (Time.timeScale > 0f)
		{
			if (this.audioPaused)
			{
				this.aSources[1].Play();
				this.audioPaused = false;
				return;
			}
		}
		else if (!this.audioPaused && this.aSources[1].isPlaying)
		{
			this.aSources[1].Pause();
			this.audioPaused = true;
		}
	}

	private void LateUpdate()
	{
		base.transform.position = this.mainCamTransform.position;
	}

	/// <summary>
	/// Steps the index with IndexUtility.Add at most Count times, stopping at the first unlocked
	/// weapon; if none is found the last stepped index is still selected.
	/// </summary>
	public void SwitchToNext()
	{
		if (this.Count == 1)
		{
			return;
		}
		int index = this.weapons.IndexOf(this.activeWeapon);
		for (int i = 0; i < this.Count; i++)
		{
			index = IndexUtility.Add<Weapon>(index, this.weapons);
			if (this[index].unlocked)
			{
				break;
			}
		}
		this.SelectWeapon(index);
	}

	/// <summary>
	/// Mirror of SwitchToNext, stepping with IndexUtility.Remove.
	/// </summary>
	public void SwitchToPrevious()
	{
		if (this.Count == 1)
		{
			return;
		}
		int index = this.weapons.IndexOf(this.activeWeapon);
		for (int i = 0; i < this.Count; i++)
		{
			index = IndexUtility.Remove<Weapon>(index, this.weapons);
			if (this[index].unlocked)
			{
				break;
			}
		}
		this.SelectWeapon(index);
	}

	/// <summary>
	/// Locks the weapon so cycling skips it, throws its drop object and may pick a fallback weapon.
	/// </summary>
	public void DropWeapon(WeaponID id)
	{
		this[id].unlocked = false;
		this.aSources[1].Stop();
		float throwForce;
		// Throw impulse while alive is 8 moving forward, 2 moving back and 4 standing; after death
		// it is 4 forward and 2 otherwise.
		if (!this.deadDropped)
		{
			if (this.FPSWalkerComponent.inputY > 0f)
			{
				throwForce = 8f;
			}
			else if (this.FPSWalkerComponent.inputY < 0f)
			{
				throwForce = 2f;
			}
			else
			{
				throwForce = 4f;
			}
		}
		else if (this.FPSWalkerComponent.inputY > 0f)
		{
			throwForce = 4f;
		}
		else
		{
			throwForce = 2f;
		}
		this.UpdateTotalWeapons();
		if (this[id].weaponDropObj)
		{
			// Spawns 0.25 ahead of and 0.25 below the camera and spins it by a random ±7 impulse
			// about its local up and right axes.
			GameObject droppedObj = UnityEngine.Object.Instantiate<GameObject>(this[id].weaponDropObj, this.mainCamTransform.position + this.playerObj.transform.forward * 0.25f + Vector3.up * -0.25f, this.mainCamTransform.rotation);
			droppedObj.GetComponent<Rigidbody>().AddForce(this.playerObj.transform.forward * throwForce, ForceMode.Impulse);
			float torque;
			if (UnityEngine.Random.value > 0.5f)
			{
				torque = 7f;
			}
			else
			{
				torque = -7f;
			}
			droppedObj.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.up * torque, ForceMode.Impulse);
			if (UnityEngine.Random.value > 0.5f)
			{
				torque = 7f;
			}
			else
			{
				torque = -7f;
			}
			droppedObj.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.right * torque, ForceMode.Impulse);
		}
		// While alive it switches only when no counted weapon is left and the current one is
		// neither Unarmed nor the backup; after death it always returns to slot 0.
		if (!this.deadDropped)
		{
			if (this.totalWeapons == 0)
			{
				if (this.currentWeaponID != WeaponID.Unarmed)
				{
					if (this.currentWeaponID != this.backupWeaponID)
					{
						if (this[this.backupWeaponID] && this[this.backupWeaponID].unlocked && this.FPSPlayerComponent.hitPoints > 1f)
						{
							this.SelectWeapon(this.backupWeaponID);
							return;
						}
						this.SelectWeapon(0);
						return;
					}
				}
			}
		}
		else
		{
			this.SelectWeapon(0);
		}
	}

	public void UpdateTotalWeapons()
	{
		this.totalWeapons = 0;
		// Starts at 1 so slot 0 is never counted.
		for (int i = 1; i < this.weapons.Count; i++)
		{
			if (this.weapons[i].unlocked && this.weapons[i].addsToTotalWeaps)
			{
				this.totalWeapons++;
			}
		}
	}

	public void StartWeaponSelect(int index)
	{
		this.SelectWeapon(index);
	}

	public void SelectWeapon(int index)
	{
		// Each call starts its own coroutine; an earlier pending selection is not cancelled.
		base.StartCoroutine(this.IE_SelectWeapon(index));
	}

	public void SelectWeapon(WeaponID id)
	{
		base.StartCoroutine(this.IE_SelectWeapon(id));
	}

	private IEnumerator IE_SelectWeapon(int index)
	{
		// An index outside the list throws here; selecting the already active weapon still runs
		// the full hide and show.
		Weapon nextWeapon = this.weapons[index];
		if (nextWeapon && !this.FPSWalkerComponent.hideWeapon)
		{
			this.PrepareWeaponSwitching();
			if (Time.timeSinceLevelLoad > 2f)
			{
				// Weapons with zero meleeSwingDelay get the smaller switchMove of -0.4, others
				// -1.2, then the swap waits 0.2 s.
				if (this.activeWeapon.meleeSwingDelay == 0f)
				{
					this.IronsightsComponent.switchMove = -0.4f;
				}
				else
				{
					this.IronsightsComponent.switchMove = -1.2f;
				}
				yield return new WaitForSeconds(0.2f);
			}
			this.UnsetActiveWeapon();
			this.SetActiveWeapon(nextWeapon);
		}
		yield break;
	}

	private IEnumerator IE_SelectWeapon(WeaponID id)
	{
		// An id not in the list gives null, and the coroutine then does nothing.
		Weapon nextWeapon = this[id];
		if (nextWeapon && !this.FPSWalkerComponent.hideWeapon)
		{
			this.PrepareWeaponSwitching();
			if (Time.timeSinceLevelLoad > 2f)
			{
				if (this.activeWeapon.meleeSwingDelay == 0f)
				{
					this.IronsightsComponent.switchMove = -0.4f;
				}
				else
				{
					this.IronsightsComponent.switchMove = -1.2f;
				}
				yield return new WaitForSeconds(0.2f);
			}
			this.UnsetActiveWeapon();
			this.SetActiveWeapon(nextWeapon);
		}
		yield break;
	}

	private void PrepareWeaponSwitching()
	{
		Animation animation = this.activeWeapon.weaponMesh.GetComponent<Animation>();
		this.FPSPlayerComponent.zoomed = false;
		// A reload interrupted with a partial clip plays Neutral at 1.5 speed and resets
		// bulletsReloaded.
		if (this.activeWeapon.bulletsToReload != this.activeWeapon.bulletsPerClip && animation["Neutral"] && this.IronsightsComponent.reloading)
		{
			animation["Neutral"].speed = 1.5f;
			animation.Play("Neutral", PlayMode.StopSameLayer);
			this.activeWeapon.bulletsReloaded = 0;
		}
		this.IronsightsComponent.reloading = false;
		this.activeWeapon.StopCoroutine("Reload");
		// Subtracting deltaTime starts the 0.87 s window one frame earlier.
		this.switchTime = Time.time - Time.deltaTime;
		if (Time.timeSinceLevelLoad > 2f)
		{
			AudioSource.PlayClipAtPoint(this.changesnd, this.mainCamTransform.position);
			Camera.main.GetComponent<Animation>().Rewind("CameraSwitch");
			Camera.main.GetComponent<Animation>().CrossFade("CameraSwitch", 0.35f);
		}
		animation = this.activeWeapon.GetComponent<Animation>();
		// When the player cannot run and is not prone, the sprint clip plays from its start at 1.5
		// speed; otherwise it is set to its end.
		if (!this.activeWeapon.PistolSprintAnim)
		{
			if (!this.FPSWalkerComponent.canRun && !this.FPSWalkerComponent.proneMove)
			{
				animation["RifleSprinting"].normalizedTime = 0f;
				animation["RifleSprinting"].speed = 1.5f;
				animation.CrossFade("RifleSprinting", 0.00025f);
				return;
			}
			animation["RifleSprinting"].normalizedTime = 1f;
			return;
		}
		else
		{
			if (!this.FPSWalkerComponent.canRun && !this.FPSWalkerComponent.proneMove)
			{
				animation["PistolSprinting"].normalizedTime = 0f;
				animation["PistolSprinting"].speed = 1.5f;
				animation.CrossFade("PistolSprinting", 0.00025f);
				return;
			}
			animation["PistolSprinting"].normalizedTime = 1f;
			return;
		}
	}

	private void UnsetActiveWeapon()
	{
		// The hidden weapon is parked at this object's position with its sprint clip at the end
		// and sprintState set.
		this.activeWeapon.transform.position = base.transform.position;
		if (!this.activeWeapon.PistolSprintAnim)
		{
			this.activeWeapon.GetComponent<Animation>()["RifleSprinting"].normalizedTime = 1f;
		}
		else
		{
			this.activeWeapon.GetComponent<Animation>()["PistolSprinting"].normalizedTime = 1f;
		}
		this.activeWeapon.sprintState = true;
		this.activeWeapon.gameObject.SetActive(false);
	}

	private void SetActiveWeapon(Weapon newWeapon)
	{
		newWeapon.gameObject.SetActive(true);
		this.currentWeaponID = newWeapon.id;
		newWeapon.transform.localPosition += new Vector3(0f, newWeapon.transform.localPosition.y - 0.3f, 0f);
		if (Time.timeSinceLevelLoad > 2f)
		{
			this.IronsightsComponent.switchMove = 0f;
		}
		Animation animation = newWeapon.GetComponent<Animation>();
		// When not running the sprint clip plays backward from its end at -1.5 speed; otherwise it
		// plays forward from the end.
		if (!newWeapon.PistolSprintAnim)
		{
			if (!this.FPSWalkerComponent.canRun && !this.FPSWalkerComponent.proneMove)
			{
				animation["RifleSprinting"].normalizedTime = 1f;
				animation["RifleSprinting"].speed = -1.5f;
				animation.CrossFade("RifleSprinting", 0.00025f);
			}
			else
			{
				animation["RifleSprinting"].normalizedTime = 1f;
				animation["RifleSprinting"].speed = 1.5f;
				animation.CrossFade("RifleSprinting", 0.00025f);
			}
		}
		else if (!this.FPSWalkerComponent.canRun && !this.FPSWalkerComponent.proneMove)
		{
			animation["PistolSprinting"].normalizedTime = 1f;
			animation["PistolSprinting"].speed = -1.5f;
			animation.CrossFade("PistolSprinting", 0.00025f);
		}
		else
		{
			animation["PistolSprinting"].normalizedTime = 1f;
			animation["PistolSprinting"].speed = 1.5f;
			animation.CrossFade("PistolSprinting", 0.00025f);
		}
		// activeWeapon is assigned last, after the other components are pointed at the new weapon.
		this.IronsightsComponent.gun = newWeapon.transform;
		this.IronsightsComponent.gunObj = newWeapon.gameObject;
		this.IronsightsComponent.weapon = newWeapon;
		this.FPSPlayerComponent.WeaponBehaviorComponent = newWeapon;
		this.CameraKickComponent.gun = newWeapon.gameObject;
		this.activeWeapon = newWeapon;
	}

	private void AddWeaponNamesToTimeManager()
	{
		if (!TimeManager.Instance)
		{
			return;
		}
		// Registers each unlockable id with its array index; skipped when TimeManager has no
		// instance.
		for (int i = 0; i < this.UnlockableIDs.Length; i++)
		{
			TimeManager.Instance.SetWeaponWonID(i, this.UnlockableIDs[i]);
		}
	}

	public bool WeaponExists(WeaponID id)
	{
		for (int i = 0; i < this.weapons.Count; i++)
		{
			if (this.weapons[i].id == id)
			{
				return true;
			}
		}
		return false;
	}

	public Weapon SpawnWeapon(Weapon value)
	{
		// Unlike the id overload it neither checks for an existing copy nor deactivates or parents
		// the instance.
		if (!value)
		{
			return null;
		}
		GameObject instance = UnityEngine.Object.Instantiate<GameObject>(value.gameObject);
		if (!instance)
		{
			return null;
		}
		Weapon weapon = instance.GetComponent<Weapon>();
		weapon.unlocked = true;
		this.weapons.Add(weapon);
		instance.name = instance.name.Replace("(Clone)", string.Empty);
		return weapon;
	}

	public Weapon SpawnWeapon(WeaponID id)
	{
		// Returns the existing instance when present, so one id never spawns twice through this
		// overload.
		Weapon weapon = this[id];
		if (weapon)
		{
			return weapon;
		}
		Weapon original = this.settings[id];
		if (!original)
		{
			return null;
		}
		GameObject instance = UnityEngine.Object.Instantiate<GameObject>(original.gameObject);
		if (!instance)
		{
			return null;
		}
		instance.SetActive(false);
		// Parenting keeps the world pose; the clone starts inactive until selected.
		instance.transform.SetParent(base.transform, true);
		weapon = instance.GetComponent<Weapon>();
		instance.name = instance.name.Replace("(Clone)", string.Empty);
		weapon.unlocked = true;
		this.weapons.Add(weapon);
		return weapon;
	}

	private void SpawnInitialWeapons()
	{
		GameObject instance = null;
		Weapon weapon = null;
		// List order follows Persistent, keeping only starting weapons or those Data reports
		// unlocked.
		for (int i = 0; i < this.Persistent.Length; i++)
		{
			WeaponID weaponID = this.Persistent[i].id;
			if (this.Persistent[i].startedWeapon || Data.WeaponUnlocked(weaponID))
			{
				instance = UnityEngine.Object.Instantiate<GameObject>(this.Persistent[i].gameObject);
				if (instance)
				{
					instance.SetActive(false);
					instance.transform.SetParent(base.transform, true);
					weapon = instance.GetComponent<Weapon>();
					weapon.unlocked = true;
					// Only droppable weapons count toward totalWeapons and raise maxWeapons.
					if (weapon.droppable)
					{
						weapon.addsToTotalWeaps = true;
						this.maxWeapons++;
					}
					else
					{
						weapon.addsToTotalWeaps = false;
					}
					instance.name = instance.name.Replace("(Clone)", string.Empty);
					this.weapons.Add(weapon);
				}
			}
		}
	}

	/// <summary>
	/// True only when the id is in Unlockables and Data reports it unlocked.
	/// </summary>
	public bool IsUnlockable(WeaponID id)
	{
		for (int i = 0; i < this.UnlockableIDs.Length; i++)
		{
			if (id == this.UnlockableIDs[i] && Data.WeaponUnlocked(id))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns Data's answer at the first match in Unlockables, false when the id is absent.
	/// </summary>
	public bool IsUnlocked(WeaponID id)
	{
		for (int i = 0; i < this.UnlockableIDs.Length; i++)
		{
			if (id == this.UnlockableIDs[i])
			{
				return Data.WeaponUnlocked(id);
			}
		}
		return false;
	}

	/// <summary>
	/// Writes 0 under each listed id's enum name on every non-tutorial Awake.
	/// </summary>
	private void SetAmmoPrefs()
	{
		PlayerPrefs.SetInt(WeaponID.AK47.ToString(), 0);
		PlayerPrefs.SetInt(WeaponID.WandArcane.ToString(), 0);
		PlayerPrefs.SetInt(WeaponID.Bow.ToString(), 0);
		PlayerPrefs.SetInt(WeaponID.WandEarth.ToString(), 0);
		PlayerPrefs.SetInt(WeaponID.WandFire.ToString(), 0);
		PlayerPrefs.SetInt(WeaponID.WandIce.ToString(), 0);
		PlayerPrefs.SetInt(WeaponID.WandLife.ToString(), 0);
		PlayerPrefs.SetInt(WeaponID.WandLight.ToString(), 0);
		PlayerPrefs.SetInt(WeaponID.WandLightning.ToString(), 0);
		PlayerPrefs.SetInt(WeaponID.M4.ToString(), 0);
		PlayerPrefs.SetInt(WeaponID.M1911.ToString(), 0);
		PlayerPrefs.SetInt(WeaponID.MP5.ToString(), 0);
		PlayerPrefs.SetInt(WeaponID.WandShadow.ToString(), 0);
		PlayerPrefs.SetInt(WeaponID.Shotgun.ToString(), 0);
		PlayerPrefs.SetInt(WeaponID.Sniper.ToString(), 0);
		PlayerPrefs.SetInt(WeaponID.WandWater.ToString(), 0);
		PlayerPrefs.SetInt(WeaponID.WandWind.ToString(), 0);
	}
}
