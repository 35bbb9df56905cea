/*
 * xUnit tests that drive the game through EngineHost, AdsScene and fields set by reflection, then
 * check what the ad networks print, the AppLovin events recorded with the time scale, Analytics
 * and DeltaDNA events, PlayerPrefs and object activity. Every test but
 * AdSettingsAssetsLoadFromResources starts with AdsScene.Launch, which clears the ad-slot table
 * and runs the launch scene for one frame. Ad slots come either straight from LoadJsonAdSlots or
 * from a file: URL under DataPath that the launch's loader downloads. Dispose restores
 * AdCentral.AdSettingsUrl because several tests point it at local files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DeltaDNA;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AdsTests : GameTest, IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this holds the URL as it was before the test
	/// changed it, and Dispose puts it back.
	/// </summary>
	readonly string m_AdSettingsUrl = AdCentral.AdSettingsUrl;

	/// <summary>
	/// Numbers each network from 1 in the given order: Slots("Cascade", "Chartboost", "AdMob")
	/// gives {"Cascade1": {"Stack Order": "Chartboost"}, "Cascade2": {"Stack Order": "AdMob"}}.
	/// With no networks the result is {}.
	/// </summary>
	static string Slots(string stack, params string[] networks)
	{
		return "{" + string.Join(", ", networks.Select((n, i) => "\"" + stack + (i + 1) + "\": {\"Stack Order\": \"" + n + "\"}")) + "}";
	}

	/// <summary>
	/// Each matching event becomes its parameters as key=value, joined by spaces in their stored
	/// order, for example "Total=5 Session=1 Level=1", with one string per event in the order the
	/// events were sent.
	/// </summary>
	static string[] Sent(string name)
	{
		return Analytics.Events.Where(e => e.Key == name).Select(e => string.Join(" ", e.Value.Select(p => p.Key + "=" + p.Value))).ToArray();
	}

	/// <summary>
	/// Writes the file only when text is given, so FileUrl("missing.json") yields a file: URL with
	/// nothing behind it, which makes the download fail.
	/// </summary>
	string FileUrl(string file, string text = null)
	{
		string path = Path.Combine(DataPath, file);
		if (text != null)
			File.WriteAllText(path, text);
		return new Uri(path).AbsoluteUri;
	}

	/// <summary>
	/// This hides GameTest's Dispose with new. Because the class lists IDisposable again, the
	/// interface call that xUnit makes reaches this method, which then runs the base cleanup.
	/// </summary>
	public new void Dispose()
	{
		AdCentral.AdSettingsUrl = m_AdSettingsUrl;
		base.Dispose();
	}

	[Fact]
	public void TrailerButtonShowsAnInterstitialOnTheSlotsNetworkWhileTheGameIsPaused()
	{
		AdsScene.Launch();
		EngineHost.LoadScene("Menu");
		// The slots go in as if downloaded, after the menu has loaded, so no download or cache
		// file is involved.
		AdCentral.LoadJsonAdSlots(AdCentral.JsonSource.Downloaded, Slots("StackPos", "AppLovin"));
		List<string> appLovin = AdsScene.RecordAppLovin();

		GameObject.Find("TrailerButton").GetComponent<Button>().onClick.Invoke();

		// Each entry pairs the event with the time scale it found: 0 while the interstitial is
		// displayed, 1 again by the loaded and hidden events, and still 1 after the click.
		Assert.Equal(new[] { "DISPLAYEDINTER 0", "LOADEDINTER 1", "HIDDENINTER 1" }, appLovin);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void RewardedPlacementGoesDownTheCascadeUntilANetworkShows()
	{
		AdsScene.Launch();
		AdCentral.LoadJsonAdSlots(AdCentral.JsonSource.Downloaded, Slots("Cascade", "Chartboost", "AdMob", "AppLovin"));
		List<string> appLovin = AdsScene.RecordAppLovin();
		// Starts at -1 so the check below fails if the opening event never fires, rather than
		// passing on a default 0.
		float scaleWhileShown = -1f;
		EventHandler<EventArgs> opening = (sender, e) => scaleWhileShown = Time.timeScale;
		RewardBasedVideoAd.Instance.OnAdOpening += opening;
		string printed;
		// The handler is removed in finally because RewardBasedVideoAd.Instance outlives the test;
		// left attached, it would keep writing to this closure during later tests.
		try
		{
			printed = AdsScene.Printed(() => Assert.True(AdCentral.ShowAd("Ad5Death")));
		}
		finally
		{
			RewardBasedVideoAd.Instance.OnAdOpening -= opening;
		}

		// Chartboost heads the cascade, yet the printed line shows that AdMob, the second entry,
		// played the video. The empty AppLovin list shows the third entry got no events.
		Assert.Contains("AdMob rewarded video shown to the end (YOUR_ADMOB_ANDROID_REWARDED_ID)", printed);
		Assert.Equal(0f, scaleWhileShown);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(appLovin);
		// The loaded table holds only Cascade slots, and ShowAd reports false for Ad3MoreGame
		// under it.
		Assert.False(AdCentral.ShowAd("Ad3MoreGame"));
	}

	[Fact]
	public void AdSettingsAssetsLoadFromResources()
	{
		Assert.Equal("YOUR_ADMOB_ANDROID_INTERSTITIAL_ID", AdmobSettings.Instance.interstitialAd);
		Assert.Equal("YOUR_ADMOB_ZONE_AD5", AdmobAdNetwork.GetZoneID(AdCentral.IndexOfAdPlacement("Ad5Death")));
		Assert.Equal("YOUR_APPLOVIN_ZONE_AD6", AppLovinAdNetwork.GetZoneID(AdCentral.IndexOfAdPlacement("Ad6Powerup")));
		Assert.Equal("YOUR_VUNGLE_ANDROID_APP_ID", VungleSettings.Instance.androidAppId);
		Assert.EndsWith("AndroidManifest.xml", SwitcherSettings.Instance.destinationGooglePathGoogle);
		// Each asset's name matches its type name, and Select keeps the array order.
		Assert.Equal(new[] { "AppLovinSettings", "HeyzapSettings", "AdDebuggingSettings" },
			new ScriptableObject[] { AppLovinSettings.Instance, HeyzapSettings.Instance, AdDebuggingSettings.Instance }.Select(s => s.name));
	}

	[Fact]
	public void DownloadedAdSlotsAreAppliedAndCached()
	{
		string json = Slots("StackPos", "AppLovin");
		// The URL must be set before Launch, because the loader that downloads it is already at
		// work once the launch scene has run.
		AdCentral.AdSettingsUrl = FileUrl("remote.json", json);
		AdsScene.Launch();

		// Runs frames, up to 1000, until the loader object is destroyed, and only then records
		// AppLovin events.
		AdsScene.LoadMonetizationSettings();
		List<string> appLovin = AdsScene.RecordAppLovin();
		AdCentral.ShowAd("Ad3MoreGame");

		Assert.Equal("DISPLAYEDINTER 0", appLovin[0]);
		// The cache holds the downloaded text unchanged, character for character.
		Assert.Equal(json, File.ReadAllText(AdCentral.PersistentAdSettingsPath));
	}

	[Fact]
	public void WhenTheDownloadFailsTheCachedSlotsAreUsedElseTheFallback()
	{
		// No text is given, so no file exists and this URL fails, leaving the cached copy written
		// next as the only source.
		AdCentral.AdSettingsUrl = FileUrl("missing.json");
		File.WriteAllText(AdCentral.PersistentAdSettingsPath, Slots("StackPos", "AppLovin"));
		AdsScene.Launch();

		AdsScene.LoadMonetizationSettings();
		List<string> appLovin = AdsScene.RecordAppLovin();
		AdCentral.ShowAd("Ad3MoreGame");

		Assert.Equal("DISPLAYEDINTER 0", appLovin[0]);

		// With both the download and the cache gone, the relaunch falls back to slots that send
		// Ad3MoreGame to Unity Ads.
		File.Delete(AdCentral.PersistentAdSettingsPath);
		AdsScene.Relaunch();
		AdsScene.LoadMonetizationSettings();

		Assert.Contains("[Ads] Unity Ads shown (Ad3MoreGame)", AdsScene.Printed(() => AdCentral.ShowAd("Ad3MoreGame")));
		// A failed download writes no cache file.
		Assert.False(File.Exists(AdCentral.PersistentAdSettingsPath));
	}

	[Fact]
	public void AdTestToolsShowTheChosenAdAndOpenTheTestScene()
	{
		AdsScene.Launch();
		GameObject go = Scenes.Create("AdTester");
		AdDriver driver = go.AddComponent<AdDriver>();
		CascadeTesterManager tester = go.AddComponent<CascadeTesterManager>();
		RectTransform debugging = AdsScene.Child("Debugging", go.transform).AddComponent<RectTransform>();
		GameObject leftColumn = AdsScene.Child("LeftColumn", go.transform);
		RectTransform leftColumnRect = leftColumn.AddComponent<RectTransform>();
		// The left column's right edge is 0.3. With the column hidden, the debugging rect starts
		// at 0.1, and toggling the column on moves the rect's left edge to that 0.3.
		leftColumnRect.anchorMax = new Vector2(0.3f, 1f);
		Scenes.Set(tester, "debuggingRect", debugging);
		Scenes.Set(tester, "leftColumnRect", leftColumnRect);
		Scenes.Set(tester, "leftColumn", leftColumn);
		go.SetActive(true);
		EngineHost.RunFrames(1);

		Assert.False(leftColumn.activeSelf);
		Assert.Equal(0.1f, debugging.anchorMin.x);
		tester.ToggleLeftColumn();
		Assert.Equal(0.3f, debugging.anchorMin.x);

		string printed = AdsScene.Printed(() =>
		{
			driver.ShowAd("Ad4Trailers");
			tester.PlayAd("Ad1Launch");
			driver.ShowMediationSetup();
		});
		Assert.Contains("[Ads] Unity Ads shown (Ad4Trailers)", printed);
		Assert.Contains("[Ads] Unity Ads shown (Ad1Launch)", printed);
		Assert.Contains("[Ads] Heyzap mediation test suite shown", printed);

		go.AddComponent<AdTesterButton>().LoadAdTestScene();
		EngineHost.RunFrames(1);
		Assert.Equal("AdTestScene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void CascadeForceModeStopsTheDownloadAndPutsEverySlotOnOneNetwork()
	{
		AdCentral.AdSettingsUrl = FileUrl("remote.json", Slots("Cascade", "AdMob"));
		AdsScene.Launch();
		// Taken before force mode starts, so the end of the test can still read the loader and see
		// that it was switched off.
		GameObject loader = GameObject.Find("LoadMonetizationSettings");

		GameObject force = Scenes.Create("CascadeForceMode");
		force.AddComponent<CascadeForceMode>();
		force.SetActive(true);
		force.GetComponent<CascadeForceMode>().SetAdSource("AppLovin");
		// Waits until CascadeForceMode destroys its own object, then runs ten more frames, so a
		// download still under way has frames in which it could apply or cache its AdMob slots.
		AdsScene.RunUntil(() => !force);
		EngineHost.RunFrames(10);
		List<string> appLovin = AdsScene.RecordAppLovin();
		AdCentral.ShowAd("Ad5Death");

		Assert.False(loader.activeSelf);
		// The remote file listed only AdMob, so an AppLovin rewarded display at scale 0 shows that
		// the forced network took Ad5Death.
		Assert.Equal("DISPLAYEDREWARDED 0", appLovin[0]);
		Assert.False(File.Exists(AdCentral.PersistentAdSettingsPath));
	}

	[Fact]
	public void AnalyticsCountsRewardedVideosPerLifetimeSessionAndLevel()
	{
		// A stored lifetime total of 4: the one death watch below makes it 5.
		PlayerPrefs.SetInt("DVWTotal", 4);
		AdsScene.Launch();
		// Cleared after the launch so that only the events sent below are compared.
		Analytics.Events.Clear();
		AnalyticsManager videos = AnalyticsManager.Instance;

		videos.IncrementDeathWatches();
		videos.SendOffDeathVideos();
		EngineHost.LoadScene("LevelSelect");
		videos.IncrementAmmoWatches();
		videos.IncrementPowerUpWatches();
		videos.SendOffDeathVideos();
		videos.SendOffAmmoVideos();
		videos.SendOffPowerUpVideos();

		// Trace: the first death send gives Total=5 Session=1 Level=1. Loading LevelSelect zeroes
		// the level count but not the session count, so the second death send gives Level=0.
		// Power-up events carry no Level parameter.
		Assert.Equal(new[] { "Total=5 Session=1 Level=1", "Total=5 Session=1 Level=0" }, Sent("DeathVideoWatched"));
		Assert.Equal(new[] { "Total=1 Session=1 Level=1" }, Sent("AmmoVideoWatched"));
		Assert.Equal(new[] { "Total=1 Session=1" }, Sent("PowerUpVideoWatched"));
		// The totals end up in PlayerPrefs: 5 for deaths from the stored 4, and 1 for each of the
		// other two.
		Assert.Equal(new[] { 5, 1, 1 }, new[] { "DVWTotal", "AVWTotal", "PVWTotal" }.Select(k => PlayerPrefs.GetInt(k)));
	}

	[Fact]
	public void DeltaDnaStartsAndTheLogoScreenDecisionPointsAnswerWithoutRemoteValuesOrWithTheBiggerLevelFlag()
	{
		// The balance file in DataPath sets invulnerability to 7, the value BalanceCentral reports
		// below.
		File.WriteAllText(Path.Combine(DataPath, "DynamicBalanceSettings.json"), "{\"others_invulnerabilityDuration\": 7}");
		AdsScene.Launch();
		GameObject local = Scenes.Create("LoadBalanceSettings", AdsScene.Child("LoadBalanceSettingsParent", null).transform);
		local.AddComponent<LoadBalanceSettings>();
		GameObject go = Scenes.Create("ABTests");
		go.AddComponent<ABTest_LoadBalanceSettings>();
		go.AddComponent<ABTest_BiggerLevel>();

		// Activation and the first frame run inside Printed so that the DeltaDNA engagement lines
		// can be checked.
		string printed = AdsScene.Printed(() =>
		{
			go.SetActive(true);
			EngineHost.RunFrames(1);
		});

		Assert.True(DDNA.Instance.HasStarted);
		Assert.Equal("1.0.0", DDNA.Instance.ClientVersion);
		Assert.Contains("[DeltaDNA] Engagement logoScreenShowed {\"decision_logoScreenNumber\":1}", printed);
		Assert.Contains("[DeltaDNA] Engagement logoScreenShowed {\"decision_logoScreenNumber\":2}", printed);
		Assert.Equal(7, BalanceCentral.instance.GetInvulnerabilityDuration());
		Assert.False(local.activeSelf);
		Assert.False(ABTest_BiggerLevel.instance.IsBiggerLevel1);
		Assert.DoesNotContain("Exception", printed);

		// The bigger-level test's engagement callback, as DeltaDNA calls it, with an answer holding parameters.
		MethodInfo answer = typeof(ABTest_BiggerLevel).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).Single(m => m.Name.Contains("LoadTest>"));
		// The reply is passed as the single argument. A "parameters" dictionary whose
		// geometry_isBiggerLevel1 is true turns the flag on.
		answer.Invoke(ABTest_BiggerLevel.instance, new object[] { new Dictionary<string, object> { ["parameters"] = new Dictionary<string, object> { ["geometry_isBiggerLevel1"] = true } } });
		Assert.True(ABTest_BiggerLevel.instance.IsBiggerLevel1);

		// A failed engagement calls back with no answer: the flag goes off and the local balance settings load.
		answer.Invoke(ABTest_BiggerLevel.instance, new object[] { null });
		Assert.False(ABTest_BiggerLevel.instance.IsBiggerLevel1);
		// Found, like the callback above, by a fragment of its name. Single throws unless exactly
		// one non-public instance method matches, so renaming such a method breaks this test.
		MethodInfo balance = typeof(ABTest_LoadBalanceSettings).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).Single(m => m.Name.Contains("BalanceEngagement>"));
		balance.Invoke(go.GetComponent<ABTest_LoadBalanceSettings>(), new object[] { null });
		Assert.True(local.activeSelf);
	}

	[Fact]
	public void MeasurementsRecordMissionAndAdEventsOfLevel1()
	{
		AdsScene.Launch();
		// The SDK is started so that the ABTest components record into it; the clear then drops
		// the start-up events.
		DDNA.Instance.StartSDK("", "", "");
		DDNA.RecordedEvents.Clear();
		EngineHost.LoadScene("Level1");
		GameObject go = Scenes.Create("ABTests");
		go.AddComponent<ABTest_AdCounter>();
		go.AddComponent<ABTest_LevelTimer>();
		go.AddComponent<ABTest_Level1Measurements>();
		go.SetActive(true);

		// 65.5 seconds of frames make the finish timestamp read "1:5": one minute plus the 5 whole
		// seconds left, with no zero padding.
		EngineHost.RunSeconds(65.5f);
		ABTest_AdCounter.instance.IncreaseAdCounter();
		ABTest_AdCounter.instance.AdShownEvent(string.Empty, "Level1", "Save me button");
		ABTest_Level1Measurements.instance.Level1AdsCount("Save me button");
		ABTest_LevelTimer.instance.LevelFinished();
		ABTest_Level1Measurements.instance.Level1Finished();

		Assert.Equal(new[] { "missionStarted", "missions_level1Started", "ads_adShown", "ads_level1AdsCounter", "missionCompleted", "missions_level1Finished" },
			DDNA.RecordedEvents.Select(e => e.Name));
		// Index 4 is missionCompleted in the order asserted above.
		Dictionary<string, object> completed = DDNA.RecordedEvents[4].Parameters;
		Assert.Equal("Level1", completed["missionName"]);
		Assert.Equal("1:5", completed["missions_levelFinishedTimestamp"]);
		// One ad, counted by the single IncreaseAdCounter call.
		Assert.Equal(1, completed["ads_numberOfAds"]);
	}

	[Fact]
	public void PurchasesStartUnpaidThenAreStoredAndAppliedAtTheNextStart()
	{
		AdsScene.Launch();
		LaunchController launch = Locator.Get<LaunchController>();
		PurchaseManager purchases = UnityEngine.Object.FindObjectOfType<PurchaseManager>();
		GameObject removeAdsButton = purchases.ToDisappear[0];
		// A fresh launch owns none of the four purchases.
		Assert.False(launch.NoAds || launch.IAPLife || launch.IAPAmmo || launch.IAPWeapons);
		Assert.True(removeAdsButton.activeSelf);

		EngineHost.LoadScene("Menu");
		UIRemoveAdsGameplay offers = AdsScene.RemoveAdsPopup(true);
		// The menu popup is handed to the purchase manager so a purchase can close it, as a check
		// below confirms.
		purchases.removeAdsPanelMenu = offers;
		offers.gameObject.SetActive(true);
		Analytics.Events.Clear();
		purchases.onMarketPurchase(new Product("iap_no_ads"));
		purchases.onMarketPurchase(new Product("iap_all"));

		// One analytics event per purchase, named after the product, in purchase order.
		Assert.Equal(new[] { "Remove Ads", "Free Life, Ammo And Special Weapons" }, Analytics.Events.Select(e => e.Key));
		Assert.False(removeAdsButton.activeSelf);
		Assert.False(offers.gameObject.activeSelf);
		Assert.True(new[] { WeaponID.TommyGun, WeaponID.SwatRifle, WeaponID.Crossbow, WeaponID.Glock, WeaponID.LaserCannon, WeaponID.ArmySniper }.All(Data.WeaponUnlocked));

		// The relaunch quits first, which saves the prefs, so the four flags read true again and
		// the button starts hidden.
		AdsScene.Relaunch();
		launch = Locator.Get<LaunchController>();
		Assert.True(launch.NoAds && launch.IAPLife && launch.IAPAmmo && launch.IAPWeapons);
		Assert.False(UnityEngine.Object.FindObjectOfType<PurchaseManager>().ToDisappear[0].activeSelf);
	}

	[Fact]
	public void RestoredPurchasesRemoveAdsOnlyWhenTheStoreRestored()
	{
		AdsScene.Launch();
		PurchaseManager purchases = UnityEngine.Object.FindObjectOfType<PurchaseManager>();

		// A failed restore leaves ads on and the button shown; only a successful restore sets
		// NoAds and hides the button.
		purchases.onRestoreTransactionsFinished(false);
		Assert.False(Locator.Get<LaunchController>().NoAds);
		Assert.True(purchases.ToDisappear[0].activeSelf);

		purchases.onRestoreTransactionsFinished(true);
		Assert.True(Locator.Get<LaunchController>().NoAds);
		Assert.False(purchases.ToDisappear[0].activeSelf);
	}

	[Fact]
	public void RemoveAdsPopupPausesCountsTheDeathAndOffersOnlineTheUnownedPacks()
	{
		AdsScene.Launch();
		AdsScene.Level();
		UIRemoveAdsGameplay popup = AdsScene.RemoveAdsPopup(false);
		Transform panel = popup.transform;

		popup.gameObject.SetActive(true);

		// With no internet, activation pauses the game, counts the death as 1 and shows only the
		// no-internet panel.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("Deaths"));
		Assert.Equal(new[] { false, false, false, true }, new[] { "FreeLife", "FreeLifeAmmo", "FreeAll", "NoInternet" }.Select(n => panel.Find(n).gameObject.activeSelf));

		// Switched off first so that the next SetActive(true) is a new activation, which counts a
		// second death.
		popup.gameObject.SetActive(false);
		// The ping target is a local file and the interval is 0, so a ping can succeed within the
		// frames that RunUntil runs.
		Scenes.Set(InternetPing.Instance, "url", FileUrl("ping.html", "ok"));
		Scenes.Set(InternetPing.Instance, "interval", 0f);
		AdsScene.RunUntil(() => InternetPing.Instance.m_InternetAvailable);
		Locator.Get<LaunchController>().IAPLife = true;
		popup.gameObject.SetActive(true);

		Assert.Equal(2, PlayerPrefs.GetInt("Deaths"));
		// Owning the life pack hides the life-only offer, while the two bigger packs stay on and
		// the no-internet panel goes off.
		Assert.Equal(new[] { false, true, true, false }, new[] { "FreeLife", "FreeLifeAmmo", "FreeAll", "NoInternet" }.Select(n => panel.Find(n).gameObject.activeSelf));
	}

	[Fact]
	public void WatchVideoRevivesAfterADeathAdUnlessAdsAreRemovedAndNoThanksEndsTheRun()
	{
		AdsScene.Launch();
		FPSPlayer player = AdsScene.Level();
		UIRemoveAdsGameplay popup = AdsScene.RemoveAdsPopup(false);
		UIManager ui = Locator.Get<UIManager>();
		player.hitPoints = 0f;
		// A dead player and an ad count of 3, so the revive can be seen to restore health and zero
		// the count.
		ui.AdsCount = 3;
		popup.gameObject.SetActive(true);
		EngineHost.RunFrames(40);

		string printed = AdsScene.Printed(() => popup.transform.Find("WatchVideo").GetComponent<UIButton>().OnPointerDown(null));

		// The Ad5Death placement plays, health is back at 100, the popup closes, the game resumes
		// and the ad count drops from 3 to 0.
		Assert.Contains("[Ads] Unity Ads shown (Ad5Death)", printed);
		Assert.Equal(100f, player.hitPoints);
		Assert.False(popup.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, ui.AdsCount);

		Locator.Get<LaunchController>().NoAds = true;
		player.hitPoints = 0f;
		popup.gameObject.SetActive(true);
		EngineHost.RunFrames(40);
		printed = AdsScene.Printed(() => popup.transform.Find("WatchVideo").GetComponent<UIButton>().OnPointerDown(null));

		// With ads removed, the same press revives the player without printing any ad line.
		Assert.DoesNotContain("[Ads]", printed);
		Assert.Equal(100f, player.hitPoints);

		popup.gameObject.SetActive(true);
		EngineHost.RunFrames(40);
		// Closing the popup is the no-thanks path: one frame later the active scene is
		// LevelSelect.
		popup.ClosePopup();
		EngineHost.RunFrames(1);

		Assert.Equal("LevelSelect", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void IOSOnlyObjectsHideOnAndroidAndThePauseMenuOpensTheOtherGame()
	{
		AdsScene.Launch();
		GameObject restore = Scenes.Create("RestorePurchases");
		restore.AddComponent<iOSGameObjectEnabler>();
		restore.SetActive(true);
		PauseManager pause = Scenes.Create("PauseCanvas").AddComponent<PauseManager>();
		pause.m_OtherGames = new[] { new OtherGamesButtonObj { GameName = "Other Game", GameLink = "market://details?id=com.studio.other" } };
		// Cleared so that Single below sees only the click event.
		Analytics.Events.Clear();

		string printed = AdsScene.Printed(pause.OpenOtherGameLink);

		// The host runs as Android, so the enabler switched this iOS-only object off when it was
		// activated.
		Assert.False(restore.activeSelf);
		Assert.Contains("[Application] OpenURL market://details?id=com.studio.other", printed);
		Assert.Equal("ClickOtherGame", Analytics.Events.Single().Key);
	}
}
