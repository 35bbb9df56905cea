// What the level-select, level and result-screen (UIPointSystem) scenes hold for the levels tests,
// created when those scenes load, with the inspector values the scenes give them; parts are kept by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scene content for the levels tests, built by a sceneLoaded handler each time a matching scene
/// loads; the tests reach the parts through Get by the names given here.
/// </summary>
public class LevelsScene : SceneParts
{
	/// <summary>
	/// Shared sprite instances, so a test can check by reference which sprite a component picked.
	/// </summary>
	public readonly Sprite Grey = new Sprite(), Gold = new Sprite(), Trophy = new Sprite(), Locked = new Sprite(), Unlocked = new Sprite();
	/// <summary>
	/// Read when LevelSelect loads, not at construction, so a test may set it after creating this
	/// helper but before loading.
	/// </summary>
	public bool OldLevelSelect;
	/// <summary>
	/// Given to the mission info and to the difficulty popup's weapon reward, so both read the same
	/// unlockables list.
	/// </summary>
	readonly PlayerWeaponSettings m_Weapons = ScriptableObject.CreateInstance<PlayerWeaponSettings>();

	public LevelsScene()
	{
		Scenes.Set(m_Weapons, "unlockables", new[] { WeaponID.MP5, WeaponID.AK47, WeaponID.Shotgun, WeaponID.M4, WeaponID.Sniper, WeaponID.SCAR });
		// Added once per instance; it runs on every later scene load.
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			// "LevelSelect" must be tested before the StartsWith("Level") branch because it also
			// starts with "Level"; in the other order the select scene would get a level built
			// into it.
			if (scene.name == "LevelSelect" && OldLevelSelect)
				BuildOldLevelSelect();
			else if (scene.name == "LevelSelect")
				BuildLevelSelect();
			else if (scene.name == "UIPointSystem")
				BuildPointSystem();
			else if (scene.name.StartsWith("Level"))
				BuildLevel();
		};
	}

	// The start, then what the launch scene's persistent objects hold besides the host's: the rate-us and
	// difficulty popups on the UI.
	public void Start()
	{
		// A fresh install: no leaderboard holds a score of the player's yet.
		typeof(PlayGamesPlatform).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// The frame lets the launch scene's objects come up before UIManager is looked up.
		EngineHost.Start(typeof(LaunchController).Assembly);
		EngineHost.RunFrames(1);
		UIManager ui = Locator.Get<UIManager>();
		// Each popup is added only when the UI lacks one, so one the UI already holds is kept.
		if (!ui.rateUsGameObject)
			ui.rateUsGameObject = Scenes.Create("RateUs", ui.transform);
		// Read through the DifficultySelection property but written to the "difficultySelection"
		// field.
		if (!ui.DifficultySelection)
			Scenes.Set(ui, "difficultySelection", BuildDifficultyPopup(ui.transform));
	}

	/// <summary>
	/// Takes alternating field names and values: Set(x, "a", 1, "b", 2) sets a to 1 and b to 2. An
	/// odd count reads past the end of the array and throws.
	/// </summary>
	static void Set(object target, params object[] fieldsAndValues)
	{
		for (int i = 0; i < fieldsAndValues.Length; i += 2)
			Scenes.Set(target, (string)fieldsAndValues[i], fieldsAndValues[i + 1]);
	}

	/// <summary>
	/// Names get 1-based suffixes, so Parts&lt;Text&gt;("Score", 6, t) makes Score1 to Score6; each
	/// one goes through Part, so each can be fetched by that name.
	/// </summary>
	T[] Parts<T>(string name, int count, Transform parent, bool active = true) where T : Component
	{
		T[] parts = new T[count];
		for (int i = 0; i < count; i++)
			parts[i] = Part<T>(name + (i + 1), parent, active);
		return parts;
	}

	/// <summary>
	/// Same as Parts, but for bare objects: Transform parts handed back as their GameObjects.
	/// </summary>
	GameObject[] Objs(string name, int count, Transform parent, bool active = true)
	{
		return Array.ConvertAll(Parts<Transform>(name, count, parent, active), p => p.gameObject);
	}

	void BuildLevelSelect()
	{
		// The root is activated only at the end of this method, after every field below is set.
		GameObject root = Scenes.Create("LevelSelectManager");
		NewLevelSelectManager select = root.AddComponent<NewLevelSelectManager>();
		// Kept under "Select" so tests can call the manager's methods.
		m_Parts["Select"] = select;
		Transform t = root.transform;
		LevelInfoManager info = Part<LevelInfoManager>("MissionInfo", t);
		// The names are in level order, so Platform3 shows "Docks" and level 2 "Town", as the
		// tests expect.
		Set(info, "playerWeaponSettings", m_Weapons, "levelNameTxt", Part<Text>("LevelName", t), "missionDescriptionTxt", Part<Text>("Mission", t),
			"levelsNameList", new[] { "Farm", "Town", "Docks", "Factory", "Forest", "Castle" }, "permanentWeaponTxt", Part<Text>("PermanentWeapon", t),
			"permanentWeaponImg", Part<Image>("PermanentWeaponImage", t), "lockedWeaponsSprites", new[] { Locked, Locked, Locked, Locked, Locked, Locked },
			"unlockedWeaponsSprites", new[] { Unlocked, Unlocked, Unlocked, Unlocked, Unlocked, Unlocked }, "difficulty", Obj("Difficulty", t), "nextBtn", Obj("StartButton", t));

		// Platform1 to Platform6, each given its 1-based level number below.
		LevelSelected[] platforms = Parts<LevelSelected>("Platform", 6, t);
		BoxCollider[] colliders = new BoxCollider[6];
		LayerMask[] masks = new LayerMask[6];
		for (int i = 0; i < 6; i++)
		{
			Scenes.Set(platforms[i], "level", i + 1);
			colliders[i] = platforms[i].gameObject.AddComponent<BoxCollider>();
			// i = 0 gives (2 << 8) − 256 = 256, layer 8 only; i = 1 gives 1024 − 256 = 768, layers
			// 8 and 9; mask i covers layers 8 to 8 + i. With level 2 unlocked the test expects 768
			// on the light.
			masks[i] = (2 << (8 + i)) - 256;
		}
		// Only the first platform is set unlocked here; the others keep the component's own value.
		Scenes.Set(platforms[0], "isLocked", false);
		GameObject[] buttons = { Part<Image>("Easy", t).gameObject, Part<Image>("Medium", t).gameObject, Part<Image>("Hard", t).gameObject };
		foreach (GameObject button in buttons)
			button.AddComponent<Outline>();
		// Unlock animations and trophy images start hidden and medals shown; the tests expect the
		// manager to show UnlockAnimation2, and Trophy4 in place of Medal4 once a score is posted.
		Set(select, "platformsCollider", colliders, "levelInfoManager", info, "cameraAnimator", Part<Animator>("CameraRig", t),
			"missionInfoAnimator", info.gameObject.AddComponent<Animator>(), "timeToStartNewAnimation", 0.5f, "sceneLight", Part<Light>("Light", t),
			"layerMasks", masks, "levelsInScene", platforms, "unlockedAnimations", Objs("UnlockAnimation", 6, t, false),
			"UIScores", Parts<Text>("Score", 6, t), "UIRanks", Parts<Text>("Rank", 6, t), "rankTrophyImgs", Parts<Image>("Trophy", 6, t, false),
			"standardMedal", Objs("Medal", 6, t), "goldenTrophy", Trophy, "starsSprites", new[] { Grey, Gold }, "difficultyButtons", buttons,
			"difficultyBtnSelectedColor", Color.yellow, "earnedCubes", Part<Text>("Cubes", t), "levelInfoPanel", info.gameObject);
		// Fills starsLevel1 to starsLevel6, three images each, named like Star1_1 to Star1_3.
		for (int level = 1; level <= 6; level++)
			Scenes.Set(select, "starsLevel" + level, Parts<Image>("Star" + level + "_", 3, t));
		LeaderboardUserDataManager board = Part<LeaderboardUserDataManager>("LeaderboardData", t);
		Set(board, "timeToRefresh", 5f);
		Scenes.Set(select, "leaderboardData", board);
		// LevelSelection gets the same platform array as the select manager.
		Scenes.Set(Part<LevelSelectionManager>("LevelSelection", t), "levelSelectedList", platforms);
		root.SetActive(true);
	}

	/// <summary>
	/// The older select scene: buttons Level1 to Level6 and locks Lock1 to Lock6 for
	/// LevelLockControl.
	/// </summary>
	void BuildOldLevelSelect()
	{
		GameObject root = Scenes.Create("Levels");
		foreach (LevelButton button in Parts<LevelButton>("Level", 6, root.transform))
			button.LevelStyle = new GUIStyle();
		Part<LevelLockControl>("Locks", root.transform).locks = Objs("Lock", 6, root.transform);
		root.SetActive(true);
	}

	// A level as far as these jobs go: the result-screen scene added to it, the player (its clock only:
	// the component stays off), the completed-level and save-me popups, the difficulty stars, and the
	// balance manager with the pickups, enemy and walker it tunes.
	void BuildLevel()
	{
		GameObject root = Scenes.Create("Level");
		root.AddComponent<LoadLevelAdditive>();
		Transform t = root.transform;
		// Made inactive and disabled before its object is activated, so Start and Update never run
		// for it while tests still write its countdown fields.
		FPSPlayer player = Part<FPSPlayer>("Player", t, false);
		player.enabled = false;
		player.gameObject.SetActive(true);
		// The walker stays an inactive child of the player; only its values are tuned.
		FPSRigidBodyWalker walker = Part<FPSRigidBodyWalker>("Walker", player.transform, false);
		Part<CompletedLevelScript>("CompletedLevel", t);
		Scenes.Set(Part<SaveLifeScript>("SaveMe", t, false), "saveText", Part<Text>("SaveText", t));
		// Kept hidden; a test activates it later to see the stars' sprites.
		GameObject stars = Obj("LevelStars", t, false);
		for (int i = 0; i < 3; i++)
		{
			StarHandleScript star = Part<StarHandleScript>("LevelStar" + i, stars.transform);
			star.gameObject.AddComponent<Image>();
			// Star indices are 0 to 2 and match the 0-based names LevelStar0 to LevelStar2.
			star.m_StarIndex = i;
			star.m_GreyStar = Grey;
			star.m_GoldStar = Gold;
		}

		// Unscaled values that the balance tests expect to see changed: ammo 20, damage 10, health
		// 100, sprint 8.
		Part<AmmoPickupC17>("AmmoPickup", t, false).ammoToAdd = 20;
		Part<EnemyWeapon>("EnemyWeapon", t, false).damage = 10f;
		Part<Stats>("EnemyStats", t, false).MaxHealth = 100f;
		walker.sprintSpeed = 8f;
		// The balance manager is made inactive, given the parts just made, and only then
		// activated, so it sees filled arrays when it wakes; "ridigBodyWalker" is the field's own
		// spelling.
		Set(Part<LevelBalanceManager>("LevelBalance", t, false), "ammoPickupsC17", new[] { Get<AmmoPickupC17>("AmmoPickup") },
			"enemiesWeapon", new[] { Get<EnemyWeapon>("EnemyWeapon") }, "enemiesStats", new[] { Get<Stats>("EnemyStats") },
			"healthPickups", new[] { Part<HealthPickup>("HealthPickup", t, false) }, "ridigBodyWalker", walker);
		Get<LevelBalanceManager>("LevelBalance").gameObject.SetActive(true);
		root.SetActive(true);
	}

	UIDifficultySelection BuildDifficultyPopup(Transform parent)
	{
		// Inactive until a test calls Open.
		UIDifficultySelection popup = Part<UIDifficultySelection>("DifficultySelection", parent, false);
		Transform t = popup.transform;
		UIDifficultyButton[] buttons = Parts<UIDifficultyButton>("DifficultyButton", 3, t);
		foreach (UIDifficultyButton b in buttons)
		{
			Set(b, "toggle", b.gameObject.AddComponent<Toggle>(), "image", b.gameObject.AddComponent<Image>(), "unselected", Grey, "selected", Gold);
			// Each toggle's change is wired to the button's handler by code here.
			b.GetComponent<Toggle>().onValueChanged.AddListener(on => b.ToggleValueChange());
		}
		object reward = new UIWeaponReward();
		// One reward element, for the Shotgun; the popup test expects its Locked sprite for level
		// 3.
		Set(reward, "settings", m_Weapons, "element", new[] { new UIWeaponReward.Element { id = WeaponID.Shotgun, sprLock = Locked, sprUnlock = Unlocked } });
		Set(popup, "title", Part<Text>("DifficultyTitle", t), "content1", Part<Text>("DifficultyMission", t), "content2", Part<Text>("DifficultyReward", t),
			"imageWeapon", Part<Image>("DifficultyWeapon", t), "playButton", Part<UIButton>("PlayButton", t), "closeButton", Part<UIButton>("CloseButton", t),
			"difficultyButton", buttons, "weaponReward", reward);
		return popup;
	}

	// The result screen: the score keeper, and its canvas, shut until the level ends, holding the UI's
	// copy of the breakdown, the controller and beside it the counters, leaderboard and the animators
	// whose states run the count-up.
	void BuildPointSystem()
	{
		GameObject root = Scenes.Create("PointSystem");
		PointSystemManager points = root.AddComponent<PointSystemManager>();
		m_Parts["Points"] = points;
		// The canvas starts hidden; the points test expects it shown once the level ends.
		GameObject canvas = Obj("ResultCanvas", root.transform, false);
		canvas.AddComponent<UIPoitSystemController>();
		Transform t = canvas.transform;
		ResultScreenController result = Part<ResultScreenController>("Result", t);
		points.resultScreen = result;
		// Each Text part has the same name as its field, so tests read "finalScore" and the rest
		// directly.
		foreach (string text in new[] { "level", "pointsCollected", "FinishedLevelLabel", "dificultyScore", "timeBonusScore", "levelBonusScore", "cubesCollected", "goldText", "finalScore", "finalScoreFly", "OverAllScore", "CubesScore" })
			Scenes.Set(result, text, Part<Text>(text, t));

		Animator counters = Part<Animator>("Counters", t);
		// Kept under "Trigger" so a test can start the first count itself.
		m_Parts["Trigger"] = counters.gameObject.AddComponent<ScoreCounterTrigger>();
		// Each score behaviour sits on the state of the same name; the result test plays these
		// states in this order.
		counters.AddStateBehaviour("CollectingEnemyBlocks", ScriptableObject.CreateInstance<CollectedEnemyCubesScore>());
		counters.AddStateBehaviour("LevelFinishBonus", ScriptableObject.CreateInstance<LevelFinishBonusScore>());
		counters.AddStateBehaviour("TimeCompletionBonus", ScriptableObject.CreateInstance<TimeCompletionBonusScore>());
		counters.AddStateBehaviour("DifficultyBonus", ScriptableObject.CreateInstance<DifficultyBonusScore>());
		counters.AddStateBehaviour("FinalScore", ScriptableObject.CreateInstance<FinalBonusScore>());
		// Hidden until the result screen shows it; the test then expects the gold added once.
		Animator gold = Part<Animator>("GoldEarned", t, false);
		gold.AddStateBehaviour("GoldEarned", ScriptableObject.CreateInstance<GoldEarnedScore>());
		Animator board = Part<Animator>("Leaderboard", t, false);
		LeaderboardManager leaderboard = board.gameObject.AddComponent<LeaderboardManager>();
		m_Parts["Board"] = leaderboard;
		leaderboard.messageLog = Part<Text>("BoardLog", t);
		leaderboard.leaderboardRanks = Parts<Text>("BoardRank", 4, t);
		leaderboard.leaderboardNames = Parts<Text>("BoardName", 4, t);
		leaderboard.leaderboardScores = Parts<Text>("BoardScore", 4, t);
		// First colour marks the selected span, second the others: after all-time is shown the
		// test expects AllTime yellow and Week white.
		leaderboard.buttonStatesColors = new[] { Color.yellow, Color.white };
		Set(leaderboard, "allTimeButtonImage", Part<Image>("AllTimeButton", t), "weekButtonImage", Part<Image>("WeekButton", t), "todayButtonImage", Part<Image>("TodayButton", t));
		// The three stars start hidden and Gold; the skip test expects two of them turned Grey.
		Image[] stars = Parts<Image>("ResultStar", 3, t, false);
		foreach (Image star in stars)
			star.sprite = Gold;
		// starsSprites here is Gold then Grey, the opposite order from the level select's Grey
		// then Gold.
		Set(result, "parentCanvas", canvas, "leaderboard", leaderboard, "resultScreenAnim", result.gameObject.AddComponent<Animator>(), "anim", counters,
			"leaderboardAnim", board, "HighscoreAnim", Part<Animator>("HighScore", t, false), "GlowAnim", Part<Animator>("Glow", t), "goldAnim", gold,
			"GoldObject", gold.gameObject, "Congratulations", Obj("Congratulations", t), "finalScoreUI", Obj("FinalScoreUI", t),
			"bonusesUI", Obj("Bonuses", t).transform, "finalScoreLabelUI", Obj("FinalScoreLabel", t).transform, "stars", Array.ConvertAll(stars, s => s.gameObject),
			"starsSprites", new[] { Gold, Grey }, "overAllScoreObj", Part<Animator>("OverallScoreUI", t).gameObject, "totalCubesUI", Part<Animator>("TotalCubesUI", t).gameObject);
		root.SetActive(true);
	}

	// The six-board leaderboard popup, shut: a grid of 100 rows, each a rank (in a badge), a name, a
	// score and the local player's overlay with the same three; level, span and sign-in buttons.
	public AllLeaderboardsManager BuildSixBoards()
	{
		// A null parent puts the popup at the scene root; it stays shut until OpenAllLeaderboard.
		AllLeaderboardsManager popup = Part<AllLeaderboardsManager>("AllLeaderboards", null, false);
		Transform t = popup.transform, grid = Obj("Grid", t).transform;
		// Rows are named Row0 to Row99, 0-based unlike Parts; each holds a rank in a badge, a
		// name, a score and a "You" overlay with the same three.
		for (int i = 0; i < 100; i++)
		{
			Transform row = Obj("Row" + i, grid).transform;
			Part<Text>("RowRank" + i, Obj("Badge" + i, row).transform);
			Part<Text>("RowName" + i, row);
			Part<Text>("RowScore" + i, row);
			Transform overlay = Obj("You" + i, row).transform;
			Part<Text>("YouRank" + i, Obj("YouBadge" + i, overlay).transform);
			Part<Text>("YouName" + i, overlay);
			Part<Text>("YouScore" + i, overlay);
		}
		// Toggles Lvl1Btn to Lvl6Btn, passed as buttonSelected.
		GameObject[] levels = new GameObject[6];
		for (int i = 0; i < 6; i++)
			levels[i] = Part<Toggle>("Lvl" + (i + 1) + "Btn", t).gameObject;
		// Bare objects with these names; tests pass them to OnClick.
		foreach (string button in new[] { "LdrBrdWeekBtn", "ButtonLogIn", "ButtonLogOut" })
			Obj(button, t);
		// The three Text arrays are passed empty, 100 slots each, one per grid row.
		Set(popup, "grid", grid, "leaderboardRanks", new Text[100], "leaderboardNames", new Text[100], "leaderboardScores", new Text[100],
			"cubesLabel", Part<Text>("BoardsCubes", t), "messageLog", Part<Text>("BoardsLog", t), "info", Part<Text>("BoardsInfo", t),
			"weaponUpgradesButton", Part<UIButton>("WeaponsButton", t), "plusCubesButtons", Part<UIButton>("PlusCubesButton", t), "buttonSelected", levels,
			"buttonModeSelected", new[] { Obj("TodaySelected", t), Obj("WeekSelected", t), Obj("AllTimeSelected", t) });
		return popup;
	}

	// The start's balance settings, downloaded again from the given address by a second loader.
	public BalanceCentral StartBalance(string url)
	{
		// The URL is set on the existing instance before the loader is added, so the new loader
		// uses the new address.
		BalanceCentral central = BalanceCentral.instance;
		Scenes.Set(central, "dynamicBalanceURL", url);
		// GameObject.Find finds only active objects, so the launch scene's LoadBalanceSettings
		// object must be active; it is kept by name so a test can add another loader to it.
		m_Parts["LoadBalanceSettings"] = GameObject.Find("LoadBalanceSettings").AddComponent<LoadBalanceSettings>();
		return central;
	}
}
