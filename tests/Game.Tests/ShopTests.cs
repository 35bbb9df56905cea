/*
 * Drives the weapon-upgrade shop through the ShopScene helpers. Each test sets the cube balance or
 * saved unlocks, enters the shop, and acts by pressing buttons, tapping upgrade slots, swiping the
 * carousel or pressing Escape. It then checks labels, the balance, the PlayerPrefs flags and the
 * active scene. The input helpers run engine time after acting, so scene changes and carousel
 * moves settle before the asserts. Later tests cover the cube counter UI, the standalone gun shop
 * paid from the "Currency" pref, the reward images, and Data keeping its values across an engine
 * reset.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// xUnit constructs the class anew for every fact, so the ShopScene registration happens before
	/// each test's Enter call.
	/// </summary>
	public ShopTests()
	{
		ShopScene.Register();
	}

	/// <summary>
	/// Only the release is sent, with null event data, so this relies on the slot acting on
	/// pointer-up without reading the event.
	/// </summary>
	static void Tap(UIUpgradeSlot slot)
	{
		slot.OnPointerUp(null);
	}

	/// <summary>
	/// Swipes at a fixed height of 300. Dragging left (500 to 300) selects the next weapon and
	/// dragging right (300 to 500) the previous one. A 20-pixel drag (300 to 280) leaves the
	/// selection as it was. The second of engine time lets the carousel finish moving.
	/// </summary>
	static void Drag(float fromX, float toX)
	{
		ShopScene.Swipe.OnPointerDown(new PointerEventData(null) { position = new Vector2(fromX, 300) });
		ShopScene.Swipe.OnPointerUp(new PointerEventData(null) { position = new Vector2(toX, 300) });
		EngineHost.RunSeconds(1f);
	}

	/// <summary>
	/// True when the first attachment of that upgrade on the weapon at the given carousel index
	/// (the first one by default) is active in the preview model.
	/// </summary>
	static bool Shown(WeaponUpgrade.ID id, int weapon = 0)
	{
		return ShopScene.Weapons[weapon].AttachmentManager.GetFirst(id).gameObject.activeSelf;
	}

	/// <summary>
	/// The slot's status text, read from its child named "Info": the upgrade id before purchase,
	/// then "Equipped" or "Unequipped".
	/// </summary>
	static string Info(UIUpgradeSlot slot)
	{
		return slot.transform.Find("Info").GetComponent<Text>().text;
	}

	/// <summary>
	/// Escape is held for exactly one frame, so one key-down is seen. The extra second lets the
	/// scene change finish before the caller checks the active scene.
	/// </summary>
	static void Back()
	{
		EngineHost.SetKey(KeyCode.Escape, true);
		EngineHost.RunFrames(1);
		EngineHost.SetKey(KeyCode.Escape, false);
		EngineHost.RunSeconds(1f);
	}

	[Fact]
	public void UpgradeScreenBuysTheWeaponAndAnUpgradeShowsTheStatsAndClosesToTheMenu()
	{
		// With 300 cubes, the 200-cube gun leaves 100 after buying, and the 50-cube first slot
		// then leaves 50.
		BlockCurrency.Balance = 300;
		ShopScene.Enter();

		Assert.Equal("WeaponUpgrade", SceneManager.GetActiveScene().name);
		Assert.Equal("300", ShopScene.Currency.text);
		Assert.Equal("Tommy Gun", ShopScene.WeaponName.text);
		Assert.Equal("200", ShopScene.WeaponCost.text);
		Assert.True(ShopScene.Weapons[0].locked.gameObject.activeSelf);
		// Base stats of the locked gun; the first one, 10, rises to 15 with the scope equipped and
		// returns to 10 when it is unequipped.
		Assert.Equal(new[] { 10f, 0.7f, 40f }, Array.ConvertAll(ShopScene.Stats, s => s.value));

		ShopScene.Press(ShopScene.BuyWeapon);

		Assert.Equal(100, BlockCurrency.Balance);
		Assert.Equal("100", ShopScene.Currency.text);
		Assert.True(Data.WeaponUnlocked(WeaponID.TommyGun));
		Assert.Equal(WeaponID.TommyGun, Data.LastWeapon());
		Assert.False(ShopScene.BuyWeapon.gameObject.activeSelf);
		Assert.False(ShopScene.Weapons[0].locked.gameObject.activeSelf);

		// The first tap on an unowned slot both buys and equips it: 100 - 50 = 50.
		Tap(ShopScene.Slots[0]);

		Assert.Equal(50, BlockCurrency.Balance);
		// Ownership and equipping are separate PlayerPrefs ints, keyed weapon_upgrade_type
		// followed by "_unlocked" or "_on".
		Assert.True(PlayerPrefs.GetInt("TommyGun_Upgrade1_Scope_unlocked") == 1 && PlayerPrefs.GetInt("TommyGun_Upgrade1_Scope_on") == 1);
		Assert.Equal(15f, ShopScene.Stats[0].value);

		// Tapping an owned slot only toggles its "on" flag; nothing is charged again, so the
		// balance stays 50.
		Tap(ShopScene.Slots[0]);

		Assert.Equal(50, BlockCurrency.Balance);
		Assert.Equal(0, PlayerPrefs.GetInt("TommyGun_Upgrade1_Scope_on"));
		Assert.Equal(10f, ShopScene.Stats[0].value);

		ShopScene.Press(ShopScene.Close);
		EngineHost.RunSeconds(1f);

		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.True(Locator.Get<UIMenu>().gameObject.activeInHierarchy);
	}

	[Fact]
	public void BuyingWithTooFewCubesOpensTheFreeCubesPopupAndBackLeavesForTheMenu()
	{
		// 150 is below the gun's 200, so the purchase is refused: the balance is unchanged, the
		// popup opens, and the free-cubes button is hidden while the popup is up.
		BlockCurrency.Balance = 150;
		ShopScene.Enter();
		Assert.True(ShopScene.FreeCubes.gameObject.activeSelf);

		ShopScene.Press(ShopScene.BuyWeapon);

		Assert.Equal(150, BlockCurrency.Balance);
		Assert.False(Data.WeaponUnlocked(WeaponID.TommyGun));
		Assert.True(ShopScene.Popup.gameObject.activeSelf);
		Assert.False(ShopScene.FreeCubes.gameObject.activeSelf);

		// Escape here leaves the shop for the menu rather than just closing the popup.
		Back();

		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void SwipesMoveTheCarouselAndShowTheSelectedWeaponsLockAttachmentsAndStatsAndAnIndexPastTheEndSelectsTheLast()
	{
		// The rifle and both flags of its first scope are saved before entering, so the shop has
		// to rebuild that state from Data.
		Data.WeaponUnlocked(WeaponID.SwatRifle, true);
		Data.SaveAttachment(Data.AttachmentKey(WeaponID.SwatRifle, WeaponUpgrade.ID.Upgrade1, WeaponAttachType.Scope), "unlocked", true);
		Data.SaveAttachment(Data.AttachmentKey(WeaponID.SwatRifle, WeaponUpgrade.ID.Upgrade1, WeaponAttachType.Scope), "on", true);
		ShopScene.Enter();
		UIWeapon[] weapons = ShopScene.Weapons;
		// At the start, index 0 is centred with the Diffuse material, its right neighbour sits at
		// (2, 0, -1) with Transparent, and a weapon two steps away is inactive.
		Assert.Equal("Diffuse", weapons[0].GetComponentInChildren<MeshRenderer>().sharedMaterial.name);
		Assert.Equal(new Vector3(2, 0, -1), weapons[1].localPosition);
		Assert.Equal("Transparent", weapons[1].GetComponentInChildren<MeshRenderer>().sharedMaterial.name);
		Assert.False(weapons[2].gameObject.activeSelf);

		Drag(300, 280);
		Assert.Same(weapons[0], ShopScene.Page.Selected);

		// After a 200-pixel left swipe, the old weapon moves to (-2, 0, -1) with Transparent and a
		// half-alpha lock, and index 2 becomes a neighbour, so it is activated.
		Drag(500, 300);

		Assert.Same(weapons[1], ShopScene.Page.Selected);
		Assert.Equal(Vector3.zero, weapons[1].localPosition);
		Assert.Equal("Diffuse", weapons[1].GetComponentInChildren<MeshRenderer>().sharedMaterial.name);
		Assert.Equal(new Vector3(-2, 0, -1), weapons[0].localPosition);
		Assert.Equal("Transparent", weapons[0].GetComponentInChildren<MeshRenderer>().sharedMaterial.name);
		Assert.Equal(0.5f, weapons[0].locked.color.a);
		Assert.True(weapons[2].gameObject.activeSelf);
		Assert.Equal("Swat Rifle", ShopScene.WeaponName.text);
		Assert.False(weapons[1].locked.gameObject.activeSelf);
		Assert.False(ShopScene.BuyWeapon.gameObject.activeSelf);
		Assert.True(Shown(WeaponUpgrade.ID.Upgrade1, 1));
		Assert.Equal("Equipped", Info(ShopScene.Slots[0]));
		// 25 is the rifle's first stat with its saved, equipped scope included.
		Assert.Equal(25f, ShopScene.Stats[0].value);

		Drag(300, 500);

		Assert.Same(weapons[0], ShopScene.Page.Selected);
		Assert.Equal("Tommy Gun", ShopScene.WeaponName.text);
		Assert.True(weapons[0].locked.gameObject.activeSelf);
		Assert.True(ShopScene.BuyWeapon.gameObject.activeSelf);
		Assert.Equal(10f, ShopScene.Stats[0].value);

		// Writes the private index past the end of the three weapons; Set then has to select the
		// last one, index 2.
		Scenes.Set(ShopScene.Page, "selectedWeaponIndex", 9);
		ShopScene.Page.Set();
		Assert.Same(weapons[2], ShopScene.Page.Selected);
	}

	[Fact]
	public void AttachmentFlagsAreSavedAndOnlyTheHighestActiveOfATypeShowsAgainOnReturn()
	{
		Data.WeaponUnlocked(WeaponID.TommyGun, true);
		BlockCurrency.Balance = 1000;
		ShopScene.Enter();

		// With 1000 cubes, slots 0, 1 and 2 cost 50 + 100 + 150 = 300, leaving 700. Slots 0 and 1
		// are both scopes, so equipping the second hides the first.
		Tap(ShopScene.Slots[0]);
		Assert.True(Shown(WeaponUpgrade.ID.Upgrade1));
		Tap(ShopScene.Slots[1]);
		Tap(ShopScene.Slots[2]);
		Assert.False(Shown(WeaponUpgrade.ID.Upgrade1));
		Assert.True(Shown(WeaponUpgrade.ID.Upgrade2) && Shown(WeaponUpgrade.ID.Upgrade3));
		Assert.Equal(700, BlockCurrency.Balance);

		// Unequipping the higher scope shows the lower one again; slot 1 stays owned, with only
		// its "on" flag cleared.
		Tap(ShopScene.Slots[1]);

		Assert.True(Shown(WeaponUpgrade.ID.Upgrade1));
		Assert.False(Shown(WeaponUpgrade.ID.Upgrade2));
		Assert.Equal(1, PlayerPrefs.GetInt("TommyGun_Upgrade2_Scope_unlocked"));
		Assert.Equal(0, PlayerPrefs.GetInt("TommyGun_Upgrade2_Scope_on"));

		// Going to the menu and back in through its WeaponButton reloads the shop, so everything
		// asserted below comes from the saved flags.
		ShopScene.Press(ShopScene.Close);
		EngineHost.RunSeconds(1f);
		ShopScene.Press(GameObject.Find("WeaponButton").GetComponent<UIButton>());
		EngineHost.RunSeconds(1f);

		Assert.True(Shown(WeaponUpgrade.ID.Upgrade1) && Shown(WeaponUpgrade.ID.Upgrade3));
		Assert.False(Shown(WeaponUpgrade.ID.Upgrade2));
		Assert.Equal("Equipped", Info(ShopScene.Slots[0]));
		Assert.Equal("Unequipped", Info(ShopScene.Slots[1]));
		// Rounded to three decimals so float error in the computed second stat can't fail the
		// exact comparison.
		Assert.Equal(new[] { 15f, 0.8f, 40f }, Array.ConvertAll(ShopScene.Stats, s => (float)Math.Round(s.value, 3)));
	}

	[Fact]
	public void UpgradeSlotsShowTitleCostAndStateAndTheBuyNextButtonBuysAndEquips()
	{
		Data.WeaponUnlocked(WeaponID.TommyGun, true);
		// 120 cubes cover slot 0 (50) and slot 1 (100) but not slot 2 (150), hence interactable
		// true, true, false; the buy button offers the first unbought upgrade.
		BlockCurrency.Balance = 120;
		ShopScene.Enter();
		UIUpgradeSlot[] slots = ShopScene.Slots;

		Assert.Equal(new[] { "Scope", "Scope", "Muzzle" }, Array.ConvertAll(slots, s => s.TitleLabel));
		Assert.Equal(new[] { "50", "100", "150" }, Array.ConvertAll(slots, s => s.CostLabel));
		Assert.Equal("Upgrade1", Info(slots[0]));
		Assert.Equal(new[] { true, true, false }, Array.ConvertAll(slots, s => s.interactable));
		Assert.Equal("Buy Scope", ShopScene.BuyUpgradeText.text);
		Assert.Equal("50", ShopScene.BuyUpgradeCost.text);

		// Buying through the button unlocks and equips slot 0 and hides its cost. The 70 left is
		// below slot 1's 100, so that slot turns non-interactable while the button moves on to it.
		ShopScene.Press(ShopScene.BuyUpgrade);

		Assert.Equal(70, BlockCurrency.Balance);
		Assert.True(slots[0].Unlocked && slots[0].On);
		Assert.Equal("Equipped", Info(slots[0]));
		Assert.False(slots[0].transform.Find("Cost").gameObject.activeSelf);
		Assert.Equal("100", ShopScene.BuyUpgradeCost.text);
		Assert.False(slots[1].interactable);

		// A tap on an unaffordable slot changes neither the balance nor the slot.
		Tap(slots[2]);

		Assert.Equal(70, BlockCurrency.Balance);
		Assert.False(slots[2].Unlocked);
	}

	[Fact]
	public void AnUpgradeOfATypeWithoutAnIconShowsItsTitleAndTheSlotKeepsWorkingForTheNextWeapon()
	{
		Data.WeaponUnlocked(WeaponID.TommyGun, true);
		Data.WeaponUnlocked(WeaponID.SwatRifle, true);
		// The rifle's third upgrade is of a type the slot has no icon for.
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			// The hook runs on every scene load but acts only on the shop, changing the private
			// type of the rifle's third upgrade before the slots read it.
			if (scene.name == "WeaponUpgrade")
				Scenes.Set(ShopScene.Weapons[1].AttachmentManager.Get(WeaponUpgrade.ID.Upgrade3)[0], "_type", WeaponAttachType.Other);
		};
		ShopScene.Enter();
		UIUpgradeSlot slot = ShopScene.Slots[2];
		Assert.Equal("Muzzle", slot.TitleLabel);

		Drag(500, 300);
		Assert.Equal("Other", slot.TitleLabel);
		Assert.False(slot.transform.Find("MuzzleIcon").gameObject.activeSelf);

		// Swiping back shows the slot resets its title and icon from the selected weapon instead
		// of keeping the rifle's state.
		Drag(300, 500);
		Assert.Same(ShopScene.Weapons[0], ShopScene.Page.Selected);
		Assert.Equal("Muzzle", slot.TitleLabel);
		Assert.True(slot.transform.Find("MuzzleIcon").gameObject.activeSelf);
	}

	[Fact]
	public void FreeCubesAdsAddTheRewardCubes()
	{
		// Each rewarded ad adds 100 cubes: 50, then 150 after the first, then 250 after the
		// second.
		BlockCurrency.Balance = 50;
		// The fallback ad settings (every slot on Unity Ads), whatever an earlier test loaded.
		AdCentral.LoadJsonAdSlots(AdCentral.JsonSource.Override, AdCentralUtility.Fallback);
		ShopScene.Enter();
		// Console output is captured so the ad-shown log lines can be counted; the finally block
		// restores it even when an assert inside fails.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			ShopScene.Press(ShopScene.FreeCubes);
			Assert.Equal("150", ShopScene.Currency.text);
			Assert.True(ShopScene.FreeCubes.gameObject.activeSelf);
			// Buying the 200-cube gun with 150 opens the popup instead, and its watch-video button
			// shows the second ad.
			ShopScene.Press(ShopScene.BuyWeapon);
			ShopScene.Press(ShopScene.WatchVideo);
		}
		finally
		{
			Console.SetOut(console);
		}

		// Splitting on the log text yields one more piece than there are matches, so two pieces
		// plus one means two ads.
		Assert.Equal(2, output.ToString().Split("Unity Ads shown (Ad5Death)").Length - 1);
		Assert.Equal(250, BlockCurrency.Balance);
		Assert.Equal("250", ShopScene.Currency.text);
		Assert.False(ShopScene.Popup.gameObject.activeSelf);
		Assert.False(ShopScene.FreeCubes.gameObject.activeSelf);
		// The ad flow must leave the game's time scale back at normal speed.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void CurrencyUiCountsTowardTheBalanceAndShowsIt()
	{
		// The counter shows "x " plus the balance; on its first frame it shows 5 and starts the
		// CubesAmount pulse.
		BlockCurrency.Balance = 5;
		GameObject go = Scenes.Create("CubeCounter");
		CubePickupUI counter = go.AddComponent<CubePickupUI>();
		counter.label = go.AddComponent<Text>();
		counter.panel = go.AddComponent<RectTransform>();
		counter.EarningSound = AudioClip.Create("Earn", 44100, 1, 44100, false);
		AudioSource audio = go.AddComponent<AudioSource>();
		Animation pulse = go.AddComponent<Animation>();
		pulse.AddClip(new AnimationClip { length = 1f }, "CubesAmount");
		go.AddComponent<CurrencyScaleAnimation>();
		go.SetActive(true);
		EngineHost.RunFrames(1);
		Assert.Equal("x 5", counter.label.text);
		Assert.True(pulse["CubesAmount"].normalizedTime > 0f);

		// After adding 20, the label counts up over frames instead of jumping: ten frames later it
		// is strictly between 5 and 25, with the earning colour, sound and an enlarged panel.
		BlockCurrency.Add(20);
		EngineHost.RunFrames(10);

		int shown = int.Parse(counter.label.text.Substring(2));
		Assert.InRange(shown, 6, 24);
		Assert.Equal(counter.EarningColor, (Color32)counter.label.color);
		Assert.True(audio.isPlaying);
		Assert.True(counter.panel.localScale.x > 1f);

		// Three seconds is enough for the count to reach 25 and for the colour and scale to reset.
		EngineHost.RunSeconds(3f);

		Assert.Equal("x 25", counter.label.text);
		Assert.Equal(Color.white, counter.label.color);
		Assert.Equal(1f, counter.panel.localScale.x);

		BlockCurrency.Remove(10);
		EngineHost.RunFrames(5);
		Assert.Equal(counter.SpendingColor, (Color32)counter.label.color);

		// CubesAmountText fills its Text on activation in the same format: 25 - 10 = 15.
		GameObject amount = Scenes.Create("CubesAmount");
		Text text = amount.AddComponent<Text>();
		amount.AddComponent<CubesAmountText>();
		amount.SetActive(true);
		Assert.Equal("x 15", text.text);
	}

	[Fact]
	public void GunShopBuysAClickedGunWithGoldRefusesWhenShortAndRemembersOwnership()
	{
		// This shop reads the plain "Currency" pref, not BlockCurrency. 150 pays for the 100-cube
		// AK47 and leaves 50, which can't pay for the 100-cube Shotgun.
		PlayerPrefs.SetInt("Currency", 150);
		BuyGun[] guns = { Gun("AK47", 100), Gun("Shotgun", 100) };
		EngineHost.RunFrames(1);

		EngineHost.ClickObject(guns[0].gameObject);

		Assert.Equal(50, PlayerPrefs.GetInt("Currency"));
		Assert.Equal(1, PlayerPrefs.GetInt("AK47"));
		Assert.Equal(guns[0].CashRegister, guns[0].GetComponent<AudioSource>().clip);

		EngineHost.ClickObject(guns[1].gameObject);

		Assert.Equal(50, PlayerPrefs.GetInt("Currency"));
		Assert.Equal(0, PlayerPrefs.GetInt("Shotgun"));
		Assert.Equal(guns[1].FailSound, guns[1].GetComponent<AudioSource>().clip);

		// The AK47's owned flag survives the reset, so clicking it again charges nothing and plays
		// the click sound.
		EngineHost.Reset();
		PlayerPrefs.SetInt("Currency", 500);
		BuyGun owned = Gun("AK47", 100);
		EngineHost.RunFrames(1);
		EngineHost.ClickObject(owned.gameObject);

		Assert.Equal(500, PlayerPrefs.GetInt("Currency"));
		Assert.Equal(owned.GunClicked, owned.GetComponent<AudioSource>().clip);
	}

	/// <summary>
	/// Builds a clickable gun with a collider, styles for its GUI drawing, and three distinct
	/// clips, so the AudioSource's clip shows which outcome happened.
	/// </summary>
	static BuyGun Gun(string name, int cost)
	{
		GameObject go = Scenes.Create(name);
		go.AddComponent<BoxCollider>();
		go.AddComponent<AudioSource>();
		BuyGun gun = go.AddComponent<BuyGun>();
		gun.gunCost = cost;
		gun.GunNameStyle = new GUIStyle();
		gun.GunBGStyle = new GUIStyle();
		gun.GunClicked = AudioClip.Create("Click", 4410, 1, 44100, false);
		gun.CashRegister = AudioClip.Create("Cash", 4410, 1, 44100, false);
		gun.FailSound = AudioClip.Create("Fail", 4410, 1, 44100, false);
		go.SetActive(true);
		return gun;
	}

	[Fact]
	public void RewardImagesShowTheLevelsWeaponLockedOrUnlocked()
	{
		// Fields are written through one boxed object and unboxed only afterwards, so if the type
		// is a value type the private writes land on the copy that is then read.
		PlayerWeaponSettings settings = ScriptableObject.CreateInstance<PlayerWeaponSettings>();
		Scenes.Set(settings, "unlockables", new[] { WeaponID.TommyGun, WeaponID.SwatRifle });
		Sprite grey = new Sprite(), colour = new Sprite();
		object boxed = new UIWeaponReward();
		Scenes.Set(boxed, "settings", settings);
		Scenes.Set(boxed, "element", new[]
		{
			new UIWeaponReward.Element { id = WeaponID.TommyGun, sprLock = new Sprite(), sprUnlock = new Sprite() },
			new UIWeaponReward.Element { id = WeaponID.SwatRifle, sprLock = grey, sprUnlock = colour },
		});
		UIWeaponReward reward = (UIWeaponReward)boxed;

		Assert.Equal(WeaponID.SwatRifle, reward.GetElement(1).id);
		// The sprite follows the saved unlock flag at the moment of the call: grey while locked,
		// colour once unlocked.
		Assert.Same(grey, reward.GetSprite(1));
		Data.WeaponUnlocked(WeaponID.SwatRifle, true);
		Assert.Same(colour, reward.GetSprite(1));

		GameObject go = Scenes.Create("CongratsWeaponImage");
		Image image = go.AddComponent<Image>();
		WeaponImageSwap swap = go.AddComponent<WeaponImageSwap>();
		swap.m_Grey = new[] { new Sprite(), grey };
		swap.m_Colour = new[] { new Sprite(), colour };
		go.SetActive(true);
		// Index 1 picks the second entry of both sprite arrays.
		swap.m_Index = 1;
		swap.SetWeapon();
		Assert.Same(grey, image.sprite);
		swap.m_WeaponUnlocked = true;
		swap.SetWeapon();
		Assert.Same(colour, image.sprite);
	}

	[Fact]
	public void DataKeepsUnlocksAttachmentsTutorialWeaponSpawnAndDifficultyAcrossRuns()
	{
		// Defaults of fresh data: no weapon and a zero spawn point.
		Assert.Equal(WeaponID.Unarmed, Data.LastWeapon());
		Assert.Equal(Vector3.zero, Data.PlayerSpawnPoint());
		string key = Data.AttachmentKey(WeaponID.AK47, WeaponUpgrade.ID.Upgrade2, WeaponAttachType.Scope);
		Data.WeaponUnlocked(WeaponID.AK47, true);
		Data.SaveAttachment(key, "on", true);
		Data.FinishedTutorial(true);
		Data.ReplayingTutorial(false);
		Data.LastWeapon(WeaponID.Shotgun);
		Data.PlayerSpawnPoint(new Vector3(1.5f, 2f, -3f));
		Data.PlayerSpawnRotation(new Quaternion(0f, 0.6f, 0f, 0.8f));
		Data.DifficultySelected(2);
		// Quit followed by a reset stands for a new run, so every value below must come back from
		// storage.
		Application.Quit();
		EngineHost.Reset();

		Assert.True(Data.WeaponUnlocked(WeaponID.AK47));
		Assert.False(Data.WeaponUnlocked(WeaponID.M4));
		Assert.Equal(1, PlayerPrefs.GetInt("AK47_Upgrade2_Scope_on"));
		Assert.True(Data.LoadAttachment(key, "on"));
		// Only "on" was saved; "unlocked" is a separate flag and stays false.
		Assert.False(Data.LoadAttachment(key, "unlocked"));
		Assert.True(Data.FinishedTutorial());
		Assert.False(Data.ReplayingTutorial());
		Assert.Equal(WeaponID.Shotgun, Data.LastWeapon());
		Assert.Equal(new Vector3(1.5f, 2f, -3f), Data.PlayerSpawnPoint());
		Assert.Equal(new Quaternion(0f, 0.6f, 0f, 0.8f), Data.PlayerSpawnRotation());
		Assert.Equal(2, Data.DifficultySelected());
	}
}
