/*
 * Drives the level select, the difficulty popup, the result screen's scoring, the leaderboards and
 * the downloaded balance settings through the objects LevelsScene builds on each scene load. Each
 * test seeds PlayerPrefs, calls m_Scene.Start, loads scenes through EngineHost, runs frames or
 * seconds and then checks parts fetched by name. FinishLevel loads a level and scores it as the
 * game does at its end, giving the result screen that several tests start from. Expected numbers
 * are written out so the score arithmetic can be traced.
 */
using System;
using System.IO;
using System.Threading;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test, so each test gets its own LevelsScene and sceneLoaded
/// handler.
/// </summary>
public class LevelsTests : GameTest
{
	readonly LevelsScene m_Scene;

	public LevelsTests()
	{
		m_Scene = new LevelsScene();
	}

	/// <summary>
	/// Name of the scene now active; used after a load to see where a button led.
	/// </summary>
	static string Active
	{
		get { return SceneManager.GetActiveScene().name; }
	}

	T Get<T>(string part) where T : Component
	{
		return m_Scene.Get<T>(part);
	}

	string[] Texts(params string[] parts)
	{
		return Array.ConvertAll(parts, p => Get<Text>(p).text);
	}

	/// <summary>
	/// Reads the Image on the part's object, whatever component type the part was made with.
	/// </summary>
	Sprite[] SpritesOf(params string[] parts)
	{
		return Array.ConvertAll(parts, p => Get<Component>(p).GetComponent<Image>().sprite);
	}

	/// <summary>
	/// activeInHierarchy, so a part under a hidden parent counts as hidden.
	/// </summary>
	bool Shown(string part)
	{
		return Get<Component>(part).gameObject.activeInHierarchy;
	}

	/// <summary>
	/// A click as two pointer events with no event data.
	/// </summary>
	static void Press(UIButton button)
	{
		button.OnPointerDown(null);
		button.OnPointerUp(null);
	}

	/// <summary>
	/// Up to 200 frames with a 10 ms sleep each, so background work such as a download can
	/// progress; when time runs out it returns quietly and the next assertion fails.
	/// </summary>
	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 200 && !done(); i++)
		{
			EngineHost.RunFrames(1);
			Thread.Sleep(10);
		}
	}

	// A level played to its end: cubes picked up (CubePickup's call), time left on the clock, then the
	// points counted as EnemyCounter asks once the last enemy is down; the result screen opens.
	ResultScreenController FinishLevel(int level, int difficulty, int cubes, int minutesLeft, int secondsLeft)
	{
		// The difficulty is chosen before loading; three frames pass before "Points" is fetched
		// from the result-screen scene.
		DynamicDifficultyManager.Instance.DifficultySelected(difficulty);
		EngineHost.LoadScene("Level" + level);
		EngineHost.RunFrames(3);
		PointSystemManager points = Get<PointSystemManager>("Points");
		// One call per cube picked up.
		for (int i = 0; i < cubes; i++)
			points.SetEnemyBlockPoints();
		// The clock fields are set directly to the time left.
		Scenes.Set(Get<FPSPlayer>("Player"), "countingDownMinutes", minutesLeft);
		Scenes.Set(Get<FPSPlayer>("Player"), "countingDownSeconds", secondsLeft);
		points.SetTimeBonusPoints();
		EngineHost.RunSeconds(0.2f);
		return Get<ResultScreenController>("Result");
	}

	[Fact]
	public void LevelSelectShowsProgressAndStartsAnUnlockedLevelOnTheChosenDifficulty()
	{
		PlayerPrefs.SetInt("levelUnlocked2", 1);
		PlayerPrefs.SetInt("levelStars1", 3);
		PlayerPrefs.SetInt("levelStars2", 1);
		PlayerPrefs.SetInt("CubesPickup", 42);
		m_Scene.Start();
		EngineHost.LoadScene("LevelSelect");
		EngineHost.RunFrames(2);

		Assert.Equal("42", Get<Text>("Cubes").text);
		Sprite gold = m_Scene.Gold, grey = m_Scene.Grey;
		// Level 1 has 3 stars (three gold), level 2 has 1 (gold, grey), level 3 has none (grey).
		Assert.Equal(new[] { gold, gold, gold, gold, grey, grey }, SpritesOf("Star1_1", "Star1_2", "Star1_3", "Star2_1", "Star2_2", "Star3_1"));
		// 768 is the mask of platform 2, layers 8 and 9, since level 2 is the highest unlocked.
		Assert.Equal(3 << 8, Get<Light>("Light").cullingMask);
		Assert.True(Shown("UnlockAnimation2"));

		// Taps wait for the power-up popup; a locked level then shows no way to start.
		EngineHost.ClickObject(Get<LevelSelected>("Platform3").gameObject);
		Assert.True(string.IsNullOrEmpty(Get<Text>("LevelName").text));
		// With the power-up canvas hidden the next click gets through.
		Locator.Get<UIManager>().m_PowerUpCanvas.SetActive(false);
		EngineHost.ClickObject(Get<LevelSelected>("Platform3").gameObject);
		// Platform3 is the third name, Docks, and is locked because only level 2 was unlocked.
		Assert.Equal("Docks - Locked", Get<Text>("LevelName").text);
		Assert.False(Shown("StartButton") || Shown("Difficulty"));

		// 0.6 s covers the 0.5 s timeToStartNewAnimation.
		Get<NewLevelSelectManager>("Select").PreviousLevel();
		EngineHost.RunSeconds(0.6f);
		Assert.Equal(2, Get<Animator>("CameraRig").GetInteger("selectedLevel"));
		Assert.Equal(new[] { "Town", "Defeat 10 enemies", "Finish the mission within 3:00 minutes and get this permanent weapon." }, Texts("LevelName", "Mission", "PermanentWeapon"));
		Assert.Same(m_Scene.Locked, SpritesOf("PermanentWeaponImage")[0]);
		Assert.True(Shown("StartButton") && Shown("Difficulty"));

		Get<NewLevelSelectManager>("Select").SelectHardMode();
		Get<NewLevelSelectManager>("Select").StartLevel();
		// Hard is 2, with difficulties counted from 0.
		Assert.Equal(2, DynamicDifficultyManager.Instance.GetDifficultyHighlight());
		EngineHost.RunSeconds(1.5f);
		Assert.Equal("Level2", Active);
	}

	[Fact]
	public void OldLevelSelectShowsLocksAndLoadsOnlyUnlockedLevels()
	{
		PlayerPrefs.SetInt("levelUnlocked2", 1);
		m_Scene.OldLevelSelect = true;
		m_Scene.Start();
		EngineHost.LoadScene("LevelSelect");
		EngineHost.RunFrames(2);

		// Level 1 and the unlocked level 2 show no lock; level 3 does.
		Assert.Equal(new[] { false, false, true }, new[] { Shown("Lock1"), Shown("Lock2"), Shown("Lock3") });
		EngineHost.ClickObject(Get<LevelButton>("Level3").gameObject);
		EngineHost.RunSeconds(0.5f);
		// A click on the locked Level3 leaves the scene unchanged.
		Assert.Equal("LevelSelect", Active);
		EngineHost.ClickObject(Get<LevelButton>("Level2").gameObject);
		Assert.True(Locator.Get<UIManager>().Loader.gameObject.activeSelf);
		EngineHost.RunSeconds(1f);
		Assert.Equal("Level2", Active);
	}

	[Fact]
	public void DifficultyPopupOffersTheNextLevelSavesTheChoiceAndPlaysIt()
	{
		m_Scene.Start();
		EngineHost.LoadScene("Level2");
		EngineHost.RunFrames(2);
		UIDifficultySelection popup = Locator.Get<UIManager>().DifficultySelection;
		popup.Open();
		EngineHost.RunFrames(1);

		// Opened in Level2, the popup describes the next level, Level 3.
		Assert.Equal(new[] { "Level 3", "Mission: Defeat 12  enemies", "Finish mission within 3:45 and get this permanent weapon" }, Texts("DifficultyTitle", "DifficultyMission", "DifficultyReward"));
		Assert.Equal(new[] { m_Scene.Locked, m_Scene.Gold }, SpritesOf("DifficultyWeapon", "DifficultyButton1"));
		// DifficultyButton2 is index 1, since Parts names count from 1.
		Press(Get<UIButton>("DifficultyButton2"));
		Assert.Equal(1, PlayerPrefs.GetInt("DifficultySelected"));
		Assert.Equal(1, DynamicDifficultyManager.Instance.GetDifficultyHighlight());
		Assert.Same(m_Scene.Gold, SpritesOf("DifficultyButton2")[0]);
		// With difficulty 1 chosen, the test expects two gold stars and one grey.
		Get<Transform>("LevelStars").gameObject.SetActive(true);
		Assert.Equal(new[] { m_Scene.Gold, m_Scene.Gold, m_Scene.Grey }, SpritesOf("LevelStar0", "LevelStar1", "LevelStar2"));

		Press(Get<UIButton>("PlayButton"));
		EngineHost.RunSeconds(1f);
		Assert.Equal("Level3", Active);
		popup.Open();
		Press(Get<UIButton>("CloseButton"));
		EngineHost.RunSeconds(1f);
		Assert.Equal("LevelSelect", Active);
	}

	[Fact]
	public void PointsAddCubesLevelTimeAndDifficultyBonusesAndSaveTheHighScore()
	{
		PlayerPrefs.SetInt("HighScore", 1000);
		m_Scene.Start();
		// Level 2, difficulty 2, 5 cubes, 1:40 left.
		FinishLevel(2, 2, 5, 1, 40);

		Assert.True(Shown("ResultCanvas"));
		// 5 cubes give 50; 50 + 300 + 350 = 700, a difficulty bonus of 700 makes 1400, and the
		// gold is 14, 1400 / 100. 1400 replaces the stored 1000.
		Assert.Equal(new[] { "Level 2 Cleared!", "5", "50", "300", "350", "700", "14" }, Texts("level", "cubesCollected", "pointsCollected", "levelBonusScore", "timeBonusScore", "dificultyScore", "goldText"));
		Assert.Equal(1400, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void ResultScreenCountsEachPartUpInTurnAddsTheGoldOnceAndPostsTheScore()
	{
		PlayerPrefs.SetInt("CubesPickup", 20);
		PlayerPrefs.SetInt("OverallScore", 600);
		m_Scene.Start();
		ResultScreenController result = FinishLevel(2, 2, 5, 1, 40);
		Animator counters = Get<Animator>("Counters");

		// The opening clip starts the counters; each state's clip counts its part, the next state the one after.
		result.StartCounters();
		Assert.True(counters.GetBool("CollectingEnemyBlocks"));
		counters.Play("CollectingEnemyBlocks");
		Get<ScoreCounterTrigger>("Trigger").triggerCounter0();
		// Each pass waits for the current state's count, reads the running total, then plays the
		// next state: 50, then 50 + 300, then + 350, then doubled.
		string[] counted = new string[4];
		string[] states = { "LevelFinishBonus", "TimeCompletionBonus", "DifficultyBonus", "FinalScore" };
		for (int i = 0; i < 4; i++)
		{
			EngineHost.RunSeconds(0.3f);
			counted[i] = Get<Text>("finalScore").text;
			counters.Play(states[i]);
		}
		Assert.Equal(new[] { "50", "350", "700", "1400" }, counted);
		Assert.Equal("1400", Get<Text>("finalScore").text);
		// No HighScore was stored in this test, so 1400 is a new high score.
		Assert.True(Shown("HighScore"));

		EngineHost.RunSeconds(2.1f);
		Assert.True(Shown("GoldEarned") && !Shown("HighScore"));
		Get<Animator>("GoldEarned").Play("GoldEarned");
		EngineHost.RunSeconds(1.1f);
		// 20 stored cubes + 14 earned = 34, added only once.
		Assert.Equal(34, BlockCurrency.Balance);
		Assert.Equal("x 34", Get<Text>("CubesScore").text);

		EngineHost.RunSeconds(3.6f);
		Assert.True(Shown("ResultStar1") && Shown("ResultStar2") && Shown("ResultStar3"));
		Assert.Equal(new[] { m_Scene.Gold, m_Scene.Gold, m_Scene.Gold }, SpritesOf("ResultStar1", "ResultStar2", "ResultStar3"));
		// 600 stored + 1400 = 2000.
		result.SetOverAllScore();
		EngineHost.RunSeconds(1.1f);
		Assert.Equal("2000", Get<Text>("OverAllScore").text);
		Assert.Equal(2000, PlayerPrefs.GetInt("OverallScore"));

		Get<Animator>("Leaderboard").gameObject.SetActive(true);
		result.SetLeaderboardValues();
		// The only entry is the player's, so row 1 and the player's row 4 both rank first.
		Assert.Equal(new[] { "1°", "Player", "1400", "1°" }, Texts("BoardRank1", "BoardName1", "BoardScore1", "BoardRank4"));
	}

	[Fact]
	public void SkipShowsTheTotalAtOnceThenRetryReloadsAndHomeLeaves()
	{
		m_Scene.Start();
		ResultScreenController result = FinishLevel(3, 0, 2, 0, 0);

		// Level 3 on easy with 2 cubes and no time left comes to 720 when the count is skipped;
		// one gold star.
		result.CancelAnimation();
		Assert.Equal("720", Get<Text>("finalScore").text);
		EngineHost.RunSeconds(1.6f);
		Assert.Equal(new[] { m_Scene.Gold, m_Scene.Grey, m_Scene.Grey }, SpritesOf("ResultStar1", "ResultStar2", "ResultStar3"));

		result.Retry();
		EngineHost.RunSeconds(1f);
		Assert.Equal("Level3", Active);
		// The old result screen was destroyed by the reload, and a destroyed Unity object compares
		// as false.
		Assert.False(result);
		Get<ResultScreenController>("Result").GoHome();
		EngineHost.RunSeconds(1f);
		Assert.Equal("Menu", Active);
	}

	[Fact]
	public void NextAsksForARatingAndTheLevelSelectThenZoomsToTheNextLevel()
	{
		PlayerPrefs.SetInt("levelUnlocked2", 1);
		m_Scene.Start();
		// Finishing level 1 opens the rate prompt; the select scene then zooms to level 2.
		FinishLevel(1, 1, 0, 0, 0).NextLevel();

		Assert.True(Locator.Get<UIManager>().rateUsGameObject.activeSelf);
		Assert.False(Shown("ResultCanvas"));
		UIManager.LoadScene("LevelSelect");
		EngineHost.RunSeconds(1.5f);
		Assert.Equal(2, Get<Animator>("CameraRig").GetInteger("selectedLevel"));
		Assert.Equal("Town", Get<Text>("LevelName").text);

		Get<NewLevelSelectManager>("Select").BackToMenu();
		EngineHost.RunFrames(1);
		Assert.Equal("Menu", Active);
	}

	[Fact]
	public void LastLevelOnEasyEarnsItsFinishBonusOnlyKeepsAHigherHighScoreAndNextFinishesTheGame()
	{
		PlayerPrefs.SetInt("HighScore", 20000);
		m_Scene.Start();
		ResultScreenController result = FinishLevel(6, 0, 3, 0, 0);
		// 3 cubes give 30; 30 + 7900 = 7930 and 7930 / 100 gives 79 gold. Easy with no time left
		// adds no time or difficulty bonus.
		Assert.Equal(new[] { "Level 6 Cleared!", "7900", "0", "0", "79" }, Texts("level", "levelBonusScore", "timeBonusScore", "dificultyScore", "goldText"));
		// 7930 is below the stored 20000, which is kept.
		Assert.Equal(20000, PlayerPrefs.GetInt("HighScore"));

		result.NextLevel();
		EngineHost.RunSeconds(1f);
		Assert.Equal("LevelSelect", Active);
		// Finishing the last level records GameFinished with no rate prompt.
		Assert.Equal(1, PlayerPrefs.GetInt("GameFinished"));
		Assert.False(Locator.Get<UIManager>().rateUsGameObject.activeSelf);
	}

	[Fact]
	public void CompletedLevelPopupShowsTheTrailerHidesOnNextAndReloadsOnTryAgain()
	{
		m_Scene.Start();
		EngineHost.LoadScene("Level2");
		EngineHost.RunFrames(2);
		CompletedLevelScript popup = Get<CompletedLevelScript>("CompletedLevel");
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is restored in finally, so it is put back even if GameTrailer throws.
		Console.SetOut(log);
		try
		{
			popup.GameTrailer();
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("Ad4Trailers", log.ToString());

		popup.NextLevel();
		Assert.False(popup.gameObject.activeSelf);
		// Set to 0 to check that TryAgain brings the time scale back to 1.
		Time.timeScale = 0;
		popup.TryAgain();
		EngineHost.RunFrames(1);
		Assert.Equal("Level2", Active);
		Assert.False(popup);
		Assert.Equal(1f, Time.timeScale);

		// On the last level NextLevel goes to LevelSelect, not to another level.
		EngineHost.LoadScene("Level6");
		EngineHost.RunFrames(2);
		Get<CompletedLevelScript>("CompletedLevel").NextLevel();
		EngineHost.RunFrames(1);
		Assert.Equal("LevelSelect", Active);
	}

	[Fact]
	public void APostedScoreComesBackRankedInEachSpanAndFeedsTheLevelSelectTrophies()
	{
		m_Scene.Start();
		EngineHost.LoadScene("Level4");
		EngineHost.RunFrames(3);
		LeaderboardManager board = Get<LeaderboardManager>("Board");
		board.leaderboardID = "LEADERBOARD_ID_LEVEL_4";
		// Before any score: no rank of the player's, the player's row still shown.
		board.ShowAllTimeResults();
		Assert.Equal(new[] { "No data", "", "Player", "No data" }, Texts("BoardName1", "BoardRank4", "BoardName4", "BoardScore4"));
		board.AddScore(1700, board.leaderboardID);

		foreach (Action show in new Action[] { board.ShowTodayResults, board.ShowWeekResults, board.ShowAllTimeResults })
		{
			// Cleared before each span so the rows come only from that span's load.
			board.ClearLeaderboard();
			show();
			Assert.Equal(new[] { "1°", "Player", "1700" }, Texts("BoardRank1", "BoardName1", "BoardScore1"));
		}
		Assert.Equal(new[] { Color.yellow, Color.white }, new[] { Get<Image>("AllTimeButton").color, Get<Image>("WeekButton").color });

		EngineHost.LoadScene("LevelSelect");
		EngineHost.RunFrames(2);
		// Level 4 has the posted rank and score; level 1 has none, so its texts are empty.
		Assert.Equal(new[] { "1", "1700", "", "" }, Texts("Rank4", "Score4", "Rank1", "Score1"));
		Assert.True(Shown("Trophy4") && !Shown("Medal4"));
		Assert.Same(m_Scene.Trophy, SpritesOf("Trophy4")[0]);
	}

	/// <summary>
	/// A social platform that uses PlayGamesPlatform for the user and for scores, but answers every
	/// profile look-up with no profiles.
	/// </summary>
	class NoProfiles : ISocialPlatform
	{
		public ILocalUser localUser { get { return PlayGamesPlatform.Instance.localUser; } }
		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { callback(new IUserProfile[0]); }
		public void ReportScore(long score, string board, Action<bool> callback) { PlayGamesPlatform.Instance.ReportScore(score, board, callback); }
		public void ShowLeaderboardUI() { }
	}

	[Fact]
	public void SixBoardPopupShowsALevelsBoardAndSignsOutAndIn()
	{
		m_Scene.Start();
		EngineHost.LoadScene("Level5");
		EngineHost.RunFrames(3);
		Get<LeaderboardManager>("Board").AddScore(1200, "LEADERBOARD_ID_LEVEL_5");
		EngineHost.LoadScene("LevelSelect");
		AllLeaderboardsManager popup = m_Scene.BuildSixBoards();
		popup.OpenAllLeaderboard();
		EngineHost.RunFrames(1);

		popup.OnClick(Get<Toggle>("Lvl5Btn").gameObject);
		EngineHost.RunSeconds(1.1f);
		Assert.Equal("Level 5", Get<Text>("BoardsInfo").text);
		Assert.True(Get<Toggle>("Lvl5Btn").isOn);
		// A single score fills only row 0; the player's overlay repeats the score.
		Assert.Equal(new[] { "1°", "Player", "1200", "1200" }, Texts("RowRank0", "RowName0", "RowScore0", "YouScore0"));
		Assert.False(Shown("Row1"));

		// A profile look-up that answers none: the entry stays, without a name.
		Social.Active = new NoProfiles();
		popup.OnClick(Get<Transform>("LdrBrdWeekBtn").gameObject);
		EngineHost.RunSeconds(1.1f);
		// Put back right after the run, before the assertions.
		Social.Active = PlayGamesPlatform.Instance;
		Assert.Equal(new[] { "1°", "", "1200" }, Texts("RowRank0", "RowName0", "RowScore0"));
		Assert.Contains("Local User Rank Not Found", Get<Text>("BoardsLog").text);
		Assert.True(Shown("WeekSelected") && !Shown("TodaySelected"));
		popup.OnClick(Get<Transform>("ButtonLogOut").gameObject);
		Assert.False(Social.localUser.authenticated);
		popup.OnClick(Get<Transform>("ButtonLogIn").gameObject);
		Assert.True(Social.localUser.authenticated);
		Assert.Contains("Login Sucess", Get<Text>("BoardsLog").text);
		popup.RemovePopup();
		Assert.False(popup.gameObject.activeSelf);
	}

	[Fact]
	public void DownloadedBalanceIsCachedAndTunesTheLevelAtItsStart()
	{
		// DataPath is the base test class's folder; the cache file name is the one the loader
		// writes.
		string file = Path.Combine(DataPath, "balance-settings.json");
		string cache = Path.Combine(DataPath, "DynamicBalanceSettings.json");
		// The expected numbers read these as percentage changes: ammo 20 + 50% = 30, damage 10 +
		// 20% = 12, health 100 − 10% = 90, sprint 8 + 25% = 10. The level3 key does not touch
		// Level2.
		File.WriteAllText(file, "{\"level2_ammoDrops\": 50, \"level2_aiDamage\": 20, \"level2_aiHealthPoints\": -10, \"level2_healthPacks\": 100, \"level2_playerSpeed\": 25, \"level3_ammoDrops\": 90, \"others_invulnerabilityDuration\": 7}");
		m_Scene.Start();
		m_Scene.StartBalance(new Uri(file).AbsoluteUri);
		// The cache appears once the download is done and must hold the downloaded text unchanged.
		RunUntil(() => File.Exists(cache));
		Assert.Equal(File.ReadAllText(file), File.ReadAllText(cache));

		EngineHost.LoadScene("Level2");
		EngineHost.RunFrames(2);
		Assert.Equal(30, Get<AmmoPickupC17>("AmmoPickup").ammoToAdd);
		Assert.Equal(new[] { 12f, 90f, 50f, 5f, 10f }, new[] { Get<EnemyWeapon>("EnemyWeapon").damage, Get<Stats>("EnemyStats").MaxHealth, Get<HealthPickup>("HealthPickup").healthToAdd, Get<FPSRigidBodyWalker>("Walker").walkSpeed, Get<FPSRigidBodyWalker>("Walker").sprintSpeed });
		// Activating the save-me popup makes it read the downloaded shield time, 7.
		Get<SaveLifeScript>("SaveMe").gameObject.SetActive(true);
		EngineHost.RunFrames(1);
		Assert.Equal(7, Get<SaveLifeScript>("SaveMe").invulnerabilityShieldDuration);
	}

	[Fact]
	public void WithoutAGoodDownloadTheCachedElseTheDefaultSettingsAreUsed()
	{
		string page = Path.Combine(DataPath, "error.html"), cache = Path.Combine(DataPath, "DynamicBalanceSettings.json");
		File.WriteAllText(page, "<html>Service unavailable</html>");
		m_Scene.Start();
		BalanceCentral central = m_Scene.StartBalance(new Uri(page).AbsoluteUri);
		// An HTML page is no valid download: the default, 3, is used and no cache is written.
		RunUntil(() => central.GetInvulnerabilityDuration() != 0);
		Assert.Equal(3, central.GetInvulnerabilityDuration());
		Assert.False(File.Exists(cache));

		// Next start: a cached file, and the server cannot be reached.
		File.WriteAllText(cache, "{\"level2_ammoDrops\": 50, \"others_invulnerabilityDuration\": 9}");
		// The new address is set before the next loader is added.
		Scenes.Set(central, "dynamicBalanceURL", "http://127.0.0.1:9/balance-settings.json");
		// A second loader on the same object stands for the next start.
		Get<LoadBalanceSettings>("LoadBalanceSettings").gameObject.AddComponent<LoadBalanceSettings>();
		RunUntil(() => central.GetInvulnerabilityDuration() == 9);
		EngineHost.LoadScene("Level2");
		EngineHost.RunFrames(2);
		// Ammo is 30 from the cached 50; health stays 25, unscaled, since the cache has no
		// level2_healthPacks, where the download test's 100 made it 50.
		Assert.Equal(new[] { 30f, 25f }, new[] { Get<AmmoPickupC17>("AmmoPickup").ammoToAdd, Get<HealthPickup>("HealthPickup").healthToAdd });
	}
}
