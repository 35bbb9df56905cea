/*
 * Drives the QA bot (AIPlayer) through BotScene levels that talk to a local LogServer, and checks
 * its fighting, its health-pack choices, the revive popup, its logs, its screenshot and quit, and
 * its grid cells, then checks SendLog and the animation list screen. Each bot test opens a
 * LogServer on DataPath in a using block and loads Level1 through BotScene.Load. Its callback
 * places enemies and pickups before the first frame. The test then advances the engine with
 * RunFrames, RunSeconds or RunUntil and asserts on the scene. Game time passes only as frames run,
 * while the server's files are polled in real time through Logged.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class BotTests : GameTest
{
	/// <summary>
	/// Steps one frame at a time until done holds or the given game seconds pass by Time.time. done
	/// is checked before each frame, so a condition already true runs no frames, and nothing is
	/// returned, so callers assert the condition again afterwards.
	/// </summary>
	static void RunUntil(Func<bool> done, float seconds)
	{
		for (float end = Time.time + seconds; !done() && Time.time < end;)
			EngineHost.RunFrames(1);
	}

	// Waits at most 10 s (real time) until the log server's file holds the text.
	static bool Logged(string file, string text)
	{
		// The whole file must equal text, not just contain it, so callers pass the full log as
		// built up so far.
		return SpinWait.SpinUntil(() => File.Exists(file) && File.ReadAllText(file) == text, 10000);
	}

	[Fact]
	public void SwitchedOnInALevelWithItsPersistentObjectTheBotChasesAndShootsTheNearestEnemyDeadThenTheNext()
	{
		using (LogServer server = new LogServer(DataPath))
		{
			Enemy near = null, next = null;
			// near stands 30 units ahead and next 40 units to the left, both with 40 health, so
			// the bot should deal with near first.
			AIPlayer bot = BotScene.Load(server, () =>
			{
				near = BotScene.Enemy(new Vector3(0f, 0f, 30f), 40f);
				next = BotScene.Enemy(new Vector3(-40f, 0f, 0f), 40f);
			});
			Assert.True(bot.isActive);

			// A destroyed Unity object tests false, so !near turns true once the enemy is gone.
			RunUntil(() => !near, 10f);

			Assert.False(near);
			Assert.True(next && next.stats.Health == 40f);
			// A z above 5 shows the bot walked toward near at z 30.
			Assert.True(bot.transform.position.z > 5f);
			Weapon pistol = Locator.Get<PlayerWeapons>()[WeaponID.M1911];
			Assert.Same(pistol, Locator.Get<PlayerWeapons>().activeWeapon);
			// The pistol was given 12 rounds in the clip and 48 in reserve, 60 in all, so a total
			// under 60 shows the bot fired it.
			Assert.True(pistol.bulletsLeft + pistol.ammo < 60);

			RunUntil(() => !next, 20f);

			Assert.False(next);
			// An x below -10 shows it moved toward next at x -40.
			Assert.True(bot.transform.position.x < -10f);
		}
	}

	[Fact]
	public void TheBotStaysOffInALevelWithoutItsPersistentObject()
	{
		using (LogServer server = new LogServer(DataPath))
		{
			Enemy enemy = null;
			// persistent false leaves out the PlayerAIPersistent object.
			AIPlayer bot = BotScene.Load(server, () => enemy = BotScene.Enemy(new Vector3(0f, 0f, 10f), 40f), false);
			EngineHost.RunSeconds(3f);

			Assert.False(bot.isActive);
			// An unchanged position, an unhurt enemy, no "Grid" object and an InputControl still
			// enabled together show the bot never took control.
			Assert.Equal(new Vector3(0f, 1f, 0f), bot.transform.position);
			Assert.Equal(40f, enemy.stats.Health);
			Assert.Null(GameObject.Find("Grid"));
			Assert.True(bot.GetComponent<InputControl>().enabled);
		}
	}

	[Fact]
	public void LowOnHealthTheBotLeavesTheFightToPickUpTheNearestHealthPack()
	{
		using (LogServer server = new LogServer(DataPath))
		{
			HealthPickup pack = null;
			AIPlayer bot = BotScene.Load(server, () =>
			{
				BotScene.Enemy(new Vector3(0f, 0f, 20f), 1000f);
				WeaponScene.Pickup<HealthPickup>(new Vector3(-8f, 1f, 0f), p => p.healthToAdd = 30f, usable: true);
				// The packs lie 8 units left and 6 units right, so only the right one, the nearer,
				// must be taken.
				pack = WeaponScene.Pickup<HealthPickup>(new Vector3(6f, 1f, 0f), p => p.healthToAdd = 30f, usable: true);
			});
			// With minimumHealth at 50, the 60 damage below takes the player from 100 to 40, under
			// the threshold, and the 30-point pack brings it to 70.
			Scenes.Set(bot, "minimumHealth", 50);
			EngineHost.RunSeconds(0.5f);
			// The enemy 20 units ahead with 1000 health keeps the bot in Attack.
			Assert.Equal(AIPlayer.AIState.Attack, bot.aiState);

			Locator.Get<FPSPlayer>().ApplyDamage(60);
			EngineHost.RunSeconds(3f);

			Assert.False(pack);
			Assert.Equal(70f, Locator.Get<FPSPlayer>().hitPoints);
		}
	}

	[Fact]
	public void WhenItsEnemyDrawsOffTheBotFetchesANearbyHealthPackAndRetreatsBackFromWhereItStands()
	{
		using (LogServer server = new LogServer(DataPath))
		{
			Enemy enemy = null;
			HealthPickup pack = null;
			AIPlayer bot = BotScene.Load(server, () =>
			{
				Locator.Get<FPSPlayer>().transform.position = new Vector3(50f, 1f, 50f);
				// An enemy 10 units ahead with 1e9 health cannot die during the test, so the bot
				// stays busy with it.
				enemy = BotScene.Enemy(new Vector3(50f, 0f, 60f), 1e9f);
				// The pack is 6 units to the side of the player's new spot.
				pack = WeaponScene.Pickup<HealthPickup>(new Vector3(44f, 1f, 50f), p => p.healthToAdd = 30f, usable: true);
			});
			EngineHost.RunSeconds(1f);
			Assert.Equal(AIPlayer.AIState.Attack, bot.aiState);
			Assert.True(pack);

			// Moving the enemy 470 units away takes it out of the fight and leaves the bot free
			// for the pack.
			enemy.transform.position = new Vector3(50f, 0f, 520f);
			RunUntil(() => !pack, 4f);
			Assert.False(pack);

			// Told to retreat (as when its target stays out of its sight), it backs away from where it stands.
			EngineHost.RunSeconds(0.5f);
			// Facing +z before forcing Retreat makes backing away a move toward -z.
			bot.transform.forward = Vector3.forward;
			Vector3 from = bot.transform.position;
			bot.aiState = AIPlayer.AIState.Retreat;
			EngineHost.RunSeconds(3f);
			Vector3 moved = bot.transform.position - from;
			Assert.Equal(AIPlayer.AIState.Retreat, bot.aiState);
			// The bot must end at least 4 units back, with a sideways step of about 5 units to the
			// left or the right.
			Assert.True(moved.z < -4f && Mathf.Abs(Mathf.Abs(moved.x) - 5f) < 1f, moved.ToString());
		}
	}

	[Fact]
	public void TheBotLowOnHealthWithAnEmptyGunInListenRangeFetchesAHealthPack()
	{
		using (LogServer server = new LogServer(DataPath))
		{
			HealthPickup pack = null;
			AIPlayer bot = BotScene.Load(server, () =>
			{
				BotScene.Enemy(new Vector3(0f, 0f, 40f), 1000f);
				pack = WeaponScene.Pickup<HealthPickup>(new Vector3(-15f, 1f, 0f), p => p.healthToAdd = 30f, usable: true);
			});
			Scenes.Set(bot, "minimumHealth", 50);
			EngineHost.RunSeconds(0.5f);
			// At 40 units the enemy is farther off than the 20 that gave Attack above, and the bot
			// starts in Chase.
			Assert.Equal(AIPlayer.AIState.Chase, bot.aiState);

			Weapon pistol = Locator.Get<PlayerWeapons>()[WeaponID.M1911];
			// An empty clip and reserve leave it nothing to fire.
			pistol.bulletsLeft = pistol.ammo = 0;
			Locator.Get<FPSPlayer>().ApplyDamage(60);
			RunUntil(() => !pack, 8f);

			Assert.False(pack);
			// 100 - 60 + 30 = 70, so the pack's health was applied.
			Assert.Equal(70f, Locator.Get<FPSPlayer>().hitPoints);
		}
	}

	[Fact]
	public void TheBotLeavesADroppedCubeBeyondItsReach()
	{
		using (LogServer server = new LogServer(DataPath))
		{
			CubePickup cube = null;
			AIPlayer bot = BotScene.Load(server, () =>
			{
				// The enemy 450 units ahead is far out of reach.
				BotScene.Enemy(new Vector3(0f, 0f, 450f), 1000f);
				cube = WeaponScene.Pickup<CubePickup>(new Vector3(0f, 1f, -6f));
				Scenes.Set(cube, "curTimer", 100f);
			});
			EngineHost.RunSeconds(3f);

			Assert.True(cube.gameObject.activeSelf);
			// The cube 6 units behind is still active and the bot has gone past z 1, away from it,
			// so it did not go back for the cube.
			Assert.True(bot.transform.position.z > 1f, bot.transform.position.ToString());
		}
	}

	[Fact]
	public void TheBotAnswersTheRevivePopupAndFightsOn()
	{
		using (LogServer server = new LogServer(DataPath))
		{
			Enemy enemy = null;
			AIPlayer bot = BotScene.Load(server, () => enemy = BotScene.Enemy(new Vector3(0f, 0f, 3f), 1000f));
			FPSPlayer player = Locator.Get<FPSPlayer>();
			GameObject saveMe = Locator.Get<UIManager>().saveMe.gameObject;
			EngineHost.RunSeconds(0.5f);

			// 150 damage kills the player, and one frame later the save-me popup is up with time
			// frozen at scale 0.
			player.ApplyDamage(150);
			EngineHost.RunFrames(1);
			Assert.True(saveMe.activeSelf);
			Assert.Equal(0f, Time.timeScale);

			// Forty frames let the bot answer the popup. After that, time runs again, health is
			// back at 100 and a DeathPlace_1 marker exists.
			EngineHost.RunFrames(40);

			Assert.False(saveMe.activeSelf);
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(100f, player.hitPoints);
			Assert.NotNull(GameObject.Find("DeathPlace_1"));
			float health = enemy.stats.Health;
			// The health seen after the revival is the baseline that a new hit must lower.
			RunUntil(() => enemy.stats.Health < health, 3f);
			Assert.True(enemy.stats.Health < health);
		}
	}

	[Fact]
	public void TheBotWritesItsHtmlLogAndPostsEachLineToTheLogServer()
	{
		using (LogServer server = new LogServer(DataPath))
		{
			string file = Path.Combine(Application.dataPath, "myDataFolder", "playerAILog.html");
			// Deleted first so the html log read below comes only from this run.
			File.Delete(file);
			string log = Path.Combine(DataPath, "PlayerAIData_3.html");
			// Seeded with old text so its removal shows. The build callback blocks until the file
			// is gone, so the checks that follow see only this run's lines.
			File.WriteAllText(log, "The previous run's log");
			// The bot's Awake has the previous log deleted before its Start posts the first line.
			AIPlayer bot = BotScene.Load(server, () => SpinWait.SpinUntil(() => !File.Exists(log), 10000));

			// The new html log starts with an empty body, and each CreateEntry adds its text as a
			// line inside it.
			Assert.Contains("<title>Player AI Log</title></head><body>\n</body>\n</html>", File.ReadAllText(file));
			bot.CreateEntry("Bot", "Enemy found");
			bot.CreateEntry("Bot", "Enemy killed");
			Assert.Contains("<body>\nEnemy found\nEnemy killed\n</body>\n</html>", File.ReadAllText(file));
			// Each post appends to the server's file, so lines holds the full expected content so
			// far.
			string lines = "Game: <b>" + Application.productName + "</b><br>";
			Assert.True(Logged(log, lines));

			// Holding L for one frame posts a test line.
			EngineHost.SetKey(KeyCode.L, true);
			EngineHost.RunFrames(1);
			EngineHost.SetKey(KeyCode.L, false);
			Assert.True(Logged(log, lines += "This is a text<br>"));

			// Lines that need not go at once wait for the next send time, every sendTime seconds, and go together.
			RunUntil(() => bot.isSendTime, 6f);
			bot.writeLog("Enemy found", false);
			Assert.True(Logged(log, lines += "Enemy found\n<br>"));
			// The next three lines, written over 5.5 seconds, arrive in one block that ends in a
			// single <br>.
			bot.writeLog("Firing the weapon", false);
			EngineHost.RunSeconds(4.5f);
			bot.writeLog("Enemy killed", false);
			EngineHost.RunSeconds(1f);
			bot.writeLog("Level completed", false);
			Assert.True(Logged(log, lines + "Firing the weapon\nEnemy killed\nLevel completed\n<br>"));
		}
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AfterTwentyMinutesTheBotUploadsAScreenshotAndQuits(bool enemy)
	{
		using (LogServer server = new LogServer(DataPath))
		{
			// With enemy set, an enemy that cannot die keeps the bot fighting all along; without
			// it the level is empty.
			AIPlayer bot = BotScene.Load(server, () => { if (enemy) BotScene.Enemy(new Vector3(0f, 0f, 10f), 1e9f); });
			// Twenty minutes of play in one-second frames and physics steps.
			EngineHost.FrameStep = Time.fixedDeltaTime = 1f;
			try
			{
				// 1199 one-second steps bring the game clock just under twenty minutes. The text
				// Printed returns is not checked here.
				AdsScene.Printed(() => EngineHost.RunSeconds(1199f));
			}
			finally
			{
				// Restoring the usual 1/30 frame and 0.02 physics step keeps later tests at normal
				// rates.
				EngineHost.FrameStep = 1f / 30f;
				Time.fixedDeltaTime = 0.02f;
			}
			string shot = Path.Combine(DataPath, "Screenshot_" + Application.identifier + "_" + Application.version + "_" + ReadLoadBVC.BVC + ".png");
			Assert.False(File.Exists(shot));

			EngineHost.RunSeconds(1.5f);
			Assert.True(SpinWait.SpinUntil(() => File.Exists(shot) && Encoding.Latin1.GetString(File.ReadAllBytes(shot)).StartsWith("\u0089PNG"), 10000));
			Assert.False(EngineHost.Quitting);
			// The quit follows within the next 8 seconds.
			EngineHost.RunSeconds(8f);
			Assert.True(EngineHost.Quitting);
		}
	}

	[Fact]
	public void TheBotsGridCellsReportWhatEntersAndLeavesThem()
	{
		using (LogServer server = new LogServer(DataPath))
		{
			AIPlayer bot = BotScene.Load(server);
			// The extra frames after each change let the trigger callbacks run before the array is
			// read.
			EngineHost.RunFrames(3);
			GameObject crate = Scenes.Create("Crate");
			crate.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
			crate.transform.position = new Vector3(1f, 1f, 0f);
			crate.SetActive(true);
			EngineHost.RunFrames(3);

			// The crate's half-unit box at (1, 1, 0) is reported in cell 2 of detectionArray.
			Assert.Same(crate, bot.detectionArray[2]);

			crate.transform.position = new Vector3(1f, 1f, 1f);
			EngineHost.RunFrames(3);

			// Moved one unit along z, it leaves cell 2 and shows up in cell 1.
			Assert.Null(bot.detectionArray[2]);
			Assert.Same(crate, bot.detectionArray[1]);
		}
	}

	[Fact]
	public void SendLogPostsItsLogToTheLogServer()
	{
		using (LogServer server = new LogServer(DataPath))
		{
			GameObject go = Scenes.Create("SendLog");
			SendLog send = go.AddComponent<SendLog>();
			send.postDataURL = server.Url + "WriteLog.php";
			send.log = "Level1 finished in 02:31";
			// Once active, SendLog posts its log within its first frame to WriteLog.php, which
			// writes PlayerAIData.html.
			go.SetActive(true);
			EngineHost.RunFrames(1);
			string log = Path.Combine(DataPath, "PlayerAIData.html");
			Assert.True(Logged(log, "Level1 finished in 02:31"));

			send.log = "Level2 started";
			send.SendPlayerAILog();
			// The second post is appended with no separator, so the two texts run together.
			Assert.True(Logged(log, "Level1 finished in 02:31Level2 started"));
		}
	}

	[Fact]
	public void AnimationListSetsTheParameterOfTheClipTappedInTheChosenSet()
	{
		// Needs neither a log server nor a level: only the character, its marker and the controls
		// screen.
		GameObject character = Scenes.Create("Character");
		Animator animator = character.AddComponent<Animator>();
		character.SetActive(true);
		GameObject marker = Scenes.Create("CharacterMarker");
		marker.transform.position = new Vector3(2, 0, 5);
		marker.SetActive(true);
		GameObject screen = Scenes.Create("ControlsUI");
		ControlsAnimListUI list = screen.AddComponent<ControlsAnimListUI>();
		list.character = character;
		list.characterMarker = marker;
		screen.AddComponent<ControlsUI>();
		screen.SetActive(true);

		string printed = AdsScene.Printed(() =>
		{
			EngineHost.RunFrames(2);
			// Clips are tapped in the first set, then in Set2 under its Defense tab, then in Set3.
			// Each tap sets an integer parameter named after the set and the clip's group.
			EngineHost.ClickGUI("Action_Unarmed_030_Dth_OnFire");
			EngineHost.ClickGUI("Action_Unarmed_001_Col_DeadFall_Front");
			EngineHost.ClickGUI("Set2");
			EngineHost.ClickGUI("Defense");
			EngineHost.ClickGUI("Melee_Unarmed_dodge_left");
			EngineHost.ClickGUI("Set3");
			EngineHost.ClickGUI("NPC_Unarmed_008_Jmp_Vrt_fall");
		});

		// A click that threw would show as an exception in the printed output.
		Assert.DoesNotContain("Exception", printed);
		Assert.Equal(0, animator.GetInteger("Set1Death"));
		Assert.Equal(2, animator.GetInteger("Set1Damage"));
		Assert.Equal(6, animator.GetInteger("Set2Defense"));
		Assert.Equal(2, animator.GetInteger("Set3Jump"));

		// The clip ends in Idle: the Idle switch is turned off and the character goes back to its marker.
		character.transform.position = new Vector3(9, 0, 9);
		animator.SetBool("Idle", true);
		animator.Play("Set3Jump");
		EngineHost.RunFrames(2);
		// Two frames in Set3Jump, then three in Idle, let the screen see the clip end in Idle.
		animator.Play("Idle");
		EngineHost.RunFrames(3);
		Assert.False(animator.GetBool("Idle"));
		Assert.Equal(marker.transform.position, character.transform.position);
	}
}
