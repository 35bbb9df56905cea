// The scenes' contents: what the launch and menu scenes hold in the game, created when they load,
// with the inspector values that the scenes give them.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Scenes
{
	/// <summary>
	/// Program calls this before EngineHost.Start, so the handler is already attached when the
	/// first scene loads. The ad URL is also replaced before anything asks for ad settings.
	/// </summary>
	public static void Register()
	{
		// Runs on every scene load. Only a scene named Launch gets objects built here; every other
		// scene is only logged.
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			Console.WriteLine("[Player] Loaded scene " + scene.name);
			if (scene.name == "Launch")
				BuildLaunch();
		};
		// Runs stay on this machine: the remote ad-slot settings are asked of a closed local port.
		AdCentral.AdSettingsUrl = Offline + "ad-settings.json";
	}

	// A closed port on this machine, where the start points the game's downloads: the game finds no internet.
	public const string Offline = "http://127.0.0.1:9/";

	// Sets an inspector value, as the scene's serialized data would.
	public static void Set(object target, string field, object value)
	{
		// Searches from the object's runtime type up through its base types, because GetField with
		// NonPublic does not return private fields declared on a base class. The loop stops at the
		// first type that declares the name.
		Type t = target.GetType();
		FieldInfo f = null;
		for (; f == null && t != null; t = t.BaseType)
			f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		// The name must exist somewhere in that chain; otherwise f is still null here and SetValue
		// throws. The value must also fit the field's type, or SetValue throws an
		// ArgumentException.
		f.SetValue(target, value);
	}

	// An inactive object: components are added and set up before Awake runs on activation.
	public static GameObject Create(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		// worldPositionStays is false, so the new object keeps its default local position,
		// rotation and scale under the parent instead of being adjusted to hold a world pose.
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>
	/// Adds one component and activates the object at once. Its Awake runs then only if every
	/// ancestor is active too; otherwise it waits until the inactive ancestor is switched on. That
	/// is why children made under the still-inactive UIManager root all wake together at its
	/// SetActive(true).
	/// </summary>
	static T Child<T>(string name, Transform parent) where T : Component
	{
		GameObject go = Create(name, parent);
		T c = go.AddComponent<T>();
		go.SetActive(true);
		return c;
	}

	public static void BuildLaunch()
	{
		// Made and activated first, so its Awake has run before anything built below is activated.
		Create("Locator").AddComponent<Locator>().gameObject.SetActive(true);

		GameObject launch = Create("LaunchController");
		LaunchController controller = launch.AddComponent<LaunchController>();
		// These inspector fields are written while the object is still inactive, so
		// LaunchController's Awake already sees them when the object is switched on below.
		Set(controller, "_studio", LaunchController.Studio.TopGame);
		Set(controller, "desktop", false);
		// Six levels, matching the six entries in each TimeManager array below.
		Set(controller, "_levels", 6);
		Set(controller, "UnityPro", true);
		// Added but disabled, so this component's Update does not run until something enables it.
		launch.AddComponent<FPSDisplay>().enabled = false;
		launch.AddComponent<AnalyticsManager>();
		// Bands 0.25 apart (easy 0-0.5, medium 0.75-1.25, hard 1.5-2.0), lowered after two deaths.
		DynamicDifficultyManager difficulty = launch.AddComponent<DynamicDifficultyManager>();
		difficulty.m_Increment = 0.25f;
		difficulty.m_TimesToDieToLower = 2;
		TimeManager clock = launch.AddComponent<TimeManager>();
		// Index i of the minutes and seconds arrays together gives level i's target. The first
		// level is 2 and 30, that is 2:30, and the fourth is 4 and 5, that is 4:05.
		clock.m_MinutesToBeat = new[] { 2, 3, 3, 4, 4, 5 };
		clock.m_SecondsToBeat = new[] { 30, 0, 45, 5, 30, 0 };
		clock.m_EnemiesInLevel = new[] { 8, 10, 12, 14, 16, 20 };
		// Switching the object on runs Awake for every component added above, each already holding
		// its set values.
		launch.SetActive(true);

		InternetPing ping = Create("InternetPing").AddComponent<InternetPing>();
		// Written while the object is inactive, so the ping's Awake and first checks already use
		// the closed local port.
		Set(ping, "url", Offline);
		ping.gameObject.SetActive(true);

		// The balance settings: downloaded (else the cached or default ones) by LoadBalanceSettings, and
		// asked of DeltaDNA, whose start comes with the A/B test.
		// Awake names the studio's address; the start points it at this machine, as it does the ping.
		Set(Child<BalanceCentral>("BalanceCentral", null), "dynamicBalanceURL", Offline + "balance-settings.json");
		// Child activates this object at once. The ABTests component below is given this
		// GameObject, not the component.
		GameObject load = Child<LoadBalanceSettings>("LoadBalanceSettings", null).gameObject;
		GameObject tests = Create("ABTests");
		Set(tests.AddComponent<ABTest_LoadBalanceSettings>(), "loadBalanceSettings", load);
		// Activated only after loadBalanceSettings is set, so the reference is already in place
		// when its Awake runs.
		tests.SetActive(true);
		Child<LoadMonetizationSettings>("LoadMonetizationSettings", null);

		// The UIManager root stays inactive until the end of this method. Every component created
		// under it, including those from the Build helpers below, therefore waits to wake until
		// all its references are wired.
		GameObject ui = Create("UIManager");
		UIManager manager = ui.AddComponent<UIManager>();
		manager.m_MenuCanvas = Child<Canvas>("MenuCanvas", ui.transform).gameObject;
		manager.m_PowerUpCanvas = Child<Canvas>("PowerUpCanvas", ui.transform).gameObject;
		Child<RectTransform>("PowerUpPanel", manager.m_PowerUpCanvas.transform);
		// Both sensitivity sliders run up to 20. BuildSettings links percentage labels to these
		// same sliders, so the sliders must exist before that call.
		manager.m_CameraSlider = Child<Slider>("CameraSlider", ui.transform);
		manager.m_CameraSlider.maxValue = 20;
		manager.m_MovementSlider = Child<Slider>("MovementSlider", ui.transform);
		manager.m_MovementSlider.maxValue = 20;
		// The gameplay HUD is the gameplay canvas: UIMenu.LoadTutorial shows it through UIManager.GamePlay.
		GameObject gameplay = Create("GamePlayCanvas", ui.transform);
		gameplay.AddComponent<Canvas>();
		UIGamePlay gamePlay = gameplay.AddComponent<UIGamePlay>();
		manager.m_GamePlayCanvas = gameplay;
		manager.m_HealthBar = Child<Slider>("HealthBar", gameplay.transform);
		Set(gamePlay, "prevButton", Child<UIButton>("PrevButton", gameplay.transform));
		Set(gamePlay, "nextButton", Child<UIButton>("NextButton", gameplay.transform));
		UIGamePlay.Normal normal = new UIGamePlay.Normal();
		normal.crosshairs = Child<Image>("Crosshairs", gameplay.transform);
		normal.tapIcon = Child<Image>("TapIcon", gameplay.transform);
		normal.tapLabel = Child<Text>("TapLabel", gameplay.transform);
		normal.cubePanel = Child<RectTransform>("CubePanel", gameplay.transform).gameObject;
		Set(gamePlay, "_normal", normal);
		GameObject stick = Create("Joystick", gameplay.transform);
		Joystick joystick = stick.AddComponent<Joystick>();
		Set(joystick, "bottom", Child<RectTransform>("Bottom", stick.transform).transform);
		Set(joystick, "top", Child<RectTransform>("Top", stick.transform).transform);
		Set(joystick, "sliderRadius", Child<Slider>("RadiusSlider", stick.transform));
		// Finds the Bottom and Top children made just above by name and puts an Image on each; the
		// array keeps bottom first and top second.
		Set(joystick, "graphic", new[] { stick.transform.Find("Bottom").gameObject.AddComponent<Image>(), stick.transform.Find("Top").gameObject.AddComponent<Image>() });
		stick.SetActive(true);
		UIGamePlay.Controls controls = new UIGamePlay.Controls();
		controls.joystick = joystick;
		Set(gamePlay, "_controls", controls);
		// One touch area is shared three ways: SettingsManager takes it as m_CameraMoveTouch, and
		// BuildHud adds the UIMovementTouch that both UIInputManager and UIManager hold.
		GameObject cameraTouch = Child<RectTransform>("CameraMoveTouch", gameplay.transform).gameObject;
		manager.invulnerabilityPanel = Create("InvulnerabilityPanel", gameplay.transform);
		manager.invulnerabilityPanel.AddComponent<Animator>();
		Child<Text>("ShieldCount", manager.invulnerabilityPanel.transform);
		manager.invulnerabilityPanel.SetActive(true);
		gameplay.SetActive(true);
		Set(manager, "gameplay", gamePlay);
		// Left inactive here. Only the pause button's listener in BuildHud switches it on,
		// together with the pause menu inside it.
		GameObject pause = Create("PauseCanvas", ui.transform);
		pause.AddComponent<Canvas>();
		GameObject loading = Create("Loading", ui.transform);
		UILoading loader = loading.AddComponent<UILoading>();
		Set(loader, "loadingLabel", Child<Text>("LoadingLabel", loading.transform));
		Slider loadingBar = Child<Slider>("LoadingBar", loading.transform);
		loadingBar.maxValue = 100;
		Set(loader, "loadingBar", loadingBar);
		// Creates three tip objects, Tip1 to Tip3, and leaves them inactive; UILoading receives
		// them as its element array.
		GameObject[] tips = new GameObject[3];
		for (int i = 0; i < tips.Length; i++)
			tips[i] = Create("Tip" + (i + 1), loading.transform);
		Set(loader, "element", tips);
		Set(manager, "loader", loader);
		// The order of these calls matters. BuildSettings reads the two sliders made above.
		// BuildHud looks up PrevButton and NextButton by name, reads the tap label and extends the
		// controls already set on the gameplay component.
		BuildSettings(ui.transform, manager, cameraTouch, pause);
		BuildRateUs(ui.transform, manager);
		BuildHud(manager, gamePlay, cameraTouch, pause);
		// The main menu is the persistent menu canvas, which UIManager shows in the Menu scene.
		ui.AddComponent<PurchaseManager>().ToDisappear = new[] { BuildMenu(manager.m_MenuCanvas) };
		// Last step of the UI: switching the root on wakes UIManager and every component still
		// waiting below it.
		ui.SetActive(true);

		// The splash logo has one content entry, for whichever studio StudioSettings reports, with
		// a sprite named after that studio plus Logo and a black colour.
		GameObject splash = Create("Splash");
		LogoChangerScript logo = splash.AddComponent<LogoChangerScript>();
		Set(logo, "spriteRenderer", Child<SpriteRenderer>("Logo", splash.transform));
		Set(logo, "camera", Child<Camera>("Main Camera", splash.transform));
		LogoChangerScript.Content content = new LogoChangerScript.Content();
		Set(content, "studio", StudioSettings.Instance.studio);
		Set(content, "_sprite", new Sprite { name = StudioSettings.Instance.studio + "Logo" });
		Set(content, "_color", Color.black);
		Set(logo, "content", new[] { content });
		splash.SetActive(true);
	}

	// Returns the remove-ads button, which the purchases hide.
	static GameObject BuildMenu(GameObject go)
	{
		// Called with the menu canvas while the UIManager root is still inactive, so UIMenu and
		// everything added here wake only when that root is activated.
		UIMenu menu = go.AddComponent<UIMenu>();
		Set(menu, "playButton", Child<UIButton>("PlayButton", go.transform));
		Set(menu, "weaponButton", Child<UIButton>("WeaponButton", go.transform));
		Set(menu, "tutorialButton", Child<UIButton>("TutorialButton", go.transform));
		Button trailer = Child<Button>("TrailerButton", go.transform);
		// The trailer button calls UIMenu.TrailerButton directly; UIMenu itself receives only the
		// button's GameObject.
		trailer.onClick.AddListener(menu.TrailerButton);
		Set(menu, "trailerButton", trailer.gameObject);
		Set(menu, "trailerText", Create("TrailerText", go.transform));
		GameObject removeAds = Child<RectTransform>("RemoveAdsButton", go.transform).gameObject;
		Set(menu, "removeAdsButton", removeAds);
		Child<Button>("CreditsButton", go.transform).onClick.AddListener(menu.CreditButton);
		Child<Button>("MoreGamesButton", go.transform).onClick.AddListener(menu.MoreGamesButton);

		// The privacy popup is created closed. The PrivacyButton's listener captures this object
		// and opens it.
		GameObject privacy = Create("PrivacyPolicy", go.transform);
		Set(privacy.AddComponent<UIPrivacyPolicy>(), "label", Child<Text>("Label", privacy.transform));
		Child<Button>("PrivacyButton", go.transform).onClick.AddListener(() => privacy.SetActive(true));

		GameObject reward = Create("DailyReward", go.transform);
		reward.AddComponent<DailyRewardManager>();
		PlayAnimation play = reward.AddComponent<PlayAnimation>();
		Set(play, "timeToClose", 2f);
		GameObject gift = Create("GiftBox", reward.transform);
		Animator giftAnimator = gift.AddComponent<Animator>();
		gift.AddComponent<BoxOpen>();
		// A click on the gift box passes that box's own Animator to PlayAnimation.EnableBox.
		gift.AddComponent<Button>().onClick.AddListener(() => play.EnableBox(giftAnimator));
		gift.SetActive(true);
		reward.SetActive(true);
		// The caller hands this button to PurchaseManager.ToDisappear.
		return removeAds;
	}

	// The settings popup (closed): FPS counter toggle and the sensitivity sliders' percentages.
	static void BuildSettings(Transform parent, UIManager manager, GameObject cameraTouch, GameObject pause)
	{
		// Never activated here, so SettingsManager and its children stay asleep until something
		// opens the popup.
		GameObject go = Create("Settings", parent);
		SettingsManager settings = go.AddComponent<SettingsManager>();
		settings.m_CameraMoveTouch = cameraTouch;
		settings.MyPauseCanvas = pause;
		// Kept in an object variable so every Set below writes to the one instance that is finally
		// stored in toggleButton. This holds even if ToggleButton is a struct, whose writes would
		// otherwise land on separate boxed copies.
		object toggle = new SettingsManager.ToggleButton();
		Set(toggle, "left", Child<Image>("FpsLeft", go.transform));
		Set(toggle, "right", Child<Image>("FpsRight", go.transform));
		Set(toggle, "onSprite", new Sprite { name = "On" });
		Set(toggle, "offSprite", new Sprite { name = "Off" });
		Set(settings, "toggleButton", toggle);
		// Each percentage text gets a SensitivityPercentage on the same object, tied to the
		// matching UIManager slider built before this call.
		Set(Child<Text>("CameraPercent", go.transform).gameObject.AddComponent<SensitivityPercentage>(), "m_Slider", manager.m_CameraSlider);
		Set(Child<Text>("MovementPercent", go.transform).gameObject.AddComponent<SensitivityPercentage>(), "m_Slider", manager.m_MovementSlider);
	}

	// The rate-us popup (closed): five star buttons, two panels, a face and a message per rating.
	static void BuildRateUs(Transform parent, UIManager manager)
	{
		GameObject go = Create("RateUs", parent);
		RateUsManager rateUs = go.AddComponent<RateUsManager>();
		Set(rateUs, "panelA", Child<RectTransform>("PanelA", go.transform).gameObject);
		// PanelB is never switched on here; Message and Face are built inside it and wait with it.
		GameObject panelB = Create("PanelB", go.transform);
		Set(rateUs, "panleB", panelB);
		Set(rateUs, "message", Child<Text>("Message", panelB.transform));
		Set(rateUs, "m_Face", Child<Image>("Face", panelB.transform));
		Set(rateUs, "m_GreyStar", new Sprite { name = "GreyStar" });
		Set(rateUs, "m_GoldStar", new Sprite { name = "GoldStar" });
		Set(rateUs, "m_Faces", new[] { new Sprite { name = "Sad" }, new Sprite { name = "Happy" }, new Sprite { name = "Angry" } });
		GameObject[] stars = new GameObject[5];
		for (int i = 0; i < stars.Length; i++)
		{
			// Each lambda needs its own copy, because a for-loop variable is one variable across
			// all iterations. Capturing i directly would make every star call SetStars(5); with
			// the copy, a click on Star2 calls SetStars(2).
			int index = i;
			stars[i] = Child<Image>("Star" + i, go.transform).gameObject;
			stars[i].AddComponent<Button>().onClick.AddListener(() => rateUs.SetStars(index));
		}
		Set(rateUs, "m_Stars", stars);
		Set(rateUs, "messageText", new[] { "We are sorry. Tell us what went wrong.", "Tell us how we can do better.", "Thank you!", "Thank you, we love you too!", "Rate us on the store." });
		// UIManager receives both the popup's GameObject and its RateUsManager.
		manager.rateUsGameObject = go;
		Set(manager, "rateUs", rateUs);
	}

	// The level HUD on the gameplay canvas: touch controls and HUD buttons, texts, radar, death popups, and
	// the pause menu on the pause canvas, which the pause button opens.
	static void BuildHud(UIManager manager, UIGamePlay gamePlay, GameObject cameraTouch, GameObject pause)
	{
		// Everything here hangs under the gameplay canvas, which is active itself but still waits
		// on the inactive UIManager root.
		Transform canvas = gamePlay.transform;
		manager.m_StaminaBar = Child<Slider>("StaminaBar", canvas);
		GameObject touch = Create("TouchControls", canvas);
		touch.AddComponent<TouchController>();
		touch.AddComponent<MobileControlRig>();
		UIInputManager input = touch.AddComponent<UIInputManager>();
		// Found by the names PrevButton and NextButton given in BuildLaunch, so these lookups
		// depend on those names. The same buttons serve as the left and right swap buttons.
		input.m_LeftSwapButton = canvas.Find("PrevButton").GetComponent<UIButton>();
		input.m_RightSwapButton = canvas.Find("NextButton").GetComponent<UIButton>();
		GameObject firePanel = Child<RectTransform>("FirePanel", touch.transform).gameObject;
		input.m_FireButton = Child<UIButton>("FireButton", firePanel.transform);
		input.m_ReloadButton = Child<UIButton>("ReloadButton", touch.transform);
		input.m_ZoomButton = Child<UIButton>("ZoomButton", touch.transform);
		input.m_JumpButton = Child<UIButton>("JumpButton", touch.transform);
		input.m_RunButton = Child<UIButton>("RunButton", touch.transform);
		input.m_CrouchButton = Child<UIButton>("CrouchButton", touch.transform);
		input.m_PauseButton = Child<UIButton>("PauseButton", touch.transform);
		GameObject pauseMenu = Create("PauseMenu", pause.transform);
		// Opening pause takes two steps, the pause canvas and then the menu inside it, because
		// both are created inactive.
		input.m_PauseButton.gameObject.AddComponent<Button>().onClick.AddListener(() =>
		{
			pause.SetActive(true);
			pauseMenu.SetActive(true);
		});
		input.m_PickUpButton = Child<UIButton>("PickUpButton", touch.transform);
		// A single UIMovementTouch on the shared touch area is stored in both UIInputManager and
		// UIManager.
		input.m_MoveCamera = manager.m_CameraMovement = cameraTouch.AddComponent<UIMovementTouch>();
		touch.SetActive(true);
		// Made and then switched off. With its own active flag false it stays hidden when the root
		// is activated, and its Awake does not run.
		Child<UIButton>("hook_button", canvas).gameObject.SetActive(false);
		// The controls are read, extended with the fire panel, fire image and pause button, then
		// written back with Set. That way the change reaches the stored field whether the getter
		// returns that object or a copy.
		UIGamePlay.Controls controls = gamePlay.controls;
		controls.firePanel = firePanel;
		controls.fireButtonImage = input.m_FireButton.gameObject.AddComponent<Image>();
		controls.pauseButtonGameObject = input.m_PauseButton.gameObject;
		Set(gamePlay, "_controls", controls);

		GameObject info = Create("Information", canvas);
		UIInformationManager texts = info.AddComponent<UIInformationManager>();
		// The child's name is the field name without its first two characters, so m_TimerText
		// becomes TimerText. Only the level and enemy texts sit inside their own Image panel,
		// named with Panel added (for example LevelTextPanel); the rest hang directly under
		// Information.
		foreach (string field in new[] { "m_LevelText", "m_TimerText", "m_EnemyText", "m_HealthText", "m_AmmoText", "m_LevelCompleteEnemyText", "m_LevelCompleteTimerText", "m_LevelCompletedInTimeText", "m_LevelCompleteWeaponText" })
			Set(texts, field, Child<Text>(field.Substring(2), field == "m_LevelText" || field == "m_EnemyText" ? Child<Image>(field.Substring(2) + "Panel", info.transform).transform : info.transform));
		Button skip = Child<Button>("SkipTutorialButton", info.transform);
		// The skip button calls UIInformationManager.SkipTutorial, and its GameObject is also
		// stored on that same component.
		skip.onClick.AddListener(texts.SkipTutorial);
		texts.SkipTutorialButton = skip.gameObject;
		info.SetActive(true);

		GameObject saveMe = Create("SaveMe", canvas);
		manager.saveMe = saveMe.AddComponent<UISaveMe>();
		// The same SaveLifeScript serves the SaveMe popup's two buttons, UIManager's
		// m_SaveLifeButton and UIRemoveAdsGameplay's saveLife.
		SaveLifeScript saveLife = manager.m_SaveLifeButton = saveMe.AddComponent<SaveLifeScript>();
		Button save = Child<Button>("SaveButton", saveMe.transform), noThanks = Child<Button>("NoThanksButton", saveMe.transform);
		save.onClick.AddListener(saveLife.SaveLife);
		noThanks.onClick.AddListener(saveLife.DontSave);
		Set(manager.saveMe, "saveButtonGameObject", save.gameObject);
		Set(manager.saveMe, "noInternetGameObject", Child<Text>("NoInternet", saveMe.transform).gameObject);
		Set(manager.saveMe, "selfDestructLabel", Child<Text>("SelfDestructLabel", saveMe.transform));
		Set(saveLife, "saveText", Child<Text>("SaveText", saveMe.transform));
		GameObject removeAds = Create("RemoveAds", canvas);
		manager.removeAds = removeAds.AddComponent<UIRemoveAdsGameplay>();
		// Each name is both the child's name and the field it fills, so the Button named freeLife
		// goes into freeLife.
		foreach (string field in new[] { "freeLife", "freeLifeAmmo", "freeAll", "noInternetGameObject" })
			Set(manager.removeAds, field, Child<Button>(field, removeAds.transform).gameObject);
		Set(manager.removeAds, "watchVideo", Child<UIButton>("WatchVideo", removeAds.transform));
		Set(manager.removeAds, "saveLife", saveLife);

		GameObject radarObject = Create("Radar", canvas);
		NewRadarScript radar = radarObject.AddComponent<NewRadarScript>();
		// The radar image sits on the Radar object itself, while the compass is a separate child
		// of the canvas.
		Set(radar, "navRadar", radarObject.AddComponent<Image>());
		Set(radar, "navCompass", Child<Image>("Compass", canvas));
		Set(radar, "navSprites", new Sprite { name = "Blip" });
		Set(radar, "upArrow", new Sprite { name = "UpArrow" });
		Set(radar, "downArrow", new Sprite { name = "DownArrow" });
		Set(radar, "distance", 50);
		Set(radar, "mapRotation", true);
		Set(radar, "timeForChecking", 0.5f);
		Set(radar, "heightToCheck", 3f);
		Set(radar, "arrowsSize", 1f);
		Set(radar, "upArrowColor", Color.green);
		Set(radar, "downArrowColor", Color.blue);
		Set(radar, "hasSpecialEnemy", true);
		Set(radar, "specialEnemyColor", Color.red);
		Set(radar, "specialArrowSize", 2f);
		// RadarScalingScript here and TextScalingScript below both hold this same radar component.
		radarObject.AddComponent<RadarScalingScript>().m_RadarDistance = radar;
		radarObject.SetActive(true);

		GameObject scaling = Create("TextScaling", canvas);
		TextScalingScript scaler = scaling.AddComponent<TextScalingScript>();
		// Each button gets a new child called Label for its scaled text; these five labels are
		// created here rather than with the buttons.
		scaler.m_ZoomText = Child<Text>("Label", input.m_ZoomButton.transform);
		scaler.m_ReloadText = Child<Text>("Label", input.m_ReloadButton.transform);
		scaler.m_JumpText = Child<Text>("Label", input.m_JumpButton.transform);
		scaler.m_RunText = Child<Text>("Label", input.m_RunButton.transform);
		scaler.m_CrouchText = Child<Text>("Label", input.m_CrouchButton.transform);
		scaler.m_TapText = gamePlay.tapLabel;
		scaler.m_HealthText = texts.m_HealthText;
		scaler.m_AmmoText = texts.m_AmmoText;
		scaler.m_LevelNumberText = texts.m_LevelText;
		scaler.m_LevelTimerText = texts.m_TimerText;
		scaler.m_EnemyText = texts.m_EnemyText;
		// These two texts are found by the names SaveText and SelfDestructLabel used when the
		// SaveMe popup was built above.
		scaler.m_DeathScriptText = saveMe.transform.Find("SaveText").GetComponent<Text>();
		scaler.m_DeathTimerText = saveMe.transform.Find("SelfDestructLabel").GetComponent<Text>();
		scaler.m_DeathNoThanksText = Child<Text>("Label", noThanks.transform);
		scaler.m_LevelCompletedText1 = texts.m_LevelCompleteEnemyText;
		scaler.m_LevelCompletedText2 = texts.m_LevelCompleteTimerText;
		scaler.m_LevelCompletedText3 = texts.m_LevelCompletedInTimeText;
		scaler.m_LevelCompletedText4 = texts.m_LevelCompleteWeaponText;
		scaler.m_RadarDistance = radar;
		scaling.AddComponent<FPSUI>().StaminaBar = manager.m_StaminaBar;
		scaling.SetActive(true);

		// The pause menu's children are built under the still-inactive PauseMenu object, so they
		// wait for the pause button.
		PauseManager menu = pauseMenu.AddComponent<PauseManager>();
		// As with the information texts, m_TimeText becomes a child called TimeText.
		foreach (string field in new[] { "m_TimeText", "m_EnemyText", "m_MissionText", "m_WeaponName", "m_OtherGameNameField" })
			Set(menu, field, Child<Text>(field.Substring(2), pauseMenu.transform));
		menu.m_MissionRewardImage = Child<Image>("MissionRewardImage", pauseMenu.transform);
		menu.m_OtherGameSpriteField = Child<Image>("OtherGameSprite", pauseMenu.transform);
		// There are no level selection objects: the array is empty, not null.
		menu.m_LevelSelectObjs = new GameObject[0];
		menu.m_OtherGames = new[]
		{
			new OtherGamesButtonObj { GameName = "Other Game 1", GameLink = "https://games.example/other-game-1", GameImage = new Sprite { name = "OtherGame1" } },
			new OtherGamesButtonObj { GameName = "Other Game 2", GameLink = "https://games.example/other-game-2", GameImage = new Sprite { name = "OtherGame2" } }
		};
		// Each slot name is both a PauseManager field and the prefix of its children, so
		// LeftWeaponImage and LeftWeaponAmmo go into the LeftWeapon slot.
		foreach (string field in new[] { "LeftWeapon", "MidWeapon", "RightWeapon" })
		{
			WeaponSelectionObj slot = new WeaponSelectionObj();
			slot.WeaponImg = Child<Image>(field + "Image", pauseMenu.transform);
			slot.WeaponAmmo = Child<Text>(field + "Ammo", pauseMenu.transform);
			Set(menu, field, slot);
		}
	}
}
