// The weapons' jobs in a level built as the level holds it (LevelScene, WeaponScene), with the launch scene's HUD.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WeaponTests : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for every test, so held power-ups are cleared before each one.
	/// </summary>
	public WeaponTests()
	{
		PowerUp.Reset();
	}

	/// <summary>
	/// Picks one of the UIInputManager singleton's buttons by selector.
	/// </summary>
	static UIButton Button(Func<UIInputManager, UIButton> button) => button(UIInputManager.Instance);

	/// <summary>
	/// Holds the input button for one frame and releases it, then runs the given seconds (one by
	/// default) before the caller asserts.
	/// </summary>
	static void Press(string button, float seconds = 1f)
	{
		EngineHost.SetButton(button, true);
		EngineHost.RunFrames(1);
		EngineHost.SetButton(button, false);
		EngineHost.RunSeconds(seconds);
	}

	static void Hold(UIButton button, float seconds)
	{
		// Null pointer data is passed straight to the button. The extra frame after release lets
		// the release take effect before asserting.
		button.OnPointerDown(null);
		EngineHost.RunSeconds(seconds);
		button.OnPointerUp(null);
		EngineHost.RunFrames(1);
	}

	static void Back()
	{
		// Escape is held for one frame, then half a second runs.
		EngineHost.SetKey(KeyCode.Escape, true);
		EngineHost.RunFrames(1);
		EngineHost.SetKey(KeyCode.Escape, false);
		EngineHost.RunSeconds(0.5f);
	}

	// The menu's Play button: the level select, where the power-up popup opens.
	static void Play()
	{
		UIButton play = GameObject.Find("PlayButton").GetComponent<UIButton>();
		play.OnPointerDown(null);
		play.OnPointerUp(null);
		// Two frames run after the press, so the scene check comes after the switch.
		EngineHost.RunFrames(2);
	}

	// The phone is online: the ping reaches a page on this machine.
	void Online()
	{
		// A local file stands in for the page, and a zero interval lets the ping retry every
		// frame.
		string page = Path.Combine(DataPath, "ping.html");
		File.WriteAllText(page, "ok");
		Scenes.Set(InternetPing.Instance, "url", new Uri(page).AbsoluteUri);
		Scenes.Set(InternetPing.Instance, "interval", 0f);
		// Sleeps 2 ms between frames so real time passes, for at most 1000 tries. If the ping
		// never succeeds the loop just ends, and the popup's NoInternet check fails later.
		for (int i = 0; i < 1000 && !InternetPing.Instance.m_InternetAvailable; i++)
		{
			System.Threading.Thread.Sleep(2);
			EngineHost.RunFrames(1);
		}
	}

	/// <summary>
	/// Captures everything the action writes to Console during its run. The finally puts the real
	/// writer back even if the action throws, and that exception still reaches the test.
	/// </summary>
	static string Logged(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	[Fact]
	public void StartingAndUnlockedWeaponsSwitchByNextPreviousNumberHolsterIdAndDrop()
	{
		// Shotgun is unlocked through Data, and an AK47 pref of 7 is set before the load, which is
		// expected to reset it to 0.
		Data.WeaponUnlocked(WeaponID.Shotgun, true);
		PlayerPrefs.SetInt("AK47", 7);
		FPSPlayer player = LevelScene.Load();
		PlayerWeapons weapons = player.weaponManager;

		Assert.Equal(new[] { WeaponID.Unarmed, WeaponID.Machete, WeaponID.M1911, WeaponID.Shotgun }, weapons.Weapons.Select(w => w.id));
		Assert.True(weapons.Weapons.All(w => w.unlocked && w.transform.parent == weapons.transform));
		Assert.Equal(WeaponID.Unarmed, weapons.currentWeaponID);
		Assert.Equal(new[] { true, false, false, false }, weapons.Weapons.Select(w => w.gameObject.activeSelf));
		Assert.Equal(0, PlayerPrefs.GetInt("AK47"));
		EngineHost.RunSeconds(2f);

		// The weapon list runs Unarmed, Machete, M1911, Shotgun, so "Select Weapon 2" picks the
		// third entry, M1911.
		Press("Select Weapon 2");
		Assert.Equal(WeaponID.M1911, weapons.currentWeaponID);
		Assert.Same(weapons[WeaponID.M1911], player.WeaponBehaviorComponent);
		Assert.Equal(new[] { false, false, true, false }, weapons.Weapons.Select(w => w.gameObject.activeSelf));

		UIButton next = Locator.Get<UIGamePlay>().transform.Find("NextButton").GetComponent<UIButton>();
		next.OnPointerDown(null);
		next.OnPointerUp(null);
		EngineHost.RunSeconds(1f);
		Assert.Equal(WeaponID.Shotgun, weapons.currentWeaponID);
		Press("Xbox Dpad Left");
		Assert.Equal(WeaponID.M1911, weapons.currentWeaponID);
		Press("Holster");
		Assert.Equal(WeaponID.Unarmed, weapons.currentWeaponID);
		weapons.SelectWeapon(WeaponID.Shotgun);
		EngineHost.RunSeconds(1f);
		Assert.Same(weapons[WeaponID.Shotgun], weapons.activeWeapon);
		// The selected Shotgun counts as one of the total weapons.
		Assert.Equal(1, weapons.totalWeapons);

		// Dropping it locks the Shotgun again, brings the count to 0, spawns ShotgunDrop(Clone) in
		// front of the player and moves the selection to Machete.
		Press("Drop");

		Weapon shotgun = weapons[WeaponID.Shotgun];
		Assert.False(shotgun.unlocked);
		Assert.Equal(0, weapons.totalWeapons);
		GameObject dropped = GameObject.Find("ShotgunDrop(Clone)");
		Assert.True(dropped && dropped.transform.position.z > 0.5f);
		Assert.Equal(WeaponID.Machete, weapons.currentWeaponID);
		// The dropped Shotgun is skipped: Machete, then M1911, then wrapping round to Unarmed.
		Press("Xbox Dpad Right");
		Press("Xbox Dpad Right");
		Assert.Equal(WeaponID.Unarmed, weapons.currentWeaponID);
	}

	[Fact]
	public void TheTutorialGivesOnlyUnarmed()
	{
		Data.WeaponUnlocked(WeaponID.Shotgun, true);
		EngineHost.Start(typeof(FPSPlayer).Assembly);
		EngineHost.LoadScene("Tutorial");
		// The tutorial scene gets the same level objects as Level1, plus one frame so they can
		// start.
		LevelScene.Build();
		EngineHost.RunFrames(1);

		PlayerWeapons weapons = Locator.Get<PlayerWeapons>();
		Assert.Equal(WeaponID.Unarmed, weapons.Weapons.Single().id);
		Assert.Same(weapons[0], weapons.activeWeapon);

		// Guns picked up there follow Unarmed in the list; dropping the last counted one goes back to Unarmed.
		Vector3 at = Locator.Get<FPSPlayer>().transform.position;
		WeaponScene.Pickup<WeaponPickupC17>(at, p => p.weaponID = WeaponID.M1911);
		WeaponScene.Pickup<WeaponPickupC17>(at, p => p.weaponID = WeaponID.Shotgun);
		EngineHost.RunSeconds(2.5f);
		weapons.SelectWeapon(WeaponID.Shotgun);
		EngineHost.RunSeconds(1f);
		Assert.Equal(new[] { WeaponID.Unarmed, WeaponID.M1911, WeaponID.Shotgun }, weapons.Weapons.Select(w => w.id));
		Press("Drop");
		Assert.False(weapons[WeaponID.Shotgun].unlocked);
		Assert.Equal(WeaponID.Unarmed, weapons.currentWeaponID);
	}

	[Fact]
	public void FiringShootsTheEnemyAheadSpendsTheClipReloadsFromAmmoAlsoOnTheReloadButtonAndStopsWhenEmpty()
	{
		FPSPlayer player = LevelScene.Load();
		PlayerWeapons weapons = player.weaponManager;
		// A 1000-health target 8 units ahead, so no shot within a hold can kill it.
		Stats enemy = WeaponScene.Target(new Vector3(0f, 1f, 8f), 1000f);
		weapons.SelectWeapon(WeaponID.M1911);
		EngineHost.RunFrames(1);
		Weapon pistol = weapons.activeWeapon;
		Assert.Equal(WeaponID.M1911, pistol.id);
		// Two rounds in the clip force a reload in the middle of the hold.
		pistol.bulletsLeft = 2;

		Hold(Button(i => i.m_FireButton), 1.2f);

		// Shots = 2 starting rounds + 8 reloaded − rounds left. For example, 5 rounds left means 5
		// shots, ammo at 24 after taking one clip of 8, and health at 1000 − 20 × 5 = 900.
		int shots = 2 + 8 - pistol.bulletsLeft;
		Assert.InRange(shots, 4, 6);
		Assert.Equal(24, pistol.ammo);
		Assert.Equal(1000f - 20f * shots, enemy.Health);
		Assert.False(player.IronsightsComponent.reloading);
		Hold(Button(i => i.m_ReloadButton), 0.1f);
		Assert.Equal(8, pistol.bulletsLeft);
		// The manual reload takes 8 − 5 = 3 more, so ammo ends at 21, which is 26 − shots.
		Assert.Equal(26 - shots, pistol.ammo);

		pistol.bulletsLeft = 0;
		pistol.ammo = 0;
		float health = enemy.Health;
		// With clip and ammo both empty, holding fire does no damage.
		Hold(Button(i => i.m_FireButton), 1f);
		Assert.Equal(health, enemy.Health);
		Assert.Equal(0, pistol.bulletsLeft);
	}

	[Fact]
	public void MeleeStrikesAfterItsSwingWithoutAmmoAndUnarmedNeverAttacks()
	{
		FPSPlayer player = LevelScene.Load();
		Stats enemy = WeaponScene.Target(new Vector3(0f, 1f, 2f), 100f);
		// Unarmed is active at load, and half a second of fire leaves the target untouched.
		Hold(Button(i => i.m_FireButton), 0.5f);
		Assert.Equal(100f, enemy.Health);

		player.weaponManager.SelectWeapon(WeaponID.Machete);
		EngineHost.RunFrames(1);
		Button(i => i.m_FireButton).OnPointerDown(null);
		EngineHost.RunSeconds(0.2f);
		// The machete has not struck after 0.2 s of holding, but by 0.4 s it has taken 20 health,
		// before the button is released.
		Assert.Equal(100f, enemy.Health);
		EngineHost.RunSeconds(0.2f);
		Button(i => i.m_FireButton).OnPointerUp(null);
		Assert.Equal(80f, enemy.Health);
		Assert.True(player.WeaponBehaviorComponent.shooting);
	}
	[Fact]
	public void WeaponPickupsSpawnUnlockAndSelectANewWeaponOrGiveAnOwnedOneAClipAndGunSpotsRespawn()
	{
		FPSPlayer player = LevelScene.Load();
		PlayerWeapons weapons = player.weaponManager;
		// A prefab pickup: an ignore-raycast trigger that the spot copies every spawnTime of 5 s.
		GameObject gun = WeaponScene.Prefab("ShotgunPickup", typeof(BoxCollider), typeof(WeaponPickupC17));
		gun.layer = 2;
		gun.GetComponent<BoxCollider>().isTrigger = true;
		gun.GetComponent<WeaponPickupC17>().weaponID = WeaponID.Shotgun;
		WeaponSpawn spot = WeaponScene.Pickup<WeaponSpawn>(new Vector3(0f, 1f, 0f), s =>
		{
			s.gunPrefab = gun;
			s.spawnTime = 5f;
		});

		EngineHost.RunSeconds(0.5f);

		Weapon shotgun = weapons[WeaponID.Shotgun];
		Assert.True(shotgun && shotgun.unlocked);
		Assert.Same(shotgun, weapons.activeWeapon);
		Assert.Equal(1, weapons.totalWeapons);
		// The first copy is taken at once, which unlocks and selects the Shotgun and leaves the
		// spot empty.
		Assert.False(spot.gunInstance);
		Assert.False(GameObject.Find("ShotgunPickup(Clone)"));

		shotgun.ammo = 20;
		EngineHost.RunSeconds(4f);
		Assert.Equal(20, shotgun.ammo);
		EngineHost.RunSeconds(1.5f);
		// At 4 s there is no new copy. By 5.5 s one has appeared and been taken, and since the
		// Shotgun is owned it only adds a clip of 8, so 20 becomes 28.
		Assert.Equal(28, shotgun.ammo);
		Assert.Same(shotgun, weapons.activeWeapon);

		Weapon pistol = weapons[WeaponID.M1911];
		pistol.ammo = 30;
		// A usable pickup at eye height 1.2 ahead, collected with the pick-up button. Ammo goes
		// from 30 toward 38 but ends at 32, the pistol's maximum, and the pistol becomes the
		// active weapon.
		WeaponPickup old = WeaponScene.Pickup<WeaponPickup>(new Vector3(0f, 1.7f, 1.2f), p => p.weaponID = WeaponID.M1911, usable: true);
		Hold(Button(i => i.m_PickUpButton), 0.5f);
		Assert.Equal(32, pistol.ammo);
		Assert.False(old);
		Assert.Same(pistol, weapons.activeWeapon);

		// A dropped (stashed) shotgun is unlocked again by the next gun the spot puts down.
		weapons.DropWeapon(WeaponID.Shotgun);
		Assert.False(shotgun.unlocked);
		EngineHost.RunSeconds(5f);
		Assert.True(shotgun.unlocked);
		Assert.Equal(1, weapons.totalWeapons);
		Assert.False(GameObject.Find("ShotgunPickup(Clone)"));
	}

	[Fact]
	public void APickupWhoseWeaponCannotBeSpawnedStaysInPlace()
	{
		FPSPlayer player = LevelScene.Load();
		PlayerWeapons weapons = player.weaponManager;
		WeaponPickupC17 touched = null;
		WeaponPickup usable = null;
		string log = Logged(() =>
		{
			touched = WeaponScene.Pickup<WeaponPickupC17>(player.transform.position, p => p.weaponID = WeaponID.AK47);
			usable = WeaponScene.Pickup<WeaponPickup>(new Vector3(0f, 1.7f, 1.2f), p => p.weaponID = WeaponID.AK47, usable: true);
			EngineHost.RunSeconds(2.5f);
			Hold(Button(i => i.m_PickUpButton), 0.5f);
		});
		Assert.DoesNotContain("Exception", log);
		Assert.True(touched && usable);
		// This level has no AK47, so both pickups fail to give one. They stay in place, nothing
		// logs an exception, and the player remains Unarmed.
		Assert.False(weapons[WeaponID.AK47]);
		Assert.Equal(WeaponID.Unarmed, weapons.currentWeaponID);
	}

	[Fact]
	public void AmmoPickupsTopUpTheirWeaponOrBankTheAmmoAndStayWhileTheWeaponIsFull()
	{
		FPSPlayer player = LevelScene.Load();
		Weapon pistol = player.weaponManager[WeaponID.M1911];
		pistol.ammo = 10;
		AmmoPickupC17 ammo = WeaponScene.Pickup<AmmoPickupC17>(new Vector3(0f, 1f, 0f), p =>
		{
			p.weaponID = WeaponID.M1911;
			p.ammoToAdd = 5;
			p.pickupSound = WeaponScene.Clip("Pickup");
		});
		EngineHost.RunFrames(3);
		// 10 + 5 = 15, and the pickup is used up.
		Assert.Equal(15, pistol.ammo);
		Assert.False(ammo);

		WeaponScene.Pickup<AmmoPickupC17>(new Vector3(0f, 1f, 0.3f), p => { p.weaponID = WeaponID.AK47; p.ammoToAdd = 6; });
		WeaponScene.Pickup<AmmoPickupC17>(new Vector3(0f, 1f, -0.3f), p => { p.weaponID = WeaponID.AK47; p.ammoToAdd = 4; });
		pistol.ammo = pistol.maxAmmo;
		AmmoPickupC17 full = WeaponScene.Pickup<AmmoPickupC17>(new Vector3(0.3f, 1f, 0f), p => { p.weaponID = WeaponID.M1911; p.ammoToAdd = 5; });
		EngineHost.RunFrames(3);

		// With no AK47 owned, the 6 and 4 rounds from the two pickups are banked in its pref as
		// 10.
		Assert.Equal(10, PlayerPrefs.GetInt("AK47"));
		Assert.Same(full, Assert.Single(UnityEngine.Object.FindObjectsOfType<AmmoPickupC17>()));
		// With the pistol full at 32, its pickup is the only AmmoPickupC17 left.
		Assert.Equal(32, pistol.ammo);
	}

	[Fact]
	public void AHealthPackTappedHealsByItsAmountAndIsUsedUp()
	{
		FPSPlayer player = LevelScene.Load();
		player.ApplyDamage(50);
		HealthPickup pack = WeaponScene.Pickup<HealthPickup>(new Vector3(0f, 1.7f, 1.2f), p => p.healthToAdd = 30f, usable: true);
		EngineHost.RunSeconds(1f);
		// After 50 damage the HUD shows 50, and the pack only heals when used through the pick-up
		// button.
		Assert.True(UIInformationManager.Instance.m_HealthText.text == "HP: 50" && pack);

		Hold(Button(i => i.m_PickUpButton), 0.2f);

		// 50 + 30 = 80.
		Assert.Equal(80f, player.hitPoints);
		Assert.Equal("HP: 80", UIInformationManager.Instance.m_HealthText.text);
		Assert.False(pack);
	}

	[Fact]
	public void GoldTouchedByThePlayerAddsItsValueToTheCurrency()
	{
		PlayerPrefs.SetInt("Currency", 10);
		LevelScene.Load();
		_GoldPickup gold = WeaponScene.Pickup<_GoldPickup>(new Vector3(0f, 1f, 0f), g =>
		{
			g.gameObject.AddComponent<AudioSource>();
			g.gameObject.AddComponent<MeshRenderer>();
			g.GoldSound = WeaponScene.Clip("Coin", 0.5f);
			g.GoldValue = 5;
		});
		EngineHost.RunFrames(2);

		// 10 + 5 = 15. The coin hides its renderer and plays its 0.5 s sound, is gone after 0.6 s,
		// and the total does not rise again.
		Assert.Equal(15, PlayerPrefs.GetInt("Currency"));
		Assert.False(gold.GetComponent<Renderer>().enabled);
		Assert.True(gold.GetComponent<AudioSource>().isPlaying);
		EngineHost.RunSeconds(0.6f);
		Assert.False(gold);
		Assert.Equal(15, PlayerPrefs.GetInt("Currency"));
	}
	[Fact]
	public void TheFreeAmmoAdRefillsTheActiveWeaponByAClipAndTheLevelsBalanceUnlessAdsAreOff()
	{
		AdCentral.LoadJsonAdSlots(AdCentral.JsonSource.Override, AdCentralUtility.Fallback);
		FPSPlayer player = LevelScene.Load();
		GameObject balance = Scenes.Create("BalanceCentral");
		// A balance of 200 clips, read below as a percentage of an 8-round clip.
		Scenes.Set(balance.AddComponent<BalanceCentral>(), "level1_numberOfClips", 200f);
		balance.SetActive(true);
		EarnAmmoScript button = WeaponScene.FreeAmmoButton();
		player.weaponManager.SelectWeapon(WeaponID.M1911);
		EngineHost.RunFrames(1);
		Weapon pistol = player.weaponManager.activeWeapon;
		pistol.ammo = 3;

		string log = Logged(button.RewardAmmo);

		Assert.Contains("Unity Ads shown (Ad5Death)", log);
		// 8 + 200 × 8 / 100 = 8 + 16 = 24 in integer arithmetic, which is where the pistol ends
		// starting from 3.
		Assert.Equal(8 + 200 * 8 / 100, pistol.ammo);
		Assert.Equal(1, PlayerPrefs.GetInt("AVWTotal"));
		Assert.Equal(1, Locator.Get<UIManager>().AdsCount);
		Assert.True(button.transform.Find("WatchVideoText"));

		pistol.ammo = 0;
		Locator.Get<LaunchController>().NoAds = true;
		// With ads off, the reward still sets ammo to 24 and AdsCount still rises. AVWTotal stays
		// 1, and the watch-video label is removed one frame later.
		log = Logged(button.RewardAmmo);
		EngineHost.RunFrames(1);

		Assert.DoesNotContain("Ad5Death", log);
		Assert.Equal(24, pistol.ammo);
		Assert.Equal(1, PlayerPrefs.GetInt("AVWTotal"));
		Assert.Equal(2, Locator.Get<UIManager>().AdsCount);
		Assert.False(button.transform.Find("WatchVideoText"));
	}
	[Fact]
	public void ThePowerUpOfferComesOnceADayPlusALastChanceAndAnAdEarnsTheDrawnBonus()
	{
		// With these three bonuses held, the expected draw is SpecialBullet, and watching the ad
		// pays out bulletBonus.
		PlayerPrefs.SetInt("bulletRIPBonus", 1);
		PlayerPrefs.SetInt("armorBonus", 1);
		PlayerPrefs.SetInt("speedBonus", 1);
		AdCentral.LoadJsonAdSlots(AdCentral.JsonSource.Override, AdCentralUtility.Fallback);
		EngineHost.Start(typeof(LaunchController).Assembly);
		EngineHost.RunFrames(1);
		PowerUpManager popup = WeaponScene.PowerUpPopup();
		Transform panel = popup.transform;
		Online();
		EngineHost.RunSeconds(3.2f);

		Play();
		Assert.Equal("LevelSelect", SceneManager.GetActiveScene().name);
		Assert.True(popup.gameObject.activeInHierarchy);
		Assert.Equal("SpecialBullet", panel.Find("PowerUpImage").GetComponent<Image>().sprite.name);
		Assert.NotEqual("last chance", panel.Find("Title").GetComponent<Text>().text);
		Assert.True(panel.Find("EarnPanel/WatchButton").gameObject.activeSelf);
		Assert.False(panel.Find("EarnPanel/NoInternet").gameObject.activeSelf);

		Back();
		// Backing out closes the popup and stamps today in LastPowerUpDay, so the second Play
		// offers only the last chance.
		Assert.False(popup.gameObject.activeSelf);
		Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("LastPowerUpDay"));
		Back();
		Play();
		Assert.True(popup.gameObject.activeInHierarchy);
		Assert.Equal("last chance", panel.Find("Title").GetComponent<Text>().text);
		Image icon = WeaponScene.PowerUpIcon(PowerUp.Type.bullet, panel.parent);
		// The icon stays grey until the bonus is held. Re-enabling it after the reward shows the
		// colour sprite.
		Assert.Equal("bulletGrey", icon.sprite.name);

		string log = Logged(() => panel.Find("EarnPanel/WatchButton").GetComponent<Button>().onClick.Invoke());

		Assert.Contains("Unity Ads shown (Ad1Launch)", log);
		Assert.Equal(1, PlayerPrefs.GetInt("bulletBonus"));
		Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("LastChanceDay"));
		Assert.True(panel.Find("Congratulations").gameObject.activeSelf && panel.Find("CloseButton").gameObject.activeSelf);
		Assert.False(panel.Find("EarnPanel").gameObject.activeSelf);
		icon.gameObject.SetActive(false);
		icon.gameObject.SetActive(true);
		Assert.Equal("bulletColour", icon.sprite.name);
		// About ten seconds after the reward the popup closes by itself. Once both days are
		// stamped, the next Play shows no popup.
		EngineHost.RunSeconds(10.1f);
		Assert.False(popup.gameObject.activeSelf);

		Back();
		Play();
		Assert.Equal("LevelSelect", SceneManager.GetActiveScene().name);
		Assert.False(popup.gameObject.activeSelf);
	}

	[Fact]
	public void HeldBulletAndSpeedBonusesRaiseShotDamageAndWalkingSpeedUntilADeathClearsThem()
	{
		PlayerPrefs.SetInt("bulletBonus", 1);
		PlayerPrefs.SetInt("bulletRIPBonus", 1);
		PlayerPrefs.SetInt("speedBonus", 1);
		PowerUp.Load();
		FPSPlayer player = LevelScene.Load();
		Stats enemy = WeaponScene.Target(new Vector3(0f, 1f, 8f), 100f);
		player.weaponManager.SelectWeapon(WeaponID.M1911);
		EngineHost.RunFrames(1);
		Hold(Button(i => i.m_FireButton), 0.1f);
		// Each shot deals 20 × 1.75 = 35, leaving 65.
		Assert.Equal(100f - 20f * 1.75f, enemy.Health);
		EngineHost.SetAxis("Vertical", 1f);
		EngineHost.RunSeconds(1f);
		EngineHost.SetAxis("Vertical", 0f);
		// One second of full forward walking ends near z = 5.
		Assert.InRange(player.transform.position.z, 4.8f, 5.2f);

		player.ApplyDamage(100);
		EngineHost.RunFrames(40);
		// After death, forty frames pass, then "No Thanks" on the save-me panel. Level1 reloads
		// with a new player, and every held bonus is cleared from both memory and prefs.
		Locator.Get<UIManager>().saveMe.transform.Find("NoThanksButton").GetComponent<Button>().onClick.Invoke();
		EngineHost.RunFrames(2);

		Assert.Equal(0, PowerUp.bullet + PowerUp.bulletRIP + PowerUp.speed);
		Assert.Equal(0, PlayerPrefs.GetInt("bulletBonus") + PlayerPrefs.GetInt("bulletRIPBonus") + PlayerPrefs.GetInt("speedBonus"));
		Assert.Equal("Level1", SceneManager.GetActiveScene().name);
		Assert.NotSame(player, Locator.Get<FPSPlayer>());
	}
	[Fact]
	public void AimAssistSlowsTheLookOnAnEnemyInTheCrosshairAndTheGunSwaysByTheHeldWeaponsAmount()
	{
		FPSPlayer player = LevelScene.Load();
		GameObject rig = GameObject.Find("FPS Camera");
		SmoothMouseLook look = rig.GetComponent<SmoothMouseLook>();
		GameObject snapObject = Scenes.Create("SnapAimingObject");
		SmoothMouseLook snapLook = snapObject.AddComponent<SmoothMouseLook>();
		AimingSnap snap = snapObject.AddComponent<AimingSnap>();
		snap.player = player.gameObject;
		snap.cameraObject = rig;
		// Snap sensitivity 1, a 30-unit check range and a -1 mask, which covers every layer.
		Scenes.Set(snap, "snapSensitivity", 1f);
		Scenes.Set(snap, "distanceToCheck", 30f);
		Scenes.Set(snap, "layerMask", (LayerMask)(-1));
		snapObject.SetActive(true);
		Stats enemy = WeaponScene.Target(new Vector3(0f, 1f, 10f), 100f);
		EngineHost.RunFrames(2);

		// The enemy 10 units straight ahead is in range, so both looks switch to the snap
		// sensitivity of 1.
		Assert.True(look.isSnapping);
		Assert.Same(enemy.gameObject, look.currentEnemy);
		Assert.Equal(1f, look.sensitivityAmt);
		Assert.Equal(1f, snapLook.sensitivityAmt);

		// Moved 20 to the side, the enemy leaves the crosshair, and sensitivity returns to the
		// normal value.
		enemy.transform.position = new Vector3(20f, 1f, 10f);
		EngineHost.RunFrames(2);
		Assert.False(look.isSnapping);
		Assert.Null(look.currentEnemy);
		Assert.Equal(look.sensitivity, look.sensitivityAmt);

		GameObject pivot = Scenes.Create("WeaponPivot");
		GunSway sway = pivot.AddComponent<GunSway>();
		sway.playerObj = player.gameObject;
		sway.cameraObj = rig;
		pivot.SetActive(true);
		EngineHost.RunFrames(1);
		player.weaponManager.SelectWeapon(WeaponID.M1911);
		player.weaponManager[WeaponID.M1911].swayAmountUnzoomed = 2f;
		EngineHost.SetAxis("Mouse X", 5f);
		EngineHost.RunFrames(5);
		EngineHost.SetAxis("Mouse X", 0f);

		// Expected sway side = −0.035 × the pistol's sway amount of 2 = −0.07, to four places.
		Assert.Equal(-0.035f * 2f, player.IronsightsComponent.side, 4);
		Assert.Equal(rig.transform.localEulerAngles.y, pivot.transform.localEulerAngles.y, 1);
	}

	[Fact]
	public void TheMuzzleFlashFlickersUnlessPausedAndAnImpactIsRemovedWhenItsParticlesEnd()
	{
		GameObject flash = Scenes.Create("MuzzleFlash");
		MuzzleFX muzzle = flash.AddComponent<MuzzleFX>();
		muzzle.scaleVector = new Vector3(1f, 2f, 1f);
		flash.SetActive(true);
		GameObject impact = Scenes.Create("Impact");
		ParticleSystem particles = impact.AddComponent<ParticleSystem>();
		impact.AddComponent<ImpactVFX>();
		impact.SetActive(true);
		EngineHost.RunFrames(1);

		Vector3 scale = flash.transform.localScale;
		Assert.InRange(scale.x, 0.5f, 1.5f);
		// The flash scale follows scaleVector with a random factor between 0.5 and 1.5, so y is
		// always twice x.
		Assert.Equal(scale.x * 2f, scale.y, 4);
		Assert.InRange(flash.transform.localEulerAngles.z, 0f, 45f);
		Time.timeScale = 0f;
		EngineHost.RunFrames(1);
		// At time scale 0 the flash keeps its last scale. The time scale is set back to 1 right
		// after.
		Assert.Equal(scale, flash.transform.localScale);
		Time.timeScale = 1f;

		EngineHost.RunSeconds(1f);
		Assert.True(impact);
		particles.Stop();
		// The impact lives while its particles play and is removed within 6 s after Stop.
		EngineHost.RunSeconds(6f);
		Assert.False(impact);
	}
}
