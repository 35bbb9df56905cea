// The scenes' contents: what the launch and menu scenes hold in the game, created when they load,
// with the inspector values that the scenes give them.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			Console.WriteLine("[Player] Loaded scene " + scene.name);
			if (scene.name == "Launch")
				BuildLaunch();
			else if (scene.name == "Menu")
				BuildMenu();
		};
	}

	// Sets an inspector value, as the scene's serialized data would.
	public static void Set(object target, string field, object value)
	{
		Type t = target.GetType();
		FieldInfo f = null;
		for (; f == null && t != null; t = t.BaseType)
			f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		f.SetValue(target, value);
	}

	// An inactive object: components are added and set up before Awake runs on activation.
	public static GameObject Create(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go;
	}

	static T Child<T>(string name, Transform parent) where T : Component
	{
		GameObject go = Create(name, parent);
		T c = go.AddComponent<T>();
		go.SetActive(true);
		return c;
	}

	public static void BuildLaunch()
	{
		Create("Locator").AddComponent<Locator>().gameObject.SetActive(true);

		GameObject launch = Create("LaunchController");
		LaunchController controller = launch.AddComponent<LaunchController>();
		Set(controller, "_studio", LaunchController.Studio.TopGame);
		Set(controller, "desktop", false);
		Set(controller, "_levels", 6);
		Set(controller, "UnityPro", true);
		launch.AddComponent<FPSDisplay>().enabled = false;
		launch.SetActive(true);

		Create("InternetPing").AddComponent<InternetPing>().gameObject.SetActive(true);

		GameObject ui = Create("UIManager");
		UIManager manager = ui.AddComponent<UIManager>();
		manager.m_MenuCanvas = Child<Canvas>("MenuCanvas", ui.transform).gameObject;
		manager.m_GamePlayCanvas = Child<Canvas>("GamePlayCanvas", ui.transform).gameObject;
		manager.m_PowerUpCanvas = Child<Canvas>("PowerUpCanvas", ui.transform).gameObject;
		Child<RectTransform>("PowerUpPanel", manager.m_PowerUpCanvas.transform);
		manager.m_CameraSlider = Child<Slider>("CameraSlider", ui.transform);
		manager.m_MovementSlider = Child<Slider>("MovementSlider", ui.transform);
		manager.m_HealthBar = Child<Slider>("HealthBar", manager.m_GamePlayCanvas.transform);
		GameObject gameplay = Create("GamePlay", manager.m_GamePlayCanvas.transform);
		UIGamePlay gamePlay = gameplay.AddComponent<UIGamePlay>();
		Set(gamePlay, "prevButton", Child<UIButton>("PrevButton", gameplay.transform));
		Set(gamePlay, "nextButton", Child<UIButton>("NextButton", gameplay.transform));
		gameplay.SetActive(true);
		Set(manager, "gameplay", gamePlay);
		GameObject loading = Create("Loading", ui.transform);
		UILoading loader = loading.AddComponent<UILoading>();
		Set(loader, "loadingLabel", Child<Text>("LoadingLabel", loading.transform));
		Slider loadingBar = Child<Slider>("LoadingBar", loading.transform);
		loadingBar.maxValue = 100;
		Set(loader, "loadingBar", loadingBar);
		Set(manager, "loader", loader);
		ui.SetActive(true);

		GameObject splash = Create("Splash");
		LogoChangerScript logo = splash.AddComponent<LogoChangerScript>();
		Set(logo, "spriteRenderer", Child<SpriteRenderer>("Logo", splash.transform));
		Set(logo, "camera", Child<Camera>("Main Camera", splash.transform));
		LogoChangerScript.Content content = new LogoChangerScript.Content();
		Set(content, "studio", StudioSettings.Instance.studio);
		Set(content, "_color", Color.black);
		Set(logo, "content", new[] { content });
		splash.SetActive(true);
	}

	public static void BuildMenu()
	{
		GameObject go = Create("UIMenu");
		UIMenu menu = go.AddComponent<UIMenu>();
		Set(menu, "playButton", Child<UIButton>("PlayButton", go.transform));
		Set(menu, "weaponButton", Child<UIButton>("WeaponButton", go.transform));
		Set(menu, "tutorialButton", Child<UIButton>("TutorialButton", go.transform));
		Set(menu, "trailerButton", Create("TrailerButton", go.transform));
		Set(menu, "trailerText", Create("TrailerText", go.transform));
		Set(menu, "removeAdsButton", Create("RemoveAdsButton", go.transform));
		go.SetActive(true);
	}
}
