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

		EngineHost.RunSeconds(3.2f);

		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.True(launch);
		Assert.Same(launch, Locator.Get<LaunchController>());
		Assert.False(launch.NoAds || launch.IAPLife || launch.IAPAmmo || launch.IAPWeapons);
		Assert.True(Locator.Get<UIMenu>());
		Assert.Contains("\"MobileDevice\":1", File.ReadAllText(Path.Combine(DataPath, "PlayerPrefs.json")));
	}
}
