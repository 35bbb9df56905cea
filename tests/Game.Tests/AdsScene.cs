// Builds the ad, purchase and A/B-test objects the scenes hold, starts the game as a fresh launch and
// watches what the ad networks show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class AdsScene
{
	// A fresh launch: the launch scene and the networks' start-up, with no ad-slot settings read yet.
	public static void Launch()
	{
		typeof(AdCentral).GetField("m_Slots", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		EngineHost.Start(typeof(LaunchController).Assembly);
		EngineHost.RunFrames(1);
	}

	// The game quits (saving its prefs) and starts again.
	public static void Relaunch()
	{
		Application.Quit();
		EngineHost.Reset();
		Scenes.Register();
		Launch();
	}

	// Downloads run on a background task: frames run until the condition holds.
	public static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++)
		{
			Thread.Sleep(2);
			EngineHost.RunFrames(1);
		}
	}

	public static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	// The AppLovin events the listener object gets, each with the time scale it finds.
	public static List<string> RecordAppLovin()
	{
		return GameObject.Find("appLovinCallback").AddComponent<AppLovinRecorder>().Events;
	}

	// The start's ad-slot loader, downloading from AdCentral.AdSettingsUrl until it is gone.
	public static void LoadMonetizationSettings()
	{
		GameObject loader = GameObject.Find("LoadMonetizationSettings");
		RunUntil(() => !loader);
	}

	public static GameObject Child(string name, Transform parent, bool active = true)
	{
		GameObject go = Scenes.Create(name, parent);
		go.SetActive(active);
		return go;
	}

	// The IAP offer popup in the persistent UI (the menu's variant or the gameplay one of UIManager.removeAds),
	// closed, with the revive handler the gameplay variant hands "watch video" and "no thanks" to.
	public static UIRemoveAdsGameplay RemoveAdsPopup(bool isMenuPanel)
	{
		UIManager ui = Locator.Get<UIManager>();
		GameObject go = Scenes.Create("RemoveAds", (isMenuPanel ? ui.m_MenuCanvas : ui.m_GamePlayCanvas).transform);
		UIRemoveAdsGameplay popup = go.AddComponent<UIRemoveAdsGameplay>();
		SaveLifeScript saveLife = go.AddComponent<SaveLifeScript>();
		Scenes.Set(saveLife, "saveText", Child("SaveText", go.transform).AddComponent<Text>());
		Scenes.Set(popup, "freeLife", Child("FreeLife", go.transform));
		Scenes.Set(popup, "freeLifeAmmo", Child("FreeLifeAmmo", go.transform));
		Scenes.Set(popup, "freeAll", Child("FreeAll", go.transform));
		Scenes.Set(popup, "noInternetGameObject", Child("NoInternet", go.transform));
		Scenes.Set(popup, "watchVideo", Child("WatchVideo", go.transform).AddComponent<UIButton>());
		Scenes.Set(popup, "saveLife", saveLife);
		Scenes.Set(popup, "isMenuPanel", isMenuPanel);
		if (!isMenuPanel)
			ui.removeAds = popup;
		return popup;
	}

	// A level with what the revive reaches: camera, HUD health text, difficulty manager, player.
	public static FPSPlayer Level()
	{
		EngineHost.LoadScene("Level1");
		GameObject camera = Scenes.Create("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.SetActive(true);
		GameObject hud = Scenes.Create("UIInformationManager");
		hud.AddComponent<UIInformationManager>().m_HealthText = Child("HealthText", hud.transform).AddComponent<Text>();
		hud.SetActive(true);
		GameObject player = Scenes.Create("FPS Player");
		FPSPlayer fps = player.AddComponent<FPSPlayer>();
		player.SetActive(true);
		EngineHost.RunFrames(1);
		// The player's own frame updates (movement, weapons) are not part of these jobs.
		fps.enabled = false;
		return fps;
	}
}

public class AppLovinRecorder : MonoBehaviour
{
	public readonly List<string> Events = new List<string>();

	void onAppLovinEventReceived(string ev)
	{
		Events.Add(ev + " " + Time.timeScale);
	}
}
