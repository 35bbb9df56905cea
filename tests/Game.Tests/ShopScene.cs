// The WeaponUpgrade scene's contents, created when it loads: the upgrade screen, its free-cubes popup, the
// upgrade slots and the weapon carousel of three weapons, with the inspector values the scene gives them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class ShopScene
{
	/// <summary>
	/// These static fields hold the parts from the latest Build so tests can reach them; each new
	/// Build overwrites them.
	/// </summary>
	public static UIWeaponUpgradeScreen Screen;
	public static WeaponWorldSpacePage Page;
	public static UIWeaponUpgradePopup Popup;
	public static UIUpgradeSlot[] Slots;
	public static UIWeapon[] Weapons;
	public static UIButton BuyWeapon, Close, FreeCubes, BuyUpgrade, WatchVideo;
	public static Text Currency, WeaponName, WeaponCost, BuyUpgradeText, BuyUpgradeCost;
	public static Slider[] Stats;
	public static UISwipe Swipe;

	public static void Register()
	{
		// Build runs on every load of WeaponUpgrade. Calling Register twice would build the scene
		// twice per load.
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			if (scene.name == "WeaponUpgrade")
				Build();
		};
	}

	// The player's way in: the menu's weapon button, then the loading screen.
	public static void Enter()
	{
		// Starts the game from LaunchController's assembly and lets 3.2 s run. If WeaponButton is
		// not found by then, GetComponent on the null result throws.
		EngineHost.Start(typeof(LaunchController).Assembly);
		EngineHost.RunSeconds(3.2f);
		Press(GameObject.Find("WeaponButton").GetComponent<UIButton>());
		EngineHost.RunSeconds(1f);
	}

	public static void Press(UIButton button)
	{
		// These presses pass null pointer data, so no position is supplied.
		button.OnPointerDown(null);
		button.OnPointerUp(null);
	}

	static T Child<T>(string name, Transform parent) where T : Component
	{
		// Unlike the parts that are filled in before activation, this child is activated right
		// after its component is added.
		GameObject go = Scenes.Create(name, parent);
		T c = go.AddComponent<T>();
		go.SetActive(true);
		return c;
	}

	static Weapon.Values Values(float damage, float fireRate, float range, float fov)
	{
		return new Weapon.Values { damage = damage, fireRate = fireRate, range = range, fov = fov };
	}

	static WeaponUpgrade Upgrade(WeaponUpgrade.ID id, int cost, Weapon.Values values)
	{
		WeaponUpgrade upgrade = new WeaponUpgrade { id = id, values = values };
		// cost is set by name through Scenes.Set, as are the other fields set this way below.
		Scenes.Set(upgrade, "cost", cost);
		return upgrade;
	}

	static UIWeapon BuildWeapon(WeaponID id, int cost, Weapon.Values values, Transform parent, Material material)
	{
		GameObject prefab = Scenes.Create(id + "Prefab");
		Weapon weapon = prefab.AddComponent<Weapon>();
		weapon.id = id;
		weapon.values = values;

		// The stats refer to the separate prefab object and its Weapon component built just above.
		WeaponStats stats = ScriptableObject.CreateInstance<WeaponStats>();
		Scenes.Set(stats, "_id", id);
		Scenes.Set(stats, "cost", cost);
		Scenes.Set(stats, "_weapon", weapon);
		// Every weapon gets the same three upgrades, costing 50, 100 and 150. They carry 5 damage
		// and 40 fov, then 20 range and 30 fov, then -0.1 fireRate.
		Scenes.Set(stats, "upgrade", new[]
		{
			Upgrade(WeaponUpgrade.ID.Upgrade1, 50, Values(5, 0, 0, 40)),
			Upgrade(WeaponUpgrade.ID.Upgrade2, 100, Values(0, 0, 20, 30)),
			Upgrade(WeaponUpgrade.ID.Upgrade3, 150, Values(0, -0.1f, 0, 0)),
		});

		GameObject go = Scenes.Create(id.ToString(), parent);
		UIWeapon ui = go.AddComponent<UIWeapon>();
		ui.id = id;
		MeshRenderer model = Child<MeshRenderer>("Model", go.transform);
		model.sharedMaterial = material;
		ui.locked = Child<SpriteRenderer>("Locked", go.transform);
		ui.lockedIcon = Child<SpriteRenderer>("LockedIcon", go.transform);
		// The renderer list covers the model and both lock sprites.
		Scenes.Set(ui, "renderer", new Renderer[] { model, ui.locked, ui.lockedIcon });
		Scenes.Set(ui, "_stats", stats);

		// Each upgrade maps to one attachment object under the model: Upgrade1 and Upgrade2 to
		// scopes, Upgrade3 to a muzzle.
		WeaponAttachmentManager manager = new WeaponAttachmentManager();
		Scenes.Set(manager, "attachment", new[]
		{
			Attachment(WeaponUpgrade.ID.Upgrade1, WeaponAttachType.Scope, "RedDot", model.transform),
			Attachment(WeaponUpgrade.ID.Upgrade2, WeaponAttachType.Scope, "LongScope", model.transform),
			Attachment(WeaponUpgrade.ID.Upgrade3, WeaponAttachType.Muzzle, "Compensator", model.transform),
		});
		Scenes.Set(ui, "attachmentManager", manager);
		return ui;
	}

	static WeaponAttachment Attachment(WeaponUpgrade.ID id, WeaponAttachType type, string name, Transform parent)
	{
		WeaponAttachment att = new WeaponAttachment();
		Scenes.Set(att, "_upgradeID", id);
		Scenes.Set(att, "_type", type);
		Scenes.Set(att, "_gameObject", Scenes.Create(name, parent));
		return att;
	}

	static UIUpgradeSlot BuildSlot(WeaponUpgrade.ID id, Transform parent)
	{
		GameObject go = Scenes.Create("Slot" + id, parent);
		go.AddComponent<Button>();
		UIUpgradeSlot slot = go.AddComponent<UIUpgradeSlot>();
		Scenes.Set(slot, "_type", id);
		List<UIUpgradeSlot.Icon> icons = new List<UIUpgradeSlot.Icon>();
		// There is one icon per attach type, and only the Scope icon starts active.
		foreach (WeaponAttachType type in new[] { WeaponAttachType.Scope, WeaponAttachType.Clip, WeaponAttachType.Muzzle })
		{
			GameObject icon = Scenes.Create(type + "Icon", go.transform);
			icon.SetActive(type == WeaponAttachType.Scope);
			icons.Add(new UIUpgradeSlot.Icon { type = type, gameObject = icon });
		}
		Scenes.Set(slot, "icon", icons.ToArray());
		UIUpgradeSlot.FX fx = new UIUpgradeSlot.FX();
		Scenes.Set(fx, "animatorBuyable", Child<Animator>("Buyable", go.transform));
		Scenes.Set(fx, "animatorEquipped", Child<Animator>("Equipped", go.transform));
		Scenes.Set(slot, "fx", fx);
		Scenes.Set(slot, "titleLabel", Child<Text>("Title", go.transform));
		Scenes.Set(slot, "costLabel", Child<Text>("Cost", go.transform));
		Scenes.Set(slot, "infoLabel", Child<Text>("Info", go.transform));
		Scenes.Set(slot, "cubeIcon", Child<Image>("CubeIcon", go.transform));
		Scenes.Set(slot, "image", Child<Image>("Image", go.transform));
		// The sprites are named so tests can tell equipped from unequipped by sprite name.
		Scenes.Set(slot, "spriteOn", new Sprite { name = "Equipped" });
		Scenes.Set(slot, "spriteOff", new Sprite { name = "NotEquipped" });
		// The slot is activated only after every field is set.
		go.SetActive(true);
		return slot;
	}

	public static void Build()
	{
		GameObject world = Scenes.Create("WeaponPage");
		Page = world.AddComponent<WeaponWorldSpacePage>();
		// One transparent material is shared by all three weapon models and the page.
		Material transparent = new Material(Shader.Find("Transparent/Diffuse")) { name = "Transparent" };
		// The weapons, in this order, cost 200, 500 and 800, and form the page's weapon array.
		Weapons = new[]
		{
			BuildWeapon(WeaponID.TommyGun, 200, Values(10, 0.3f, 40, 60), world.transform, transparent),
			BuildWeapon(WeaponID.SwatRifle, 500, Values(20, 0.2f, 60, 60), world.transform, transparent),
			BuildWeapon(WeaponID.Crossbow, 800, Values(40, 0.8f, 80, 60), world.transform, transparent),
		};
		Scenes.Set(Page, "weapon", Weapons);
		Scenes.Set(Page, "scrollTime", 0.25f);
		Scenes.Set(Page, "spacing", new Vector3(2f, 0f, 1f));
		Scenes.Set(Page, "diffuse", new Material(Shader.Find("Standard")) { name = "Diffuse" });
		Scenes.Set(Page, "transparent", transparent);

		GameObject canvas = Scenes.Create("WeaponUpgradeCanvas");
		canvas.AddComponent<Canvas>();
		Swipe = Child<UISwipe>("SwipeArea", canvas.transform);
		Scenes.Set(Page, "swipe", Swipe);

		GameObject screenGo = Scenes.Create("WeaponUpgradeScreen", canvas.transform);
		Screen = screenGo.AddComponent<UIWeaponUpgradeScreen>();
		Scenes.Set(Screen, "rewardedCubes", 100);
		// The Text and UIButton parts are wired into the screen by field name and also kept in the
		// static fields.
		Scenes.Set(Screen, "weaponName", WeaponName = Child<Text>("WeaponName", screenGo.transform));
		Scenes.Set(Screen, "UICurrency", Currency = Child<Text>("Currency", screenGo.transform));
		Scenes.Set(Screen, "UIWeaponCost", WeaponCost = Child<Text>("WeaponCost", screenGo.transform));
		Scenes.Set(Screen, "closeButton", Close = Child<UIButton>("CloseButton", screenGo.transform));
		Scenes.Set(Screen, "freeCubesButton", FreeCubes = Child<UIButton>("FreeCubesButton", screenGo.transform));
		Scenes.Set(Screen, "freeCubesText", Scenes.Create("FreeCubesText", screenGo.transform));
		Scenes.Set(Screen, "buyWeaponButton", BuyWeapon = Child<UIButton>("BuyWeaponButton", screenGo.transform));
		Scenes.Set(Screen, "plusButton", Child<UIButton>("PlusButton", screenGo.transform));
		Scenes.Set(Screen, "magicButton", Child<UIButton>("MagicButton", screenGo.transform));
		Scenes.Set(Screen, "page", Page);
		Scenes.Set(Screen, "buyWeaponAnimator", Child<Animator>("BuyWeaponFX", screenGo.transform));
		Scenes.Set(Screen, "currencyAnimator", Child<Animator>("CurrencyFX", screenGo.transform));
		// The screen's maxValues are 50 damage, 1 fire rate, 100 range and 60 fov.
		Scenes.Set(Screen, "maxValues", Values(50, 1, 100, 60));
		Stats = new[] { Child<Slider>("Damage", screenGo.transform), Child<Slider>("FireRate", screenGo.transform), Child<Slider>("Range", screenGo.transform) };
		Scenes.Set(Screen, "statsSlider", Stats);

		Slots = new[] { BuildSlot(WeaponUpgrade.ID.Upgrade1, screenGo.transform), BuildSlot(WeaponUpgrade.ID.Upgrade2, screenGo.transform), BuildSlot(WeaponUpgrade.ID.Upgrade3, screenGo.transform) };
		// The screen and the slot manager share the same three slots.
		Scenes.Set(Screen, "toggleUpgrade", Slots);
		GameObject managerGo = Scenes.Create("UpgradeSlotManager", screenGo.transform);
		UIUpgradeSlotManager manager = managerGo.AddComponent<UIUpgradeSlotManager>();
		Scenes.Set(manager, "slots", Slots);
		Scenes.Set(manager, "buyUpgradeButtonText", BuyUpgradeText = Child<Text>("BuyUpgradeText", managerGo.transform));
		Scenes.Set(manager, "buyUpgradeButtonCostText", BuyUpgradeCost = Child<Text>("BuyUpgradeCost", managerGo.transform));
		Scenes.Set(manager, "blockIcon", Child<Image>("BlockIcon", managerGo.transform));
		Scenes.Set(manager, "buyUpgradeButton", BuyUpgrade = Child<UIButton>("BuyUpgradeButton", managerGo.transform));
		managerGo.SetActive(true);
		Scenes.Set(Screen, "upgradeSlotManager", manager);

		GameObject popupGo = Scenes.Create("FreeCubesPopup", canvas.transform);
		Popup = popupGo.AddComponent<UIWeaponUpgradePopup>();
		Scenes.Set(Popup, "closeButton", Child<UIButton>("CloseButton", popupGo.transform));
		// The value goes to the field named wacthVideosButton, spelled as Scenes.Set is given it.
		Scenes.Set(Popup, "wacthVideosButton", WatchVideo = Child<UIButton>("WatchVideoButton", popupGo.transform));
		Scenes.Set(Popup, "currencyAnimator", Child<Animator>("CurrencyFX", popupGo.transform));

		GameObject finder = Scenes.Create("Finder");
		// Finder receives the screen, popup and page as its item list.
		Scenes.Set(finder.AddComponent<Finder>(), "item", new List<Object> { Screen, Popup, Page });
		finder.SetActive(true);
		// Wiring is finished before this point. The weapons, page world, screen and canvas are
		// activated last, in this order.
		foreach (UIWeapon weapon in Weapons)
			weapon.gameObject.SetActive(true);
		world.SetActive(true);
		screenGo.SetActive(true);
		canvas.SetActive(true);
	}
}
