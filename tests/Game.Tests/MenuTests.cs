// Start and menus (issue 3): launch, splash, main menu, UI hub, loading screen, scene helpers, back
// button, intro comic, settings, rate us, privacy, daily reward and the UI building blocks.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests the start-up and menu flow by driving the engine through EngineHost. Each test except the
/// splash test starts from the menu via ToMenu, advances time with RunFrames or RunSeconds, and
/// then checks the active scene, UIManager canvases and PlayerPrefs. The helpers below wrap input
/// (Escape, UIButton presses, Button clicks) and capture console output where an effect shows up
/// only as logged text.
/// </summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Name of the active scene. Most assertions compare it with a scene name such as "Menu" or
	/// "LevelSelect".
	/// </summary>
	static string Scene
	{
		get { return SceneManager.GetActiveScene().name; }
	}

	static UIManager UI
	{
		// Looked up through Locator on each access rather than cached, so after a scene load it
		// returns whichever UIManager is registered at that moment.
		get { return Locator.Get<UIManager>(); }
	}

	// The launch scene, then the menu without waiting for the splash.
	static UIMenu ToMenu()
	{
		// Starts from LaunchController's assembly and runs one frame so the launch objects wake
		// and register. It then loads Menu directly, skipping the splash delay the splash test
		// waits through. The second frame lets the menu objects register before UIMenu is fetched.
		EngineHost.Start(typeof(LaunchController).Assembly);
		EngineHost.RunFrames(1);
		EngineHost.LoadScene("Menu");
		EngineHost.RunFrames(1);
		return Locator.Get<UIMenu>();
	}

	static void Back()
	{
		// Holds Escape for one frame and releases it on the next, so each call is one complete
		// press; two calls give two presses rather than one held key.
		EngineHost.SetKey(KeyCode.Escape, true);
		EngineHost.RunFrames(1);
		EngineHost.SetKey(KeyCode.Escape, false);
		EngineHost.RunFrames(1);
	}

	static void Tap(string button)
	{
		// Sends pointer down and then up with null event data. The Play test shows that an exit
		// between the two cancels the press.
		UIButton b = GameObject.Find(button).GetComponent<UIButton>();
		b.OnPointerDown(null);
		b.OnPointerUp(null);
	}

	static void Click(string button)
	{
		// Runs the Button's listeners directly, without any pointer events.
		GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
	}

	static T Popup<T>(string name) where T : Component
	{
		// Transform.Find with a plain name only searches direct children, so the popup must sit
		// directly under the UIManager object.
		return UI.transform.Find(name).GetComponent<T>();
	}

	static string Output(Action action)
	{
		// Swaps Console.Out for a StringWriter while action runs and returns what was written. The
		// finally block restores the previous writer even if action throws, so later tests still
		// log normally.
		TextWriter before = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(before);
		}
		return log.ToString();
	}

	[Fact]
	public void ASecondLaunchControllerDestroysItselfAndTheFirstStaysRegistered()
	{
		ToMenu();
		LaunchController first = Locator.Get<LaunchController>();
		GameObject second = Scenes.Create("LaunchController");
		second.AddComponent<LaunchController>();
		// Activating the copy runs its Awake. Unity's bool conversion on Object is false once an
		// object is destroyed, so the asserts show the copy is gone while the first instance
		// survives and is still the one in Locator.
		second.SetActive(true);

		Assert.False(second);
		Assert.True(first);
		Assert.Same(first, Locator.Get<LaunchController>());
	}

	[Fact]
	public void TheSplashShowsTheStudioLogoAndColourThenTheMenuAfterThreeSeconds()
	{
		EngineHost.Start(typeof(LaunchController).Assembly);
		EngineHost.RunFrames(1);
		// GetContent picks the logo content for the studio set in StudioSettings. Its sprite must
		// be the one on the Logo renderer.
		LogoChangerScript.Content content = UnityEngine.Object.FindObjectOfType<LogoChangerScript>().GetContent(StudioSettings.Instance.studio);

		Assert.NotNull(content.sprite);
		Assert.Same(content.sprite, GameObject.Find("Logo").GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(Color.black, GameObject.Find("Main Camera").GetComponent<Camera>().backgroundColor);
		// At 2.8 s the scene is still Launch and at 3.1 s in total it is Menu, so the switch to
		// the menu falls between the two.
		EngineHost.RunSeconds(2.8f);
		Assert.Equal("Launch", Scene);
		EngineHost.RunSeconds(0.3f);
		Assert.Equal("Menu", Scene);
	}

	[Fact]
	public void PlayOpensLevelSelectWithThePowerUpScreenAndSavesComesFromMenu()
	{
		ToMenu();
		// Set to 1 first, so reading 0 afterwards proves that Play wrote the value.
		PlayerPrefs.SetInt("ComesFromMenu", 1);
		UIButton play = GameObject.Find("PlayButton").GetComponent<UIButton>();
		play.OnPointerDown(null);
		// The pointer leaves before release, so this press does not count and the scene stays
		// Menu.
		play.OnPointerExit(null);
		play.OnPointerUp(null);
		EngineHost.RunFrames(1);
		Assert.Equal("Menu", Scene);

		// A clean down-up pair loads LevelSelect, clears ComesFromMenu and swaps the menu canvas
		// for the power-up canvas.
		Tap("PlayButton");
		EngineHost.RunFrames(1);

		Assert.Equal("LevelSelect", Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("ComesFromMenu"));
		Assert.True(UI.m_PowerUpCanvas.activeSelf);
		Assert.False(UI.m_MenuCanvas.activeSelf);
	}

	[Fact]
	public void TutorialLoadsThroughTheLoadingScreenAndShowsTheHud()
	{
		UIMenu menu = ToMenu();
		Assert.False(UI.GamePlay.gameObject.activeInHierarchy);

		// Within the tap call, before any frame runs, the menu is hidden and both the HUD and the
		// loader are shown. The Tutorial scene only becomes active after a second of game time,
		// when the loader is hidden again.
		Tap("TutorialButton");

		Assert.False(menu.gameObject.activeSelf);
		Assert.True(UI.GamePlay.gameObject.activeInHierarchy);
		Assert.True(UI.Loader.gameObject.activeSelf);
		EngineHost.RunSeconds(1f);
		Assert.Equal("Tutorial", Scene);
		Assert.False(UI.Loader.gameObject.activeSelf);
	}

	[Fact]
	public void TheWeaponShopLoadsWeaponUpgradeAndHidesTheUi()
	{
		ToMenu();
		Tap("WeaponButton");
		EngineHost.RunSeconds(1f);

		Assert.Equal("WeaponUpgrade", Scene);
		// The whole UIManager object is deactivated in the shop scene, not just one of its
		// canvases.
		Assert.False(UI.gameObject.activeSelf);
	}

	[Fact]
	public void MoreGamesAndTrailerShowTheirAdsAndCreditsOpensTheCredits()
	{
		ToMenu();
		// Loads ad slots from the fallback source so that both buttons have a slot to show. The
		// messages the ads log are read back from the captured output.
		AdCentral.LoadJsonAdSlots(AdCentral.JsonSource.Override, AdCentralUtility.Fallback);
		string shown = Output(() =>
		{
			Click("MoreGamesButton");
			Click("TrailerButton");
		});

		Assert.Contains("Unity Ads shown (Ad3MoreGame)", shown);
		Assert.Contains("Unity Ads shown (Ad4Trailers)", shown);
		// Time scale is 1 after both ads.
		Assert.Equal(1f, Time.timeScale);
		Click("CreditsButton");
		EngineHost.RunFrames(1);
		Assert.Equal("Credits", Scene);
	}

	[Fact]
	public void ALevelShowsTheHudWithHealthAndTheShieldCountdown()
	{
		ToMenu();
		UIManager ui = UI;
		Assert.True(ui.m_MenuCanvas.activeSelf);
		Assert.False(ui.m_GamePlayCanvas.activeSelf);
		// Loading a level swaps the menu canvas for the gameplay canvas.
		EngineHost.LoadScene("Level1");

		Assert.True(ui.m_GamePlayCanvas.activeSelf);
		Assert.False(ui.m_PowerUpCanvas.activeSelf);
		Assert.True(ui.GamePlay.joystick.enabled);
		Assert.False(ui.GamePlay.tapIcon.gameObject.activeSelf);
		Assert.True(ui.GamePlay.crosshairs.gameObject.activeSelf);
		// The bar caps at 1. Health 150 of 100 reads 1, while 25 of 100 reads 0.25.
		ui.SetHealth(150, 100);
		Assert.Equal(1f, ui.m_HealthBar.value);
		ui.SetHealth(25, 100);
		Assert.Equal(0.25f, ui.m_HealthBar.value);
		ui.SetInvulnerabilityPanelStatus(true);
		ui.UpdateInvulnerabilityShieldText("5");
		Assert.True(ui.invulnerabilityPanel.activeSelf);
		Assert.Equal("5", ui.invulnerabilityPanel.GetComponentInChildren<Text>().text);
		// Turning the panel off sets CloseShieldTrigger on its animator instead of hiding it at
		// once. The panel is only found inactive after Level2 loads.
		ui.SetInvulnerabilityPanelStatus(false);
		Assert.True(ui.invulnerabilityPanel.GetComponent<Animator>().GetBool("CloseShieldTrigger"));
		EngineHost.LoadScene("Level2");
		Assert.False(ui.invulnerabilityPanel.activeSelf);
	}

	[Fact]
	public void TheLoadingScreenShowsProgressAndATipThenOpensThePowerUpScreenWhenItCloses()
	{
		ToMenu();
		UILoading loader = UI.Loader;
		UIManager.LoadScene("LevelSelect");
		// After two frames the loader is up with exactly one child named Tip… and a "Loading N%"
		// label, with N at least 1.
		EngineHost.RunFrames(2);

		Assert.True(loader.gameObject.activeSelf);
		Assert.Single(loader.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("Tip"));
		Assert.Matches("^Loading [1-9][0-9]*%$", UI.m_LoadingText.text);
		Assert.InRange(UI.m_TipSlider.value, 0.1f, 99f);
		// One more frame makes LevelSelect active, but the power-up canvas waits until the loader
		// closes about 0.6 s later, by which time no Tip child is still active.
		EngineHost.RunFrames(1);
		Assert.Equal("LevelSelect", Scene);
		Assert.False(UI.m_PowerUpCanvas.activeSelf);

		EngineHost.RunSeconds(0.6f);
		Assert.False(loader.gameObject.activeSelf);
		Assert.DoesNotContain(loader.GetComponentsInChildren<Transform>(true), t => t.name.StartsWith("Tip") && t.gameObject.activeSelf);
		Assert.True(UI.m_PowerUpCanvas.activeSelf);
	}

	[Fact]
	public void BackWhileLoadingGoesToLevelSelectFromALevelAndToTheMenuFromLevelSelect()
	{
		ToMenu();
		EngineHost.LoadScene("Level1");
		UIManager.LoadScene("Level2");
		// Back pressed during a load from a level ends at LevelSelect instead of the requested
		// Level2. Pressed during a load started from LevelSelect, it ends at Menu.
		Back();
		EngineHost.RunSeconds(1f);
		Assert.Equal("LevelSelect", Scene);

		UIManager.LoadScene("Level1");
		Back();
		EngineHost.RunSeconds(1f);
		Assert.Equal("Menu", Scene);
	}

	[Fact]
	public void SceneHelpersDescribeTheActiveSceneAndATappedObjectLoadsItsScene()
	{
		ToMenu();
		// Menu has build index 1, and there Index equals MenuIndex. LevelIndex is -1 outside a
		// level, and 14 scenes are counted.
		Assert.Equal(1, SceneManagement.MenuIndex);
		Assert.Equal(SceneManagement.MenuIndex, SceneManagement.Index);
		Assert.Equal(-1, SceneManagement.LevelIndex);
		Assert.Equal(14, SceneManagement.Count);
		GameObject cube = Scenes.Create("Cube");
		cube.AddComponent<ButtonClick>().ButtonLocation = "LevelSelect";
		cube.SetActive(true);
		// Clicking an object that carries ButtonClick loads the scene named in its ButtonLocation.
		EngineHost.ClickObject(cube);
		EngineHost.RunFrames(1);
		Assert.Equal("LevelSelect", SceneManagement.Name);
		Assert.False(SceneManagement.IsLevel);

		// The async load finishes within three frames. In Level3, LevelIndex is 3, Index is 5 and
		// MenuIndex turns -1.
		AsyncOperation load = SceneManagement.LoadAsync("Level3");
		EngineHost.RunFrames(3);
		Assert.True(load.isDone);
		Assert.True(SceneManagement.IsLevel);
		Assert.Equal(3, SceneManagement.LevelIndex);
		Assert.Equal(5, SceneManagement.Index);
		Assert.Equal(-1, SceneManagement.MenuIndex);
		SceneManagement.Load("Tutorial");
		EngineHost.RunFrames(1);
		Assert.True(SceneManagement.IsTutorial);
	}

	[Fact]
	public void BackGoesFromALevelToLevelSelectToTheMenuAndQuitsFromTheMenu()
	{
		ToMenu();
		EngineHost.LoadScene("Level1");
		// Each step completes within the two frames that one Back call runs, with no further
		// waiting.
		Back();
		Assert.Equal("LevelSelect", Scene);
		Back();
		Assert.Equal("Menu", Scene);
		// From Tutorial, Back goes straight to Menu and skips LevelSelect.
		EngineHost.LoadScene("Tutorial");
		Back();
		Assert.Equal("Menu", Scene);
		EngineHost.LoadScene("WeaponUpgrade");
		// The shop screen registers itself in Awake; its own wiring is the shop's.
		GameObject shop = Scenes.Create("WeaponUpgradeScreen");
		// Disabled right away, so only its Awake registration takes part. Back from the shop then
		// returns to Menu.
		shop.AddComponent<UIWeaponUpgradeScreen>().enabled = false;
		shop.SetActive(true);
		Back();
		Assert.Equal("Menu", Scene);
		// A second of waiting on the menu does not quit. Only a Back pressed while on the menu
		// sets Quitting.
		EngineHost.RunSeconds(1f);
		Assert.False(EngineHost.Quitting);

		Back();
		Assert.True(EngineHost.Quitting);
	}

	[Fact]
	public void BackClosesTheNewestPopupFirst()
	{
		ToMenu();
		EngineHost.LoadScene("Level1");
		GameObject rateUs = UI.rateUsGameObject;
		SettingsManager settings = Popup<SettingsManager>("Settings");
		// Rate-us is opened before settings, so settings is the newest popup.
		rateUs.SetActive(true);
		settings.gameObject.SetActive(true);

		// The first Back closes only settings, leaving the pause canvas, rate-us and Level1 in
		// place. The second Back closes rate-us, and the level then gives way to LevelSelect after
		// a second.
		Back();
		Assert.False(settings.gameObject.activeSelf);
		Assert.True(settings.MyPauseCanvas.activeSelf);
		Assert.True(rateUs.activeSelf);
		Assert.Equal("Level1", Scene);
		Back();
		Assert.False(rateUs.activeSelf);
		EngineHost.RunSeconds(1f);
		Assert.Equal("LevelSelect", Scene);
	}

	[Fact]
	public void TheComicRevealsPanelsAndBalloonsThenLoadsLevel1()
	{
		ToMenu();
		GameObject go = Scenes.Create("Comic");
		ComicController comic = go.AddComponent<ComicController>();
		Animator animator = go.AddComponent<Animator>();
		comic.m_Music = go.AddComponent<AudioSource>();
		// The clip is one minute of mono audio at 44100 Hz, long enough to outlast the whole
		// comic.
		comic.m_Music.clip = AudioClip.Create("Comic", 44100 * 60, 1, 44100, false);
		comic.m_TimeBetweenSlides = 0.5f;
		comic.texts = new[] { "Help!", "On my way." };
		comic.m_Comics = new GameObject[2];
		comic.m_ComicImages = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			comic.m_Comics[i] = Scenes.Create("Balloon" + i, go.transform);
			comic.m_Comics[i].AddComponent<Animator>();
			Scenes.Create("Text", comic.m_Comics[i].transform).AddComponent<Text>().gameObject.SetActive(true);
			comic.m_Comics[i].SetActive(true);
			comic.m_ComicImages[i] = Scenes.Create("Image" + i, go.transform);
			Scenes.Create("Panel0", comic.m_ComicImages[i].transform);
			Scenes.Create("Panel1", comic.m_ComicImages[i].transform);
			comic.m_ComicImages[i].SetActive(true);
		}
		// Activating the object starts the comic. The first image is hidden, the second text goes
		// to the second balloon, and the music plays.
		go.SetActive(true);

		Assert.False(comic.m_ComicImages[0].activeSelf);
		Assert.Equal("On my way.", comic.m_Comics[1].GetComponentInChildren<Text>().text);
		Assert.True(comic.m_Music.isPlaying);
		// By 0.4 s the first image shows its first panel but not its second, and the second image
		// is still hidden.
		EngineHost.RunSeconds(0.4f);
		Assert.True(comic.m_ComicImages[0].transform.GetChild(0).gameObject.activeSelf);
		Assert.False(comic.m_ComicImages[0].transform.GetChild(1).gameObject.activeSelf);
		Assert.False(comic.m_ComicImages[1].activeSelf);
		// By 1.9 s the first balloon's endFrame and the root's endComics flags are set. By 5.9 s
		// the comic object is off, and one more second loads Level1.
		EngineHost.RunSeconds(1.5f);
		Assert.True(comic.m_Comics[0].GetComponent<Animator>().GetBool("endFrame"));
		Assert.True(animator.GetBool("endComics"));
		EngineHost.RunSeconds(4f);
		Assert.False(go.activeSelf);
		Assert.False(comic.m_ComicImages[1].transform.GetChild(1).gameObject.activeSelf);
		EngineHost.RunSeconds(1f);
		Assert.Equal("Level1", Scene);
	}

	[Fact]
	public void SettingsSwitchTheFpsCounterShowSensitivityAndUnpauseUnlessRateUsWasPressed()
	{
		ToMenu();
		SettingsManager settings = Popup<SettingsManager>("Settings");
		// Time is set to 0 to stand for a paused game, so the test can check whether closing
		// resumes it.
		Time.timeScale = 0f;
		settings.gameObject.SetActive(true);
		EngineHost.RunFrames(1);
		Assert.False(settings.m_CameraMoveTouch.activeSelf);
		Text percent = settings.transform.Find("CameraPercent").GetComponent<Text>();
		// The label shows the slider value times ten. 100% at open means a value of 10, and 7.5
		// reads 75%.
		Assert.Equal("100%", percent.text);
		UI.m_CameraSlider.value = 7.5f;
		Assert.Equal("75%", percent.text);

		// The FPS counter lives on the LaunchController object. ToggleFPS flips its enabled flag
		// and the sprite of FpsLeft.
		FPSDisplay fps = Locator.Get<LaunchController>().GetComponent<FPSDisplay>();
		settings.ToggleFPS();
		Assert.True(fps.enabled);
		Assert.Equal("On", settings.transform.Find("FpsLeft").GetComponent<Image>().sprite.name);
		settings.ToggleFPS();
		Assert.False(fps.enabled);

		// After RateUsClicked, closing leaves time stopped. A later close without it resumes time,
		// brings back the camera touch area and hides the pause canvas.
		settings.RateUsClicked();
		settings.CloseButtonClicked();
		Assert.Equal(0f, Time.timeScale);
		settings.gameObject.SetActive(true);
		settings.CloseButtonClicked();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(settings.m_CameraMoveTouch.activeSelf);
		Assert.False(settings.MyPauseCanvas.activeSelf);
	}

	[Fact]
	public void FewStarsOpenAFeedbackMailWithTheBuildAndThenLevelSelect()
	{
		ToMenu();
		EngineHost.LoadScene("Level1");
		UI.rateUsGameObject.SetActive(true);
		Transform rate = UI.rateUsGameObject.transform;
		// With one star pressed, that star turns gold and the next stays grey. Each star keeps its
		// own PlayerPrefs key at 1 or 0, and the prompt text changes to a feedback request.
		rate.Find("Star1").GetComponent<Button>().onClick.Invoke();

		Assert.Equal("GoldStar", rate.Find("Star1").GetComponent<Image>().sprite.name);
		Assert.Equal("GreyStar", rate.Find("Star2").GetComponent<Image>().sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt("Star1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Star2"));
		Assert.Equal("Tell us how we can do better.", rate.GetComponentInChildren<Text>().text);
		// ConfirmEmail logs an OpenURL with a mail link whose subject and body are
		// percent-encoded, with the bundle id and build in the body. The scene moves to
		// LevelSelect after a second.
		string opened = Output(() => rate.GetComponent<RateUsManager>().ConfirmEmail());
		Assert.Contains("OpenURL mailto:support.a@mail.example?subject=Customer%20Feedback&body=", opened);
		Assert.Contains("BundleID%20com.studio.fpsshooter%201.0%2C%20BVC%201", opened);
		EngineHost.RunSeconds(1f);
		Assert.Equal("LevelSelect", Scene);
	}

	[Fact]
	public void DontAskAgainIsSavedAndOnlyTheSettingsOpenRateUsThenManyStarsOpenTheStoreAfterSevenSeconds()
	{
		ToMenu();
		GameObject rateUs = UI.rateUsGameObject;
		rateUs.SetActive(true);
		// DontAskAgain stores DontAsk as 1, hides the popup and leads to LevelSelect. After that,
		// activating the popup turns it straight off again.
		rateUs.GetComponent<RateUsManager>().DontAskAgain();
		Assert.Equal(1, PlayerPrefs.GetInt("DontAsk"));
		Assert.False(rateUs.activeSelf);
		EngineHost.RunSeconds(1f);
		Assert.Equal("LevelSelect", Scene);
		rateUs.SetActive(true);
		Assert.False(rateUs.activeSelf);

		// After Prompted, activating the popup keeps it open.
		rateUs.GetComponent<RateUsManager>().Prompted();
		rateUs.SetActive(true);
		Assert.True(rateUs.activeSelf);
		rateUs.transform.Find("Star4").GetComponent<Button>().onClick.Invoke();
		// Four stars open the store link only after a delay: nothing is logged by 6.9 s, the link
		// appears by 7.1 s, and the popup is closed by then.
		string opened = Output(() => EngineHost.RunSeconds(6.9f));
		Assert.DoesNotContain("OpenURL", opened);
		opened = Output(() => EngineHost.RunSeconds(0.2f));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.studio.fpsshooter", opened);
		Assert.False(rateUs.activeSelf);
	}

	[Fact]
	public void ThePrivacyPolicyNamesTheStudio()
	{
		ToMenu();
		// The policy text must carry the studio's name and contact, with no {0} placeholder left
		// unfilled.
		Click("PrivacyButton");
		EngineHost.RunFrames(1);
		string text = GameObject.Find("PrivacyPolicy").GetComponentInChildren<Text>().text;

		Assert.Contains("doing business as TopGame ('Company' or 'We')", text);
		Assert.Contains("contact.a@mail.example", text);
		Assert.DoesNotContain("{0}", text);
	}

	[Fact]
	public void TheDailyRewardGiftOpensAndThePopupClosesAfterItsDelay()
	{
		ToMenu();
		GameObject reward = GameObject.Find("DailyReward");
		GameObject gift = GameObject.Find("GiftBox");
		Animator animator = gift.GetComponent<Animator>();
		// Clicking the gift as a scene object sets GiftOpen, and DisableAnimation clears it on the
		// animator it is given.
		EngineHost.ClickObject(gift);
		Assert.True(animator.GetBool("GiftOpen"));
		reward.GetComponent<PlayAnimation>().DisableAnimation(animator);
		Assert.False(animator.GetBool("GiftOpen"));

		// Through the Button path the Open flag is set. The popup is still active at 1.9 s and off
		// by 2.1 s.
		Click("GiftBox");
		Assert.True(animator.GetBool("Open"));
		EngineHost.RunSeconds(1.9f);
		Assert.True(reward.activeSelf);
		EngineHost.RunSeconds(0.2f);
		Assert.False(reward.activeSelf);
	}

	[Fact]
	public void FadersFadeAndCallBackTheDispatcherRelaysAndTheFinderFindsByExactType()
	{
		ToMenu();
		GameObject hint = Scenes.Create("Hint");
		TextOrImageFader hintFader = hint.AddComponent<TextOrImageFader>();
		Text label = hint.AddComponent<Text>();
		label.color = Color.red;
		// Alpha falls by FadeSpeed per second. After 0.25 s it is near 1 − 2 × 0.25 = 0.5 while
		// red is untouched, and by 0.6 s the alpha is 0 and the object is inactive.
		hintFader.FadeSpeed = 2f;
		hintFader.m_Texts = new[] { label };
		hintFader.m_Images = new Image[0];
		hint.SetActive(true);
		hintFader.FadeOut();
		EngineHost.RunSeconds(0.25f);
		Assert.InRange(label.color.a, 0.4f, 0.6f);
		Assert.Equal(1f, label.color.r);
		EngineHost.RunSeconds(0.35f);
		Assert.False(hint.activeSelf);
		Assert.Equal(0f, label.color.a);

		GameObject screen = Scenes.Create("Fader");
		GraphicRaycaster raycaster = screen.AddComponent<GraphicRaycaster>();
		Image curtain = screen.AddComponent<Image>();
		UIFader fader = screen.AddComponent<UIFader>();
		// Private fields are filled through Scenes.Set. At speed 4 the first callback runs by 0.3
		// s with the curtain black, and the second by 0.6 s leaves it clear.
		Scenes.Set(fader, "speed", 4f);
		Scenes.Set(fader, "fadeInColor", Color.black);
		Scenes.Set(fader, "fadeOutColor", Color.black);
		Scenes.Set(fader, "image", curtain);
		screen.SetActive(true);
		bool covered = false, done = false;
		fader.Fade(() => covered = curtain.color == Color.black, () => done = true);
		EngineHost.RunSeconds(0.3f);
		Assert.True(covered);
		Assert.False(done);
		EngineHost.RunSeconds(0.3f);
		Assert.True(done);
		Assert.Equal(Color.clear, curtain.color);

		DelegateDispatcher dispatcher = screen.AddComponent<DelegateDispatcher>();
		dispatcher.eventToDispatch.AddListener(() => done = false);
		// dispatchEvent invokes the listener added above, which sets done back to false.
		dispatcher.dispatchEvent();
		Assert.False(done);

		GameObject registry = Scenes.Create("Finder");
		// Finder is seeded with one raycaster. Get matches the exact type, so asking for the base
		// UIBehaviour gives null, and adding a second raycaster does not replace the first.
		Scenes.Set(registry.AddComponent<Finder>(), "item", new System.Collections.Generic.List<UnityEngine.Object> { raycaster });
		registry.SetActive(true);
		Assert.Same(raycaster, Finder.Get<GraphicRaycaster>());
		Assert.Null(Finder.Get<UnityEngine.EventSystems.UIBehaviour>());
		Finder.Add(screen.AddComponent<GraphicRaycaster>());
		Assert.Same(raycaster, Finder.Get<GraphicRaycaster>());
	}

	[Fact]
	public void CosmeticBehavioursPulsePlaySpawnParticlesAndFireTheirTriggerEvent()
	{
		ToMenu();
		GameObject pulse = Scenes.Create("Pulse");
		pulse.transform.localScale = new Vector3(-1f, 1f, 1f);
		// With MaxSize 2 the size is 1 plus PingPong of time over 1. The mirrored x keeps its
		// negative sign.
		pulse.AddComponent<PingPongScaler>().MaxSize = 2f;
		GameObject sine = Scenes.Create("Sine");
		SineScaler sineScaler = sine.AddComponent<SineScaler>();
		// Scale follows ratio raised to sin(time × rate), here 1.2^sin(2t).
		sineScaler.rate = 2f;
		sineScaler.midScale = 1f;
		sineScaler.ratio = 1.2f;
		sine.AddComponent<RectTransform>();
		GameObject sound = Scenes.Create("Sound");
		AudioSource audio = sound.AddComponent<AudioSource>();
		audio.playOnAwake = false;
		audio.clip = AudioClip.Create("Pop", 44100, 1, 44100, false);
		// PlayAudio starts the clip even though playOnAwake is off.
		sound.AddComponent<PlayAudio>();
		pulse.SetActive(true);
		sine.SetActive(true);
		sound.SetActive(true);
		EngineHost.RunSeconds(0.5f);

		float size = 1f + Mathf.PingPong(Time.time, 1f);
		Assert.Equal(new Vector3(-size, size, size), pulse.transform.localScale);
		Assert.Equal(Mathf.Pow(1.2f, Mathf.Sin(Time.time * 2f)), sine.transform.localScale.x, 4);
		Assert.True(audio.isPlaying);

		GameObject spawner = Scenes.Create("Spawner");
		_UIParticleSpawner particles = spawner.AddComponent<_UIParticleSpawner>();
		GameObject spark = Scenes.Create("Spark");
		Transform where = Scenes.Create("Where").transform;
		where.position = new Vector3(1f, 2f, 3f);
		// The same spark is spawned twice, at 0.1 s and 0.3 s. At 0.2 s only the first exists, at
		// its custom position. At 0.4 s the second exists, and by 0.7 s the first has been
		// destroyed.
		particles.particleList = new[] { spark, spark };
		particles.particleSpawnTime = new[] { 0.1f, 0.3f };
		particles.particleDestroyTime = new[] { 0.5f, 0.5f };
		particles.customPositions = new[] { where, where };
		spawner.SetActive(true);
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(where.position, particles.particleInternalList[0].transform.position);
		Assert.Null(particles.particleInternalList[1]);
		EngineHost.RunSeconds(0.2f);
		Assert.True(particles.particleInternalList[1]);
		EngineHost.RunSeconds(0.3f);
		Assert.False(particles.particleInternalList[0]);

		GameObject zone = Scenes.Create("Zone");
		zone.AddComponent<BoxCollider>().isTrigger = true;
		OnTriggerEnterMessage message = zone.AddComponent<OnTriggerEnterMessage>();
		message.targetTag = "Player";
		int entered = 0;
		message.action.AddListener(() => entered++);
		zone.SetActive(true);
		// Both bodies overlap the trigger, but only the one tagged Player counts, so entered ends
		// at 1. Gravity is off so the bodies stay in place.
		foreach (string tag in new[] { "Untagged", "Player" })
		{
			GameObject body = Scenes.Create(tag);
			body.tag = tag;
			body.AddComponent<BoxCollider>();
			body.AddComponent<Rigidbody>().useGravity = false;
			body.SetActive(true);
		}
		EngineHost.RunFrames(2);
		Assert.Equal(1, entered);
	}
}
