// The weapons' side of a level around LevelScene's player, weapons and PlayerWeaponSettings asset: pickups,
// gun spots, shootable targets, the HUD's free-ammo button and the launch scene's power-up popup, with the
// inspector values the scenes give them.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class WeaponScene
{
	// A pickup at the position, set up before it wakes: touch pickups are triggers on layer 2 (Ignore Raycast);
	// a "Usable" one is a solid box the player's look ray finds.
	public static T Pickup<T>(Vector3 position, Action<T> set = null, bool usable = false) where T : Component
	{
		GameObject go = Scenes.Create(typeof(T).Name);
		go.transform.position = position;
		go.AddComponent<BoxCollider>().isTrigger = !usable;
		if (usable)
			go.tag = "Usable";
		else
			go.layer = 2;
		T pickup = go.AddComponent<T>();
		set?.Invoke(pickup);
		go.SetActive(true);
		return pickup;
	}

	// A prefab: active under an inactive holder, so that it stays out of play and its copies wake.
	public static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = Scenes.Create(name, Scenes.Create("Prefabs").transform);
		foreach (Type type in components)
			go.AddComponent(type);
		go.SetActive(true);
		return go;
	}

	public static AudioClip Clip(string name, float seconds = 0.5f)
	{
		return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
	}

	// A shootable enemy body with its health.
	public static Stats Target(Vector3 position, float health)
	{
		GameObject go = Scenes.Create("Enemy");
		go.tag = "Enemy";
		go.transform.position = position;
		go.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
		Stats stats = go.AddComponent<Stats>();
		stats.MaxHealth = health;
		Scenes.Set(stats, "events", new Stats.Events { onDamageTaken = new UnityEvent(), onNoMoreHealth = new UnityEvent() });
		go.SetActive(true);
		return stats;
	}

	// The HUD's free-ammo button with its "watch video" label.
	public static EarnAmmoScript FreeAmmoButton()
	{
		UIManager ui = Locator.Get<UIManager>();
		GameObject go = Scenes.Create("FreeAmmoButton", ui.m_GamePlayCanvas.transform);
		go.AddComponent<Button>();
		EarnAmmoScript earn = go.AddComponent<EarnAmmoScript>();
		Scenes.Set(earn, "watchVideoText", Child<Text>("WatchVideoText", go.transform).gameObject);
		Scenes.Set(earn, "earnAmmoText", Child<Text>("EarnAmmoText", go.transform));
		go.SetActive(true);
		ui.m_EarnAmmoButton = earn;
		return earn;
	}

	// The launch scene's power-up popup, on the first child of UIManager's power-up canvas (closed until
	// the level select opens it).
	public static PowerUpManager PowerUpPopup()
	{
		GameObject go = Locator.Get<UIManager>().m_PowerUpCanvas.transform.GetChild(0).gameObject;
		go.SetActive(false);
		PowerUpManager popup = go.AddComponent<PowerUpManager>();
		Scenes.Set(popup, "title", Child<Text>("Title", go.transform));
		Scenes.Set(popup, "image", Child<Image>("PowerUpImage", go.transform));
		Scenes.Set(popup, "spriteSprint", new Sprite { name = "Sprint" });
		Scenes.Set(popup, "spriteSpecialBullet", new Sprite { name = "SpecialBullet" });
		Scenes.Set(popup, "spriteDoubleDamage", new Sprite { name = "DoubleDamage" });
		Scenes.Set(popup, "spriteBodyArmor", new Sprite { name = "BodyArmor" });
		Scenes.Set(popup, "panelCongratulations", Child<RectTransform>("Congratulations", go.transform).gameObject);
		GameObject close = Child<Button>("CloseButton", go.transform).gameObject;
		close.GetComponent<Button>().onClick.AddListener(popup.NoThanks);
		close.SetActive(false);
		Scenes.Set(popup, "closeButton", close);
		GameObject earn = Child<RectTransform>("EarnPanel", go.transform).gameObject;
		object panel = Activator.CreateInstance(typeof(PowerUpManager).GetNestedType("PanelEarn", System.Reflection.BindingFlags.NonPublic));
		Scenes.Set(panel, "main", earn);
		Button watch = Child<Button>("WatchButton", earn.transform);
		watch.onClick.AddListener(popup.EarnPowerUp);
		Scenes.Set(panel, "buttonGameObject", watch.gameObject);
		Button noThanks = Child<Button>("NoThanksButton", earn.transform);
		noThanks.onClick.AddListener(popup.NoThanks);
		Scenes.Set(panel, "noThanksGameObject", noThanks.gameObject);
		Scenes.Set(panel, "noInternetGameObject", Child<Text>("NoInternet", earn.transform).gameObject);
		Scenes.Set(popup, "panelEarn", panel);
		return popup;
	}

	// A held-power-up icon of the given type.
	public static Image PowerUpIcon(PowerUp.Type type, Transform parent)
	{
		GameObject go = Scenes.Create(type + "Icon", parent);
		Image image = go.AddComponent<Image>();
		PowerUpSwapScript swap = go.AddComponent<PowerUpSwapScript>();
		swap.m_Type = type;
		swap.m_Colour = new Sprite { name = type + "Colour" };
		swap.m_Grey = new Sprite { name = type + "Grey" };
		go.SetActive(true);
		return image;
	}

	static T Child<T>(string name, Transform parent) where T : Component
	{
		GameObject go = Scenes.Create(name, parent);
		T c = go.AddComponent<T>();
		go.SetActive(true);
		return c;
	}
}
