/*
 * Exercises the enemies and level objects that EnemyScene builds: health scaled by difficulty, the
 * difficulty bands and stars, spawners, walkers, enemy states and attacks, arrows, the level's
 * end, trap triggers, cube drops, breakable props and dead NPC bodies. Most tests build Level1
 * through EnemyScene.Level, whose callback places objects under "Enemies" before the first frame.
 * The test then steps the engine and asserts on health, state and what has been destroyed. The
 * shared static values PowerUp.bullet and EngineHost.FrameStep are put back in finally blocks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : GameTest
{
	[Fact]
	public void EnemyHealthScalesWithDifficultyAndPowerUpsAndDropsOnlyWithTheDifficulty()
	{
		DynamicDifficultyManager difficulty = EnemyScene.Difficulty();
		// Choosing 2 gives the hard band's 1.75, so the human's 100 max health becomes 175 on its
		// first frame.
		difficulty.DifficultySelected(2);
		EnemyManager manager = EnemyScene.Enemies();
		Enemy enemy = EnemyScene.Enemy(manager.transform, Vector3.zero, Enemy.Type.Human);
		int emptied = 0;
		enemy.GetComponent<Stats>().onNoMoreHealth.AddListener(() => emptied++);
		manager.gameObject.SetActive(true);
		EngineHost.RunFrames(1);
		Assert.Equal(175f, enemy.stats.Health);

		// With PowerUp.bullet set, a 10-point hit removes 12.5, a factor of 1.25. The finally
		// clears it so later shots are normal.
		PowerUp.bullet = 1;
		PowerUp.bulletRIP = 0;
		try
		{
			enemy.stats.Damage(10f, Vector3.forward, Vector3.zero);
		}
		finally
		{
			PowerUp.bullet = 0;
		}
		Assert.Equal(162.5f, enemy.stats.Health);
		// The first death changes nothing. The second lowers difficulty from 1.75 to 1.5 and
		// rescales current health by 1.5 / 1.75, from 162.5 to about 139.29.
		difficulty.IncrementDeath();
		Assert.Equal(162.5f, enemy.stats.Health);
		difficulty.IncrementDeath();
		Assert.Equal(1.5f, difficulty.GetDifficulty());
		Assert.Equal(162.5f / 1.75f * 1.5f, enemy.stats.Health, 3);

		// A second lethal hit on the dead enemy must not fire onNoMoreHealth again, and the enemy
		// is destroyed within three frames.
		enemy.stats.Damage(500f, Vector3.forward, Vector3.zero);
		enemy.stats.Damage(500f, Vector3.forward, Vector3.zero);
		Assert.False(enemy.stats.Alive);
		Assert.Equal(1, emptied);
		EngineHost.RunFrames(3);
		Assert.False(enemy);
	}

	[Fact]
	public void DifficultyBandsStepUpOnAWinDownAfterDeathsAndLightTheStars()
	{
		DynamicDifficultyManager difficulty = EnemyScene.Difficulty();
		// Before any choice, difficulty is 1, inside the medium band.
		Assert.Equal(1f, difficulty.GetDifficulty());
		GameObject star = Scenes.Create("Star2");
		Image image = star.AddComponent<Image>();
		StarHandleScript handle = star.AddComponent<StarHandleScript>();
		handle.m_StarIndex = 1;
		handle.m_GreyStar = new Sprite();
		handle.m_GoldStar = new Sprite();

		// Easy starts at 0.25 and a win adds a step, to 0.5. The second death drops a step to
		// 0.25, and after five deaths it sits at 0, the band's floor.
		difficulty.DifficultySelected(0);
		// The star reads its sprite when it wakes, so it is activated after easy is chosen, and
		// star index 1 stays grey.
		star.SetActive(true);
		Assert.Same(handle.m_GreyStar, image.sprite);
		Assert.Equal(0.25f, difficulty.GetDifficulty());
		difficulty.IncrementDifficulty();
		Assert.Equal(0.5f, difficulty.GetDifficulty());
		difficulty.IncrementDeath();
		Assert.Equal(0.5f, difficulty.GetDifficulty());
		difficulty.IncrementDeath();
		Assert.Equal(0.25f, difficulty.GetDifficulty());
		difficulty.IncrementDeath();
		difficulty.IncrementDeath();
		difficulty.IncrementDeath();
		Assert.Equal(0f, difficulty.GetDifficulty());

		difficulty.DifficultySelected(2);
		// Hard starts at 1.75, so two wins end at 2, the band's top, not 2.25.
		difficulty.IncrementDifficulty();
		difficulty.IncrementDifficulty();
		Assert.Equal(2f, difficulty.GetDifficulty());
		Assert.Equal(2, difficulty.GetDifficultyHighlight());
		// Turning the star off and on makes it read the highlight again, now 2, so index 1 turns
		// gold.
		star.SetActive(false);
		star.SetActive(true);
		Assert.Same(handle.m_GoldStar, image.sprite);
	}

	[Fact]
	public void AgentSpawnerPlacesAnAgentAtOneOfItsPointsAfterEachInterval()
	{
		// Scenes.Create leaves the shelf inactive, so the agent template under it stays out of
		// play.
		GameObject shelf = Scenes.Create("Prefabs");
		GameObject agent = new GameObject("Agent");
		agent.transform.SetParent(shelf.transform);
		GameObject go = Scenes.Create("AgentSpawner");
		AgentSpawner spawner = go.AddComponent<AgentSpawner>();
		spawner.agentPrefab = agent;
		Vector3[] points = { new Vector3(5f, 0f, 0f), new Vector3(-5f, 0f, 3f) };
		foreach (Vector3 p in points)
		{
			GameObject point = Scenes.Create("Point", go.transform);
			point.transform.position = p;
			point.SetActive(true);
		}
		go.SetActive(true);

		// The two points are the only children at first. A clone appears between 4.5 and 7 seconds
		// and another within the following 6.5 seconds, each at one of the points.
		EngineHost.RunSeconds(4.5f);
		Assert.Equal(2, go.transform.childCount);
		EngineHost.RunSeconds(2.5f);
		Assert.Equal(3, go.transform.childCount);
		Transform spawned = go.transform.GetChild(2);
		Assert.Equal("Agent(Clone)", spawned.name);
		Assert.Contains(spawned.position, points);
		EngineHost.RunSeconds(6.5f);
		Assert.Equal(4, go.transform.childCount);
	}

	[Fact]
	public void WalkersDieOnTheirTimerOrWhenAnAttackLimbHitsThemAndAreRemovedOnceDead()
	{
		GameObject shelf = Scenes.Create("Prefabs");
		GameObject vfx = new GameObject("ImpactVFX");
		vfx.transform.SetParent(shelf.transform);
		Animator[] walkers = new Animator[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject go = Scenes.Create("Walker");
			go.transform.position = new Vector3(i * 10f, 0f, 0f);
			walkers[i] = go.AddComponent<Animator>();
			// Die leads into Dying, and Dying moves on to Dead after 1.
			walkers[i].AddTransition(null, "Dying", "Die");
			walkers[i].AddTransition("Dying", "Dead", null, 1f);
			go.AddComponent<BoxCollider>();
			go.AddComponent<Walker>().impactVFX = vfx;
			go.SetActive(true);
		}
		// The hand's box at x 0.5 overlaps walker 0 at the origin but not walker 1 at x 10.
		GameObject hand = Scenes.Create("Hand_R");
		hand.transform.position = new Vector3(0.5f, 0f, 0f);
		BoxCollider handCollider = hand.AddComponent<BoxCollider>();
		hand.AddComponent<Rigidbody>().isKinematic = true;
		hand.AddComponent<AttackLimb>().type = eAttackLimb.Hand_R;
		hand.SetActive(true);

		// Two frames after the touch, the hit walker is Dying, the hand's collider is off and an
		// impact effect clone exists.
		EngineHost.RunFrames(2);
		Assert.True(walkers[0].GetCurrentAnimatorStateInfo(0).IsName("Dying"));
		Assert.False(handCollider.enabled);
		Assert.NotNull(GameObject.Find("ImpactVFX(Clone)"));
		Assert.False(walkers[1].GetBool("Die"));
		// The hit walker is gone 1.5 seconds later, and the other dies on its own timer within 5
		// more seconds.
		EngineHost.RunSeconds(1.5f);
		Assert.False(walkers[0]);
		Assert.True(walkers[1]);
		EngineHost.RunSeconds(5f);
		Assert.False(walkers[1]);
	}

	[Fact]
	public void EnemiesIdleRoamFollowThePlayerAttackAndDie()
	{
		PowerUp.armor = 0;
		Enemy human = null, spider = null;
		FPSPlayer player = EnemyScene.Level(enemies =>
		{
			human = EnemyScene.Enemy(enemies, new Vector3(0f, 0f, 30f), Enemy.Type.Human, Enemy.BehaviourType.Roam);
			Scenes.Set(human, "_moveRange", new FloatRange(2f, 2f));
			spider = EnemyScene.Enemy(enemies, new Vector3(-30f, 0f, 0f), Enemy.Type.Spider);
		});
		Vector3 start = human.position;
		Assert.Equal(Enemy.State.Idle, human.state);
		// At each point it waits in Idle, then roams to a new one.
		int roams = 0;
		// Runs up to 600 frames until there are two Idle-to-Roam changes and a changed position.
		for (int frame = 0; frame < 600 && (roams < 2 || human.position == start); frame++)
		{
			Enemy.State was = human.state;
			EngineHost.RunFrames(1);
			if (was == Enemy.State.Idle && human.state == Enemy.State.Roam)
				roams++;
		}
		Assert.True(roams >= 2);
		Assert.NotEqual(start, human.position);
		Assert.Equal(Enemy.State.Idle, spider.state);

		// Eight units behind the human, 8² = 64 lies inside pow2Follow 100 but outside pow2Attack
		// 25, so it first follows and then closes in to attack.
		player.transform.position = human.position + new Vector3(0f, 1f, -8f);
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(Enemy.State.Follow, human.state);
		EngineHost.RunSeconds(3f);
		Assert.Equal(Enemy.State.Attack, human.state);
		Assert.True(player.hitPoints < 100f);
		// A trigger Death zone on layer 2 at the human's position destroys it within four frames.
		EnemyScene.Prop<Death>("DeathZone", 2, human.position).GetComponent<BoxCollider>().isTrigger = true;
		EngineHost.RunFrames(4);
		Assert.False(human);

		float health = player.hitPoints;
		// Six units from the spider, 36 is inside pow2Follow 100. It closes to within pow2Attack
		// 4, or 2 units, and explodes for the 40 damage EnemyScene gives it.
		player.transform.position = spider.position + new Vector3(6f, 1f, 0f);
		EngineHost.RunSeconds(4f);
		Assert.False(spider);
		Assert.Equal(health - 40f, player.hitPoints);
	}

	[Fact]
	public void SpiderBotChasesAndExplodesBesideThePlayerButNotOnceTheLevelHasEnded()
	{
		PowerUp.armor = 0;
		SpiderbotController bot = null, late = null;
		PointSystemManager points = null;
		FPSPlayer player = EnemyScene.Level(enemies =>
		{
			// The first bot starts 3.5 units from the player, inside its 4-unit chase range, while
			// the late one waits 30 units off.
			bot = EnemyScene.SpiderBot(enemies, new Vector3(3.5f, 0f, 0f));
			late = EnemyScene.SpiderBot(enemies, new Vector3(-30f, 0f, 0f));
			points = Scenes.Create("UIPointSystem").AddComponent<PointSystemManager>();
			points.gameObject.SetActive(true);
		});
		Vector3 start = bot.transform.position;
		EngineHost.RunSeconds(0.6f);
		Assert.NotEqual(start, bot.transform.position);
		Assert.Equal(100f, player.hitPoints);
		EngineHost.RunSeconds(2f);
		Assert.False(bot);
		// Its explosion deals the 30 set by Explosive: 100 to 70.
		Assert.Equal(70f, player.hitPoints);

		// With levelEndTriggered set, the late bot placed 3.5 units from the player neither
		// explodes nor hurts.
		points.levelEndTriggered = true;
		player.transform.position = late.transform.position + new Vector3(3.5f, 1f, 0f);
		EngineHost.RunSeconds(3f);
		Assert.True(late);
		Assert.Equal(70f, player.hitPoints);
	}

	[Fact]
	public void EnemyShotsHurtWhatTheyHitByLayerWithDifficultyScaledDamage()
	{
		PowerUp.armor = 0;
		Enemy[] shooters = new Enemy[5];
		AppleFall apple = null;
		CharacterDamage npc = null;
		BreakableObject crate = null;
		ExplosiveObject barrel = null;
		FPSPlayer player = EnemyScene.Level(enemies =>
		{
			DynamicDifficultyManager.Instance.DifficultySelected(1);
			DynamicDifficultyManager.Instance.IncrementDifficulty();
			// Five shooters face the origin from about 4 units out. The apple (layer 9), the NPC
			// (13), the crate and the barrel (both 19) each stand between a shooter and the
			// origin, and the shooter at (3, 0, 3) has only the player in its line. pow2Stop 25
			// holds them where they stand, inside 5 units.
			Vector3[] at = { new Vector3(-4f, 0f, 0f), new Vector3(4f, 0f, 1f), new Vector3(0f, 0f, -4f), new Vector3(0f, 0f, 4f), new Vector3(3f, 0f, 3f) };
			for (int i = 0; i < at.Length; i++)
			{
				shooters[i] = EnemyScene.Enemy(enemies, at[i], Enemy.Type.Human, pow2Stop: 25f);
				shooters[i].transform.rotation = Quaternion.LookRotation(-at[i]);
			}
			apple = EnemyScene.Prop<AppleFall>("Apple", 9, new Vector3(-2f, 1f, 0f));
			apple.gameObject.AddComponent<Rigidbody>().useGravity = false;
			apple.gameObject.AddComponent<AudioSource>();
			npc = EnemyScene.Prop<CharacterDamage>("NPC", 13, new Vector3(2f, 1f, 0.5f));
			npc.hitPoints = 1000f;
			crate = EnemyScene.Prop<BreakableObject>("Crate", 19, new Vector3(0f, 1f, -2f));
			crate.gameObject.AddComponent<MeshRenderer>();
			crate.hitPoints = 5f;
			barrel = EnemyScene.Explosive(EnemyScene.Prop<BoxCollider>("Barrel", 19, new Vector3(0f, 1f, 2f)).gameObject, 1f, 200f);
		});
		float points = npc.hitPoints;
		int hits = 0;
		for (int frame = 0; frame < 150; frame++)
		{
			// The NPC's 1000 hit points outlast 150 frames of fire, so each drop in a frame counts
			// as one hit.
			EngineHost.RunFrames(1);
			float lost = points - npc.hitPoints;
			points = npc.hitPoints;
			if (lost == 0f)
				continue;
			hits++;
			Assert.InRange(lost, 4f * 1.25f - 0.001f, 8f * 1.25f + 0.001f); // damage 4, medium raised once 1.25, rolled up to twice
		}
		Assert.True(hits >= 4);
		// The apple starts to fall, the crate's 5 points are gone, the barrel explodes away, the
		// player is hurt and every shooter survives the blast.
		Assert.True(apple.GetComponent<Rigidbody>().useGravity);
		Assert.False(crate.GetComponent<MeshRenderer>().enabled);
		Assert.False(barrel);
		Assert.True(player.hitPoints < 100f);
		Assert.All(shooters, s => Assert.True(s));
	}

	[Fact]
	public void ArchersArrowsHurtThePlayerOrStickInAWallThenExpire()
	{
		PowerUp.armor = 0;
		Enemy[] archers = new Enemy[2];
		FPSPlayer player = EnemyScene.Level(enemies =>
		{
			GameObject arrow = EnemyScene.Arrow(Scenes.Create("Prefabs").transform);
			Vector3[] at = { new Vector3(0f, 0f, 4f), new Vector3(4f, 0f, 0f) };
			for (int i = 0; i < 2; i++)
			{
				archers[i] = EnemyScene.Enemy(enemies, at[i], Enemy.Type.Human, pow2Stop: 25f);
				archers[i].transform.rotation = Quaternion.LookRotation(-at[i]);
				// Giving the weapon an arrow prefab makes each shooter fire ArrowProjectiles.
				Scenes.Set(archers[i].GetComponent<EnemyWeapon>(), "dependencies", new BaseEnemyWeapon.Dependencies { enemy = archers[i], arrow = arrow });
			}
			// The wall at (2, 1, 0) stands in the path of the archer at (4, 0, 0), so its arrows
			// stick there, with their body turned kinematic.
			EnemyScene.Prop<BoxCollider>("Wall", 0, new Vector3(2f, 1f, 0f));
		});
		bool stuck = false;
		for (int frame = 0; frame < 60; frame++)
		{
			EngineHost.RunFrames(1);
			foreach (ArrowProjectile a in Object.FindObjectsOfType<ArrowProjectile>())
				stuck |= a.Body.isKinematic;
		}
		Assert.True(stuck);
		Assert.True(player.hitPoints < 100f);
		foreach (Enemy archer in archers)
			archer.stats.Damage(1000f, Vector3.forward, Vector3.zero);
		EngineHost.RunSeconds(1f);
		Assert.Empty(Object.FindObjectsOfType<ArrowProjectile>());
	}

	[Fact]
	public void ClearingTheLevelStopsTheClockSavesTheWinAndOpensTheResultsOnce8sLater()
	{
		Enemy enemy = null;
		GameObject results = null;
		FPSPlayer player = EnemyScene.Level(enemies =>
		{
			// At z 40 the enemy is beyond follow range (1600 over 100), so it stays put until it
			// is killed.
			enemy = EnemyScene.Enemy(enemies, new Vector3(0f, 0f, 40f), Enemy.Type.Human);
			results = EnemyScene.LevelEnd();
		});
		// The result screen joins the Back button's popups when enabled; the test takes it off at the end.
		try
		{
			EngineHost.RunSeconds(2f);
			Assert.Equal("1", UIInformationManager.Instance.m_EnemyText.text);
			enemy.stats.Damage(1000f, Vector3.forward, Vector3.zero);
			EngineHost.RunFrames(4);
			Assert.Equal("0", UIInformationManager.Instance.m_EnemyText.text);
			int seconds = player.GetSeconds();
			// The win raised difficulty one 0.25 step, from 1 to 1.25. Level 1 got 2 stars, and
			// level 2 and the shotgun were unlocked.
			Assert.Equal(1.25f, DynamicDifficultyManager.Instance.GetDifficulty(), 3);
			Assert.Equal(2, PlayerPrefs.GetInt("levelStars1"));
			Assert.Equal(1, PlayerPrefs.GetInt("levelUnlocked2"));
			Assert.True(Data.WeaponUnlocked(WeaponID.Shotgun));
			Assert.Equal("You now have the permanent weapon", UIInformationManager.Instance.m_LevelCompleteWeaponText.text);

			// The results open about 8 seconds after the kill, and the player's clock has not
			// moved since then.
			EngineHost.RunSeconds(7.8f);
			Assert.False(results.activeSelf);
			EngineHost.RunSeconds(0.3f);
			Assert.True(results.activeSelf);
			Assert.Equal(seconds, player.GetSeconds());
			// Once shut by hand, the results stay shut for 2 seconds, and the difficulty is not
			// raised a second time.
			results.SetActive(false);
			EngineHost.RunSeconds(2f);
			Assert.False(results.activeSelf);
			Assert.Equal(1.25f, DynamicDifficultyManager.Instance.GetDifficulty(), 3);
		}
		finally
		{
			BackButton.RemovePopup(results.GetComponentInParent<ResultScreenController>());
		}
	}

	[Fact]
	public void ALevelClearedWithoutAScoreKeeperEndsWithoutAnError()
	{
		Enemy enemy = null;
		EnemyScene.Level(enemies =>
		{
			enemy = EnemyScene.Enemy(enemies, new Vector3(0f, 0f, 40f), Enemy.Type.Human);
			EnemyScene.LevelEnd(withPoints: false);
		});
		EngineHost.RunSeconds(1f);
		enemy.stats.Damage(1000f, Vector3.forward, Vector3.zero);
		// Nine seconds passes the 8-second result delay, and with the score keeper inactive
		// Locator finds none and nothing throws.
		string printed = AdsScene.Printed(() => EngineHost.RunSeconds(9f));
		Assert.Null(Locator.Get<PointSystemManager>());
		Assert.Equal("0", UIInformationManager.Instance.m_EnemyText.text);
		Assert.DoesNotContain("Exception", printed);
	}

	[Fact]
	public void HiddenEnemiesAppearWhenThePlayerEntersATriggerOrUsesATrappedItem()
	{
		Enemy guard = null, ambush = null;
		MonsterTrigger trigger = null;
		FPSPlayer player = EnemyScene.Level(enemies =>
		{
			guard = EnemyScene.Enemy(enemies, new Vector3(0f, 0f, 15f), Enemy.Type.Human);
			ambush = EnemyScene.Enemy(enemies, new Vector3(40f, 0f, 0f), Enemy.Type.Human);
			trigger = EnemyScene.Prop<MonsterTrigger>("MonsterTrigger", 2, new Vector3(0f, 1f, 10f));
			trigger.GetComponent<BoxCollider>().isTrigger = true;
			trigger.npcsToTrigger = new[] { guard.gameObject };
			MonsterItemTrap trap = EnemyScene.Prop<MonsterItemTrap>("Chest", 0, new Vector3(0f, 1.7f, 1.2f));
			trap.gameObject.tag = "Usable";
			trap.npcsToTrigger = new[] { ambush.gameObject };
		});
		// The trigger and the trap hide the NPCs they list from the start.
		Assert.False(guard.gameObject.activeSelf);
		Assert.False(ambush.gameObject.activeSelf);

		EngineHost.RunSeconds(1.5f);
		// Holding Use for two frames opens the Usable chest, which releases only the ambush.
		EngineHost.SetButton("Use", true);
		EngineHost.RunFrames(2);
		EngineHost.SetButton("Use", false);
		Assert.True(ambush.gameObject.activeSelf);
		Assert.False(guard.gameObject.activeSelf);

		// Stepping into the trigger at z 10 wakes the guard and destroys the trigger. The guard at
		// z 15 is then 5 units away, 25 right at pow2Attack, so either Follow or Attack is
		// accepted.
		player.transform.position = new Vector3(0f, 1f, 10f);
		EngineHost.RunFrames(3);
		Assert.True(guard.gameObject.activeSelf);
		Assert.False(trigger);
		EngineHost.RunSeconds(1f);
		Assert.Contains(guard.state, new[] { Enemy.State.Follow, Enemy.State.Attack });
	}

	// At 60 frames a second, as on a phone, a cube flying at 40 units a second cannot skip past the
	// 1-unit pickup reach between two frames.
	[Fact]
	public void ADefeatedEnemyBurstsIntoCubesThatFlyToThePlayerForCubesAndPoints()
	{
		Enemy enemy = null;
		PointSystemManager points = null;
		// The shorter frame step is put back to 1/30 in the finally.
		EngineHost.FrameStep = 1f / 60f;
		try
		{
			EnemyScene.Level(enemies =>
			{
				// Only four cubes are pooled, but the kill bursts into 10, so six come from the
				// prefab.
				EnemyScene.Cubes(4);
				enemy = EnemyScene.Enemy(enemies, new Vector3(0f, 0f, 0.5f), Enemy.Type.Human);
				points = Scenes.Create("UIPointSystem").AddComponent<PointSystemManager>();
				points.gameObject.SetActive(true);
			});
			// 9995 plus 10 cubes would be 10005, but the balance stops at 9999.
			BlockCurrency.Balance = 9995;
			enemy.stats.Damage(1000f, Vector3.forward, Vector3.zero);
			Assert.Equal(10, Object.FindObjectsOfType<CubePickup>().Length);
			EngineHost.RunSeconds(1f);
		}
		finally
		{
			EngineHost.FrameStep = 1f / 30f;
		}
		Assert.Empty(Object.FindObjectsOfType<CubePickup>());
		Assert.Equal(9999, BlockCurrency.Balance);
		Assert.Equal(10, points.EnemyBlocksCollected);
		// 10 blocks bring 100 points, 10 each.
		Assert.Equal(100, points.CollectingEnemyBlocks);
		// All ten collected cubes, including those made from the prefab, end up in the pool.
		Assert.Equal(10, Locator.Get<CubePickupManager>().pool.Count);
	}

	[Fact]
	public void BreakablePropsBreakFromDamageAndApplesFallWhenBumped()
	{
		AudioClip clip = AudioClip.Create("Crash", 44100, 1, 44100, false);
		BreakableObject crate = EnemyScene.Prop<BreakableObject>("Crate", 19, Vector3.zero);
		crate.gameObject.AddComponent<MeshRenderer>();
		crate.gameObject.AddComponent<AudioSource>().clip = clip;
		ParticleEmitter particles = crate.gameObject.AddComponent<ParticleEmitter>();
		particles.emit = false;
		AppleFall apple = EnemyScene.Prop<AppleFall>("Apple", 9, new Vector3(10f, 1f, 0f));
		Rigidbody body = apple.gameObject.AddComponent<Rigidbody>();
		body.useGravity = false;
		AudioSource fall = apple.gameObject.AddComponent<AudioSource>();
		fall.clip = clip;
		GameObject ball = Scenes.Create("Ball");
		ball.transform.position = new Vector3(10f, 3f, 0f);
		ball.AddComponent<BoxCollider>();
		ball.SetActive(true);
		EngineHost.RunFrames(1);

		// 100 damage leaves the crate whole and 60 more breaks it, so its hit points lie between
		// 100 and 160.
		crate.ApplyDamage(100f);
		Assert.True(crate.GetComponent<MeshRenderer>().enabled);
		crate.ApplyDamage(60f);
		Assert.False(crate.GetComponent<MeshRenderer>().enabled);
		Assert.False(crate.GetComponent<BoxCollider>().enabled);
		Assert.True(particles.particleCount > 0);
		Assert.True(crate.GetComponent<AudioSource>().isPlaying);
		// The broken crate lasts past 1 second and is gone by 4.
		EngineHost.RunSeconds(1f);
		Assert.True(crate);
		EngineHost.RunSeconds(3f);
		Assert.False(crate);

		Assert.False(body.useGravity);
		// The ball at y 3 is clear of the apple's 2-unit-tall box at y 1. Lowered to 1.5, it
		// overlaps it, which turns on gravity and plays the fall sound at a pitch from 0.75 to 1.
		ball.transform.position = new Vector3(10f, 1.5f, 0f);
		EngineHost.RunFrames(2);
		Assert.True(body.useGravity);
		Assert.True(fall.isPlaying);
		Assert.InRange(fall.pitch, 0.75f, 1f);
	}

	[Fact]
	public void AKilledNpcLeavesItsBodyWithAGunPickupUntilTheBodyIsRemoved()
	{
		GameObject shelf = Scenes.Create("Prefabs");
		GameObject gun = new GameObject("GunPickup");
		gun.transform.SetParent(shelf.transform);
		GameObject body = new GameObject("DeadNPC");
		body.transform.SetParent(shelf.transform);
		RemoveBody remove = body.AddComponent<RemoveBody>();
		remove.bodyStayTime = 3f;
		remove.GunPickup = gun;
		CharacterDamage npc = EnemyScene.Prop<CharacterDamage>("NPC", 13, new Vector3(5f, 0f, 5f));
		npc.deadReplacement = body.transform;
		npc.hitPoints = 50f;

		// The first 30 of 50 leaves 20, and the second 30 kills it, putting a DeadNPC clone and a
		// gun pickup where the NPC stood.
		npc.ApplyDamage(30f, Vector3.forward, Vector3.zero);
		EngineHost.RunFrames(1);
		Assert.True(npc);
		Assert.Null(GameObject.Find("DeadNPC(Clone)"));
		npc.ApplyDamage(30f, Vector3.forward, Vector3.zero);
		EngineHost.RunFrames(1);
		Assert.False(npc);
		Assert.Equal(new Vector3(5f, 0f, 5f), GameObject.Find("DeadNPC(Clone)").transform.position);
		Assert.Equal(new Vector3(5f, 0f, 5f), GameObject.Find("GunPickup(Clone)").transform.position);
		// With bodyStayTime 3, the body is still there at 2.9 seconds and gone by 3.1, while the
		// gun pickup stays.
		EngineHost.RunSeconds(2.9f);
		Assert.NotNull(GameObject.Find("DeadNPC(Clone)"));
		EngineHost.RunSeconds(0.2f);
		Assert.Null(GameObject.Find("DeadNPC(Clone)"));
		Assert.NotNull(GameObject.Find("GunPickup(Clone)"));
	}
}
