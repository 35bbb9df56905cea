// The QA bot's test scene: a level holding the bot, its URL fields pointing at the log server, its
// "PlayerAIPersistent" object and the UI hierarchy it looks up.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class BotScene
{
	// Starts the game and loads Level1 with the bot on its player, the bot's URL fields pointing at the
	// server, and what build adds (enemies, pickups); the level holds the bot's "PlayerAIPersistent" object
	// when persistent. Runs one frame.
	public static AIPlayer Load(LogServer server, Action build = null, bool persistent = true)
	{
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			if (!SceneManagement.IsLevel)
				return;
			Build(server, persistent);
			build?.Invoke();
		};
		EngineHost.Start(typeof(AIPlayer).Assembly);
		ArrangeUI();
		EngineHost.LoadScene("Level1");
		EngineHost.RunFrames(1);
		return Object.FindObjectOfType<AIPlayer>();
	}

	static void Build(LogServer server, bool persistent)
	{
		GameObject player = LevelScene.Build().gameObject;
		// The bot takes up a gun holding more than 10 bullets: the level's pistol holds 12.
		Weapon pistol = Locator.Get<PlayerWeapons>()[WeaponID.M1911];
		pistol.bulletsPerClip = pistol.bulletsLeft = pistol.bulletsToReload = 12;
		pistol.ammo = pistol.maxAmmo = 48;
		// The player prefab's parts for the bot, added (inactive, as in the prefab) before its Awake.
		player.SetActive(false);
		Scenes.Create("player_bounce_effect", player.transform).SetActive(true);
		player.AddComponent<NavMeshAgent>().enabled = false;
		AIPlayer bot = player.AddComponent<AIPlayer>();
		bot.initDataURL = server.Url + "InitLog.php";
		bot.postDataURL = server.Url + "WriteLog.php";
		bot.deleteDataURL = server.Url + "DeletePreviousLog.php";
		bot.screenShotURL = server.Url + "Screenshot2.php";
		player.SetActive(true);

		GameObject snap = Scenes.Create("SnapAimingObject");
		AimingSnap aiming = snap.AddComponent<AimingSnap>();
		aiming.player = player;
		aiming.cameraObject = GameObject.Find("FPS Camera");
		snap.AddComponent<SmoothMouseLook>();
		snap.SetActive(true);

		GameObject result = Scenes.Create("UI (Result Screen)");
		Transform controller = Scenes.Create("ResultScreen", result.transform).transform;
		controller.gameObject.AddComponent<ResultScreenController>();
		for (int i = 0; i < 12; i++)
			Scenes.Create("Panel" + i, controller);
		for (int i = 0; i < 3; i++)
			Scenes.Create(i == 2 ? "ContinueButton" : "Button" + i, controller.GetChild(11)).SetActive(true);

		if (persistent)
			Scenes.Create("PlayerAIPersistent").AddComponent<AIPlayerPersistent>().gameObject.SetActive(true);
	}

	// The persistent UI as the game's prefab orders it for the bot's lookups: the gameplay canvas first with
	// the free-ammo, save-me and remove-ads popups 10th, 11th and 13th, the power-up canvas 4th, rate-us 8th.
	static void ArrangeUI()
	{
		UIManager ui = Locator.Get<UIManager>();
		GameObject earnAmmo = Scenes.Create("EarnAmmo", ui.m_GamePlayCanvas.transform);
		ui.m_EarnAmmoButton = earnAmmo.AddComponent<EarnAmmoScript>();
		Arrange(ui.m_GamePlayCanvas.transform, earnAmmo.transform, 9, ui.saveMe.transform, 10, ui.removeAds.transform, 12);
		Arrange(ui.transform, ui.m_GamePlayCanvas.transform, 0, ui.m_PowerUpCanvas.transform, 3, ui.rateUsGameObject.transform, 7);
	}

	// Puts the given children at the given places, the others keeping their order around them.
	static void Arrange(Transform parent, params object[] childAndPlace)
	{
		List<Transform> rest = new List<Transform>();
		foreach (Transform child in parent)
			rest.Add(child);
		Transform[] order = new Transform[rest.Count];
		for (int i = 0; i < childAndPlace.Length; i += 2)
		{
			order[(int)childAndPlace[i + 1]] = (Transform)childAndPlace[i];
			rest.Remove((Transform)childAndPlace[i]);
		}
		for (int i = 0, r = 0; i < order.Length; i++)
			if (order[i] == null)
				order[i] = rest[r++];
		GameObject hold = new GameObject("Hold");
		foreach (Transform child in order)
			child.SetParent(hold.transform, false);
		foreach (Transform child in order)
			child.SetParent(parent, false);
		Object.DestroyImmediate(hold);
	}

	// A standing humanoid enemy of the level (EnemyScene's), with its health.
	public static Enemy Enemy(Vector3 position, float health)
	{
		Enemy enemy = EnemyScene.Enemy(GameObject.Find("Enemies").transform, position, global::Enemy.Type.Human);
		enemy.GetComponent<Stats>().MaxHealth = health;
		return enemy;
	}
}
