// What a level scene (Level1…Level6) holds around the player, with the inspector values the level gives:
// the floor, the "FPS Player", its "FPS Camera" rig with the main camera, "FPS Weapons" with the weapons of
// the PlayerWeaponSettings asset and the enemy parent. The HUD, the level clock and the difficulty are the
// launch scene's (Scenes.BuildLaunch). Triggers and volumes belong on layer 2 (Ignore Raycast), as in the levels.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class LevelScene
{
	// The weapons asset of the last level built: Unarmed, M1911 (zoomable) and Machete start unlocked.
	public static PlayerWeaponSettings Settings { get; private set; }

	// Starts the game, loads the level (built on each load), lets setup set inspector values before Start, runs one frame.
	public static FPSPlayer Load(string level = "Level1", System.Action<FPSPlayer> setup = null)
	{
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			if (SceneManagement.IsLevel)
				Build();
		};
		EngineHost.Start(typeof(FPSPlayer).Assembly);
		EngineHost.LoadScene(level);
		setup?.Invoke(Locator.Get<FPSPlayer>());
		EngineHost.RunFrames(1);
		return Locator.Get<FPSPlayer>();
	}

	// Builds the level's objects into the active scene and returns its FPSPlayer (started on the next frame).
	public static FPSPlayer Build()
	{
		GameObject floor = Scenes.Create("Floor");
		floor.AddComponent<BoxCollider>().size = new Vector3(200f, 1f, 200f);
		floor.transform.position = new Vector3(0f, -0.5f, 0f);
		floor.SetActive(true);

		Active("Enemies").AddComponent<EnemyManager>();

		GameObject prefabs = Active("Prefabs");
		Settings = ScriptableObject.CreateInstance<PlayerWeaponSettings>();
		Scenes.Set(Settings, "unlockables", new[] { WeaponID.Shotgun, WeaponID.MP5, WeaponID.AK47, WeaponID.M4, WeaponID.Sniper, WeaponID.Bow });
		Scenes.Set(Settings, "weapons", new[]
		{
			WeaponPrefab(WeaponID.Unarmed, prefabs.transform, true),
			WeaponPrefab(WeaponID.Machete, prefabs.transform, true),
			WeaponPrefab(WeaponID.M1911, prefabs.transform, true),
			WeaponPrefab(WeaponID.Shotgun, prefabs.transform, false)
		});

		GameObject player = Scenes.Create("FPS Player");
		player.tag = "Player";
		player.transform.position = new Vector3(0f, 1f, 0f);
		Rigidbody body = player.AddComponent<Rigidbody>();
		player.AddComponent<CapsuleCollider>();
		player.AddComponent<AudioSource>();
		player.AddComponent<InputControl>();
		FPSPlayer fps = player.AddComponent<FPSPlayer>();
		player.AddComponent<FPSRigidBodyWalker>();
		Scenes.Set(player.AddComponent<Movement>(), "_rigidbody", body);
		BounceEffect bounce = player.AddComponent<BounceEffect>();
		Scenes.Set(bounce, "offset", 0.2f);
		Scenes.Set(bounce, "layerMask", (LayerMask)1);
		player.AddComponent<Ironsights>();
		player.AddComponent<HorizontalBob>();
		player.AddComponent<WorldRecenter>();

		GameObject rig = Scenes.Create("FPS Camera");
		rig.transform.position = new Vector3(0f, 1.7f, 0f);
		rig.AddComponent<SmoothMouseLook>();
		GameObject view = Scenes.Create("Main Camera", rig.transform);
		view.tag = "MainCamera";
		view.AddComponent<Camera>();
		view.AddComponent<Animation>().AddClip(new AnimationClip { length = 0.35f }, "CameraSwitch");
		view.AddComponent<CameraKick>().playerObj = player;
		view.SetActive(true);

		GameObject weapons = Scenes.Create("FPS Weapons");
		weapons.AddComponent<AudioSource>();
		weapons.AddComponent<AudioSource>();
		PlayerWeapons manager = weapons.AddComponent<PlayerWeapons>();
		Scenes.Set(manager, "settings", Settings);
		manager.playerObj = player;
		manager.cameraObj = rig;
		manager.weaponObj = weapons;
		weapons.AddComponent<WeaponEffects>();

		fps.GameStyle = new GUIStyle();
		fps.weaponObj = weapons;
		fps.children = new[] { weapons };
		fps.showHelpText = false;
		fps.painTexture = new Texture2D(4, 4);
		fps.painFadeObj = Prefab("PainFade", prefabs.transform, typeof(PainFade));
		fps.levelLoadFadeObj = Prefab("LevelLoadFade", prefabs.transform, typeof(LevelLoadFade));
		fps.hungerGuiObj = Prefab("HungerGUI", prefabs.transform, typeof(GUIText), typeof(HungerText));
		Prefab("Shadow", fps.hungerGuiObj.transform, typeof(GUIText), typeof(HungerText));
		fps.thirstGuiObj = Prefab("ThirstGUI", prefabs.transform, typeof(GUIText), typeof(ThirstText));
		Prefab("Shadow", fps.thirstGuiObj.transform, typeof(GUIText), typeof(ThirstText));

		PauseManager pause = Locator.Get<UIManager>().GetComponentInChildren<PauseManager>(true);
		object reward = new UIWeaponReward();
		Scenes.Set(reward, "settings", Settings);
		UIWeaponReward.Element element = new UIWeaponReward.Element { id = WeaponID.Shotgun, sprUnlock = new Sprite { name = "ShotgunWon" }, sprLock = new Sprite { name = "ShotgunLocked" } };
		Scenes.Set(reward, "element", new[] { element });
		Scenes.Set(pause, "weaponReward", reward);

		player.SetActive(true);
		rig.SetActive(true);
		weapons.SetActive(true);
		return fps;
	}

	static GameObject Active(string name)
	{
		GameObject go = Scenes.Create(name);
		go.SetActive(true);
		return go;
	}

	// An active prefab under the holder, so that its copies run their coroutines.
	static GameObject Prefab(string name, Transform holder, params System.Type[] components)
	{
		GameObject go = Scenes.Create(name, holder);
		foreach (System.Type type in components)
			go.AddComponent(type);
		go.SetActive(true);
		return go;
	}

	// An inactive weapon prefab with the sprint clips and the mesh's "Neutral" clip that PlayerWeapons plays.
	static Weapon WeaponPrefab(WeaponID id, Transform holder, bool started)
	{
		GameObject go = Scenes.Create(id.ToString(), holder);
		Weapon weapon = go.AddComponent<Weapon>();
		weapon.id = id;
		weapon.startedWeapon = started;
		weapon.droppable = weapon.addsToTotalWeaps = !started;
		if (!started)
			weapon.weaponDropObj = WeaponScene.Prefab(id + "Drop", typeof(BoxCollider), typeof(Rigidbody));
		weapon.unarmed = id == WeaponID.Unarmed;
		weapon.canZoom = weapon.PistolSprintAnim = id == WeaponID.M1911;
		weapon.meleeSwingDelay = id == WeaponID.Machete ? 0.3f : 0f;
		weapon.bulletsPerClip = weapon.bulletsLeft = weapon.bulletsToReload = weapon.unarmed || weapon.meleeSwingDelay > 0f ? 0 : 8;
		weapon.ammo = weapon.maxAmmo = weapon.bulletsPerClip * 4;
		weapon.values = new Weapon.Values { damage = 20f, fireRate = 0.3f, range = 50f, fov = 60f };
		weapon.mySprite = new Sprite { name = id.ToString() };
		AnimationClip clip = new AnimationClip { length = 0.5f };
		go.AddComponent<Animation>().AddClip(clip, "RifleSprinting");
		go.GetComponent<Animation>().AddClip(clip, "PistolSprinting");
		weapon.weaponMesh = Prefab("Mesh", go.transform, typeof(Animation));
		weapon.weaponMesh.GetComponent<Animation>().AddClip(clip, "Neutral");
		return weapon;
	}
}
