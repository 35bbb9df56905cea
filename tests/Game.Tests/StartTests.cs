/*
 * Starts the engine host with the game's assembly and follows the launch. After two frames, the
 * launch controller is found, the user is signed in, device flags are saved and the services are
 * attached. After 3.2 seconds of splash the menu is active, and the same launch controller has
 * survived the scene change. Offline defaults and the saved PlayerPrefs file are checked last.
 */
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void LaunchSignsInRegistersAndReachesTheMenuAfterTheSplash()
	{
		EngineHost.Start(typeof(LaunchController).Assembly);
		EngineHost.RunFrames(2);

		LaunchController launch = Locator.Get<LaunchController>();
		Assert.True(launch);
		Assert.True(Social.localUser.authenticated);
		Assert.Equal(1, PlayerPrefs.GetInt("UnityPro"));
		Assert.Equal(1, PlayerPrefs.GetInt("MobileDevice"));
		Assert.Equal("Launch", SceneManager.GetActiveScene().name);
		Assert.Same(launch.GetComponent<DynamicDifficultyManager>(), Locator.Get<DynamicDifficultyManager>());
		Assert.True(launch.GetComponent<TimeManager>());
		Assert.True(DeltaDNA.DDNA.Instance.HasStarted);

		EngineHost.RunSeconds(3.2f);

		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.True(launch);
		// Same instance as before the load, so the launch object persists across scenes.
		Assert.Same(launch, Locator.Get<LaunchController>());
		Assert.False(launch.NoAds || launch.IAPLife || launch.IAPAmmo || launch.IAPWeapons);
		Assert.True(Locator.Get<UIMenu>().gameObject.activeInHierarchy);
		Assert.Same(Locator.Get<UIManager>().m_MenuCanvas, Locator.Get<UIMenu>().gameObject);
		// Offline, the balance and the ad slots fall back to the defaults: a 3 s shield, Unity Ads first.
		Assert.Equal(3, BalanceCentral.instance.GetInvulnerabilityDuration());
		Assert.False(File.Exists(AdCentral.PersistentAdSettingsPath));
		Assert.Contains("\"MobileDevice\":1", File.ReadAllText(Path.Combine(DataPath, "PlayerPrefs.json")));
	}
}
