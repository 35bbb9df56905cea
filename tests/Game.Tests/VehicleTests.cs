/*
 * Drives the enemy vehicles (tank, helicopter and flying object) and the helicopter's bullet pool
 * inside Level1, then asserts on their AI states, positions, the player's hit points and how many
 * cube pickups exist. Each test first calls Level, which loads the scene, places the player and
 * fills the three fields. It then builds vehicles under the still-closed vehicles parent with Tank
 * or Helicopter and calls VehicleScene.Open, and only after that runs engine frames or seconds.
 * The flying object is the exception: it is built on its own and never goes through Open.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using Object = UnityEngine.Object;

public class VehicleTests : GameTest
{
	/// <summary>
	/// Set by Level for each test. Its hitPoints, starting at 100, are the evidence that a shot or
	/// bomb landed.
	/// </summary>
	FPSPlayer m_Player;
	/// <summary>
	/// Handed to every vehicle the tests build. The cube pickups counted after a vehicle dies come
	/// through it.
	/// </summary>
	CubePickupManager m_Cubes;
	/// <summary>
	/// Parent for the tanks, helicopters and their waypoints. VehicleScene.Open has to run after
	/// they are built, and the registry test expects waypoints under it to stay off the vehicle
	/// list.
	/// </summary>
	Transform m_Vehicles;

	// Level1 with its player at the given place, the cube manager and the (still closed) vehicles' parent.
	void Level(Vector3 player)
	{
		m_Player = LevelScene.Load();
		PowerUp.Load();
		m_Player.transform.position = player;
		m_Cubes = VehicleScene.Cubes();
		m_Vehicles = VehicleScene.Vehicles();
	}

	/// <summary>
	/// Needs Level to have run first, because it reads all three fields. The tank always starts at
	/// the origin; its waypoints are created under m_Vehicles in argument order.
	/// </summary>
	TankStateController Tank(params Vector3[] wayPoints)
	{
		return VehicleScene.Tank(m_Vehicles, Vector3.zero, m_Player.gameObject, m_Cubes, wayPoints.Select(p => VehicleScene.WayPoint(m_Vehicles, p)).ToArray());
	}

	HelicopterStatesController Helicopter()
	{
		// Four route points 40 units apart at height 1.5, forming a square from z -50 to -10.
		// Tests that wait for destination (40, 1.5, -50) are waiting for the second point.
		return VehicleScene.Helicopter(m_Vehicles, new Vector3(0f, 1.5f, -50f), new Vector3(40f, 1.5f, -50f), new Vector3(40f, 1.5f, -10f), new Vector3(0f, 1.5f, -10f));
	}

	static bool RunUntil(Func<bool> done, float seconds)
	{
		// Checks done before every frame, so nothing runs if it already holds. The frame cap is
		// seconds / FrameStep compared as a float, so any fraction of a step still gets one more
		// frame.
		for (int i = 0; i < seconds / EngineHost.FrameStep && !done(); i++)
			EngineHost.RunFrames(1);
		// Checked again after the loop so the result reflects the last frame that ran.
		return done();
	}

	static int Active<T>() where T : Component
	{
		// FindObjectsOfType skips inactive objects, so pooled bullets and bombs waiting inactive
		// are not counted.
		return Object.FindObjectsOfType<T>().Length;
	}

	static Color Colour(Component renderer)
	{
		return renderer.GetComponent<Renderer>().material.color;
	}

	[Fact]
	public void TankTurnsOnTheSpotThenDrivesToItsWaypoint()
	{
		// The player is far off in a corner, so the tank has no one to attack and stays on its
		// route.
		Level(new Vector3(-90f, 1f, -90f));
		TankStateController tank = Tank(new Vector3(30f, 0f, 0f), new Vector3(30f, 0f, 30f));
		VehicleScene.Open(m_Vehicles);

		EngineHost.RunSeconds(0.5f);
		Assert.Equal(TankStateController.AIStates._Idle, tank.myAIState);
		// After half a second the tank has not moved, yet it is already facing partly along +x
		// toward (30, 0, 0): it turns on the spot before driving.
		Assert.Equal(Vector3.zero, tank.transform.position);
		Assert.True(tank.transform.forward.x > 0.3f);
		Assert.True(RunUntil(() => Vector3.Distance(tank.transform.position, new Vector3(30f, 0f, 0f)) < 5f, 5f));
	}

	[Fact]
	public void TankChasesAimsAndFiresShellsThatHurtThePlayer()
	{
		// Player at (40, 1, 60), in reach of the tank, so it leaves idle and moves more than 5
		// units toward them.
		Level(new Vector3(40f, 1f, 60f));
		TankStateController tank = Tank(new Vector3(30f, 0f, 0f));
		// Passing true includes inactive children, because the fire effect is off until the tank
		// fires.
		GameObject fire = tank.GetComponentsInChildren<fireParticleFX>(true)[0].gameObject;
		VehicleScene.Open(m_Vehicles);

		EngineHost.RunSeconds(1.5f);
		Assert.Equal(TankStateController.AIStates._Attacking, tank.myAIState);
		Assert.True(tank.transform.position.magnitude > 5f);
		Assert.True(RunUntil(() => Active<proyectileController>() > 0, 5f));
		Assert.Equal(TankStateController.AIStates._Firing, tank.myAIState);
		Assert.True(fire.activeSelf);
		Transform head = tank.GetComponent<AttackController>().head.transform;
		Vector3 toPlayer = m_Player.transform.position - head.position;
		// Only the flat x/z direction to the player is compared, so the head's yaw must be within
		// 2° while height differences are ignored.
		Assert.True(Vector3.Angle(head.forward, new Vector3(toPlayer.x, 0f, toPlayer.z)) < 2f);

		Assert.True(RunUntil(() => m_Player.hitPoints < 100f, 1f));
		// A single shell is expected to take exactly 10, from 100 to 90.
		Assert.Equal(90f, m_Player.hitPoints);
		EngineHost.RunSeconds(1f);
		Assert.False(fire.activeSelf);
	}

	[Fact]
	public void TankSearchesWhereItLastSawThePlayerAfterLosingSight()
	{
		Level(new Vector3(0f, 1f, 40f));
		TankStateController tank = Tank(new Vector3(30f, 0f, 0f));
		// A 10 × 6 wall at z = 20 stands between the tank at the origin and the player at z = 40.
		VehicleScene.Block("Wall", new Vector3(0f, 1f, 20f), new Vector3(10f, 6f, 1f));
		VehicleScene.Open(m_Vehicles);

		// After 9.5 s the tank is still firing but has lost the player. A second later it searches
		// toward the spot where it last saw them.
		EngineHost.RunSeconds(9.5f);
		Assert.Equal(TankStateController.AIStates._Firing, tank.myAIState);
		Assert.True(tank.GetComponent<AttackController>().isPlayerLost);
		EngineHost.RunSeconds(1f);
		Assert.Equal(TankStateController.AIStates._Searching, tank.myAIState);
		Assert.Equal(m_Player.transform.position, tank.GetComponent<AttackController>().GhostObject2.position);
		Assert.True(RunUntil(() => tank.myAIState == TankStateController.AIStates._Idle, 6f));
		Assert.True(Vector3.Distance(tank.transform.position, m_Player.transform.position) < 4f);
		// The player is still at 100 hit points, so the wall stopped every shell.
		Assert.Equal(100f, m_Player.hitPoints);
	}

	[Fact]
	public void TankAimsAtAPlayerBelowItAndFollowsARespawnedPlayer()
	{
		Level(new Vector3(2f, 1f, 0f));
		// Built directly rather than through Tank, because Tank always uses the origin. Here the
		// tank sits 4 units up, above a player 2 units away.
		TankStateController tank = VehicleScene.Tank(m_Vehicles, new Vector3(0f, 4f, 0f), m_Player.gameObject, m_Cubes, VehicleScene.WayPoint(m_Vehicles, new Vector3(30f, 0f, 0f)));
		// Single throws unless there is exactly one child named "Barrel".
		Transform barrel = tank.GetComponentsInChildren<Transform>(true).Single(t => t.name == "Barrel");
		VehicleScene.Open(m_Vehicles);
		EngineHost.RunFrames(3);
		Assert.Equal(TankStateController.AIStates._Firing, tank.myAIState);
		// Aiming steeply down at a player below must still give a real barrel direction, not NaN.
		Assert.False(float.IsNaN(barrel.forward.y));

		Object.Destroy(m_Player.gameObject);
		// The replacement target is just a box named "FPS Player" and tagged "Player", 80 units
		// away. The tank is expected to switch to attacking it within two frames.
		VehicleScene.Block("FPS Player", new Vector3(0f, 1f, 80f), new Vector3(1f, 2f, 1f)).tag = "Player";
		EngineHost.RunFrames(2);
		Assert.Equal(TankStateController.AIStates._Attacking, tank.myAIState);
	}

	[Fact]
	public void TankLeavesThePausedGamePaused()
	{
		Level(new Vector3(0f, 1f, 70f));
		TankStateController tank = Tank(new Vector3(30f, 0f, 0f));
		VehicleScene.Open(m_Vehicles);
		EngineHost.RunFrames(2);

		// The finally resumes the game even when an assertion fails, so no later test starts with
		// a time scale of 0.
		GamePauseTool.PauseTheGame();
		try
		{
			Vector3 at = tank.transform.position;
			EngineHost.RunFrames(10);
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(at, tank.transform.position);
		}
		finally
		{
			GamePauseTool.ResumeTheGame();
		}
	}

	[Fact]
	public void TankFlashesRedWhenHitThenTurnsBlackAndBurstsIntoCubesOnce()
	{
		// The player is far away so nothing but ApplyDamage affects the tank.
		Level(new Vector3(-90f, 1f, -90f));
		TankStateController tank = Tank(new Vector3(30f, 0f, 0f));
		VehicleScene.Open(m_Vehicles);
		EngineHost.RunFrames(2);
		TankDamaged damage = tank.GetComponent<TankDamaged>();
		MeshRenderer hull = tank.GetComponentInChildren<MeshRenderer>();

		// 30 damage leaves the tank alive: the hull flashes red and is white again after 0.6 s,
		// with no cubes yet.
		damage.ApplyDamage(30);
		Assert.Equal(Color.red, Colour(hull));
		EngineHost.RunSeconds(0.6f);
		Assert.Equal(Color.white, Colour(hull));
		Assert.Equal(0, Active<CubePickup>());

		// Another 80 kills it. It turns black and exactly 10 cubes appear, and the count is still
		// 10 after the tank is gone, so the burst happens once.
		damage.ApplyDamage(80);
		EngineHost.RunFrames(1);
		Assert.Equal(TankStateController.AIStates._Death, tank.myAIState);
		Assert.Equal(Color.black, Colour(hull));
		Assert.Equal(10, Active<CubePickup>());
		EngineHost.RunSeconds(0.4f);
		// Unity's bool conversion is false for a destroyed object.
		Assert.False(tank);
		Assert.Equal(10, Active<CubePickup>());
	}

	[Fact]
	public void HelicopterTakesOffPatrolsChasesAndFiresBurstsThenBombsInFigureEights()
	{
		Level(new Vector3(40f, 1f, 0f));
		HelicopterStatesController heli = Helicopter();
		VehicleScene.Open(m_Vehicles);
		NavMeshAgent agent = heli.GetComponent<NavMeshAgent>();

		EngineHost.RunSeconds(2f);
		// Take-off: within 2 s the helicopter is above height 10.
		Assert.True(heli.transform.position.y > 10f);
		Assert.True(RunUntil(() => agent.destination == new Vector3(40f, 1.5f, -50f), 3f));
		// It patrols with a base offset of at least 24, and its destination becomes the player
		// once it sees them. Guns hit the player from below height 25.
		Assert.True(agent.baseOffset >= 24f);
		Assert.True(RunUntil(() => agent.destination == m_Player.transform.position, 5f));
		Assert.Equal(100f, m_Player.hitPoints);

		Assert.True(RunUntil(() => m_Player.hitPoints < 100f, 5f));
		Assert.True(heli.transform.position.y < 25f);
		float afterGuns = m_Player.hitPoints;
		// The next phase is reached when every active HelicopterBullet is a bomb, meaning the gun
		// bursts are over.
		Assert.True(RunUntil(() => Active<HelicopterBullet>() > 0 && Object.FindObjectsOfType<HelicopterBullet>().All(b => b.name.Contains("Bomb")), 12f));
		Assert.True(m_Player.hitPoints < afterGuns);
		float afterBursts = m_Player.hitPoints;
		Vector3 from = heli.transform.position;
		Assert.True(RunUntil(() => m_Player.hitPoints < afterBursts, 9f));
		// During the bombing it must have moved more than 10 units from where the bombing started.
		Assert.True(Vector3.Distance(from, heli.transform.position) > 10f);
	}

	[Fact]
	public void HelicopterSearchesWhenThePlayerHidesThenFliesItsRouteAgain()
	{
		Level(new Vector3(40f, 1f, 0f));
		HelicopterStatesController heli = Helicopter();
		VehicleScene.Open(m_Vehicles);
		NavMeshAgent agent = heli.GetComponent<NavMeshAgent>();
		Assert.True(RunUntil(() => m_Player.hitPoints < 100f, 15f));

		// A 30 × 30 roof 3 units above the player hides them from the air.
		VehicleScene.Block("Roof", m_Player.transform.position + Vector3.up * 3f, new Vector3(30f, 1f, 30f));
		// The search waypoints are found by name, SearchingWaypoint0 to SearchingWaypoint3.
		Assert.True(RunUntil(() => Enumerable.Range(0, 4).Any(i => agent.destination == GameObject.Find("SearchingWaypoint" + i).transform.position), 7f));
		Assert.True(RunUntil(() => agent.destination == new Vector3(40f, 1.5f, -50f), 17f));
		EngineHost.RunSeconds(8f);
		// Eight seconds after returning to its route the helicopter is still not chasing the
		// hidden player.
		Assert.NotEqual(m_Player.transform.position, agent.destination);
	}

	[Fact]
	public void HelicopterFlashesWhenHitAndBurstsIntoCubesAtZero()
	{
		Level(new Vector3(-90f, 1f, 90f));
		HelicopterStatesController heli = Helicopter();
		VehicleScene.Open(m_Vehicles);
		EngineHost.RunFrames(2);
		SkinnedMeshRenderer model = GameObject.Find("Helicopter_obj").GetComponent<SkinnedMeshRenderer>();

		// 400 damage flashes every material red and then back to white. Another 600 destroys the
		// helicopter within a frame, leaving 20 cubes.
		heli.HelicopterDamageI.ApplyDamage(400);
		Assert.All(model.materials, m => Assert.Equal(Color.red, m.color));
		EngineHost.RunSeconds(0.6f);
		Assert.All(model.materials, m => Assert.Equal(Color.white, m.color));
		Assert.Equal(0, Active<CubePickup>());

		heli.HelicopterDamageI.ApplyDamage(600);
		EngineHost.RunFrames(1);
		Assert.False(heli);
		Assert.Equal(20, Active<CubePickup>());
	}

	[Fact]
	public void FlyingObjectTakesOffShootsThePlayerAndEndsInCubes()
	{
		Level(new Vector3(0f, 1f, 30f));
		// Not created under m_Vehicles and not opened, so it starts by itself. Its route runs at
		// height 21.5.
		FlyingObjectStatesController flying = VehicleScene.FlyingObject(new Vector3(0f, 1.5f, 0f), m_Player.gameObject, m_Cubes, new Vector3(60f, 21.5f, 0f), new Vector3(60f, 21.5f, 60f));

		EngineHost.RunSeconds(2f);
		// Two seconds in, it is still climbing: between 10 and 21.
		Assert.InRange(flying.transform.position.y, 10f, 21f);
		Assert.Equal(100f, m_Player.hitPoints);
		Assert.True(RunUntil(() => m_Player.hitPoints < 100f, 6f));
		Assert.True(flying.transform.position.y >= 21.5f);

		FlyingObjectDamaged damage = flying.GetComponent<FlyingObjectDamaged>();
		MeshRenderer model = flying.GetComponentInChildren<MeshRenderer>();
		// 40 damage only flashes the model. The next 60 destroys it, leaving 20 cubes.
		damage.ApplyDamage(40);
		Assert.Equal(Color.red, Colour(model));
		EngineHost.RunSeconds(0.6f);
		Assert.Equal(Color.white, Colour(model));
		damage.ApplyDamage(60);
		EngineHost.RunFrames(1);
		Assert.False(flying);
		Assert.Equal(20, Active<CubePickup>());
	}

	[Fact]
	public void PooledBombsAndExplosionsAreReusedAndExplosionsSwitchOff()
	{
		Level(new Vector3(-90f, 1f, 90f));
		HelicopterStatesController heli = Helicopter();
		VehicleScene.Open(m_Vehicles);
		EngineHost.RunFrames(1);
		BulletPooling pool = heli.GetComponent<BulletPooling>();

		GameObject bomb = pool.GetBomb();
		bomb.transform.position = new Vector3(0f, 10f, 50f);
		bomb.SetActive(true);
		// While the first bomb is active, GetBomb must hand out a different one.
		Assert.NotSame(bomb, pool.GetBomb());
		Assert.True(RunUntil(() => !bomb.activeSelf, 3f));
		GameObject blast = Object.FindObjectsOfType<ExplosionDestroy>().Single().gameObject;
		// The bomb dropped from height 10 explodes at ground level, between 0 and 1.
		Assert.InRange(blast.transform.position.y, 0f, 1f);
		Assert.Same(bomb, pool.GetBomb());
		// An explosion that is still playing is not handed out again. After 2.1 s it has switched
		// itself off and is reused.
		Assert.NotSame(blast, pool.GetExplosion());
		EngineHost.RunSeconds(2.1f);
		Assert.False(blast.activeSelf);
		Assert.Same(blast, pool.GetExplosion());

		// At height 100 these bombs are still falling when the loop ends. The test expects six
		// active bombs to leave no free one, so GetBomb returns null.
		for (int i = 0; i < 6; i++)
		{
			bomb = pool.GetBomb();
			bomb.transform.position = new Vector3(0f, 100f, 50f);
			bomb.SetActive(true);
		}
		Assert.Null(pool.GetBomb());
	}

	[Fact]
	public void FlyingObjectChasesAtItsSpeedAndSignalsShotsInFigureEights()
	{
		Level(new Vector3(0f, 1f, 40f));
		FlyingObjectStatesController flying = VehicleScene.FlyingObject(new Vector3(0f, 1.5f, 0f), m_Player.gameObject, m_Cubes, new Vector3(60f, 21.5f, 0f));
		// With the state controller disabled, the test drives FlyingMovementController and
		// FlyingObjectAttack itself.
		flying.enabled = false;
		FlyingMovementController movement = flying.GetComponent<FlyingMovementController>();
		Assert.True(RunUntil(() => flying.transform.position.y >= 21.5f, 5f));
		FlyingObjectAttack attack = flying.GetComponent<FlyingObjectAttack>();
		Transform turret = flying.GetComponentsInChildren<Transform>().Single(t => t.name == "Turret_gun");
		turret.localEulerAngles = new Vector3(0f, 30f, 0f);
		attack.AimToPlayer(m_Player.transform.position);
		// The last argument is a decimal precision, so 30 is compared to two places.
		Assert.Equal(30f, turret.localEulerAngles.y, 2);
		attack.ShootForward();
		// ShootForward sets the turret's pitch to 20 and leaves the yaw at 30.
		Assert.Equal(20f, turret.localEulerAngles.x, 2);
		Assert.Equal(30f, turret.localEulerAngles.y, 2);

		movement.StartChaseState();
		EngineHost.RunSeconds(0.5f);
		float z = flying.transform.position.z;
		EngineHost.RunSeconds(1f);
		// Measured after half a second of speeding up, the chase covers 9 to 11 units along z in
		// one second.
		Assert.InRange(flying.transform.position.z - z, 9f, 11f);

		movement.StartAttackState(1);
		flying.canShoot = false;
		Assert.True(RunUntil(() => flying.canShoot, 8f));
	}

	[Fact]
	public void FlyingObjectAttacksAgainAfterSearchingForAHiddenPlayer()
	{
		Level(new Vector3(0f, 1f, 50f));
		FlyingObjectStatesController flying = VehicleScene.FlyingObject(new Vector3(0f, 1.5f, 0f), m_Player.gameObject, m_Cubes, new Vector3(40f, 21.5f, 0f), new Vector3(40f, 21.5f, 60f));
		// Sets the private secondsToChangeAttack field to 3 s.
		Scenes.Set(flying, "secondsToChangeAttack", 3f);
		Assert.True(RunUntil(() => m_Player.hitPoints < 100f, 6f));

		// Hidden while it hovers and fires straight: it switches to the figure-eight, then searches.
		GameObject roof = VehicleScene.Block("Roof", m_Player.transform.position + Vector3.up * 3f, new Vector3(30f, 1f, 30f));
		// The roof stays for 15 s. Destroy takes effect at the end of the frame, before the wait
		// for new damage.
		EngineHost.RunSeconds(15f);
		Object.Destroy(roof);
		float hidden = m_Player.hitPoints;
		Assert.True(RunUntil(() => m_Player.hitPoints < hidden, 20f));
	}

	[Fact]
	public void PooledBulletsFlyAtTheirSpeedAndHitAgainAfterAnEnemy()
	{
		Level(new Vector3(-90f, 1f, 90f));
		HelicopterStatesController heli = Helicopter();
		VehicleScene.Open(m_Vehicles);
		EngineHost.RunFrames(1);
		BulletPooling pool = heli.GetComponent<BulletPooling>();
		// A trigger box tagged "Enemy" at (-80, 1, 80), 10 units ahead of the bullet placed below.
		GameObject enemy = VehicleScene.Block("Enemy", new Vector3(-80f, 1f, 80f), Vector3.one);
		enemy.tag = "Enemy";
		enemy.GetComponent<BoxCollider>().isTrigger = true;

		GameObject bullet = pool.GetBullet();
		bullet.transform.position = new Vector3(-80f, 1f, 70f);
		bullet.transform.rotation = Quaternion.identity;
		bullet.SetActive(true);
		// With the identity rotation the bullet flies along +z at speed 50, so it covers the 10
		// units to the enemy in about 0.2 s and an explosion must appear within 1 s.
		Assert.Equal(50f, bullet.GetComponent<Rigidbody>().velocity.magnitude, 3);
		Assert.True(RunUntil(() => Active<ExplosionDestroy>() == 1, 1f));
		Assert.True(RunUntil(() => !bullet.activeSelf, 6f));

		Assert.Same(bullet, pool.GetBullet());
		// The reused bullet starts 10 units behind the player at (-90, 1, 90) and must still hurt
		// them.
		bullet.transform.position = new Vector3(-90f, 1f, 80f);
		bullet.SetActive(true);
		Assert.True(RunUntil(() => m_Player.hitPoints < 100f, 1f));
	}

	[Fact]
	public void VehicleRegistryListsTheVehiclesButNotTheWayPoints()
	{
		Level(new Vector3(-90f, 1f, -90f));
		Tank(new Vector3(30f, 0f, 0f));
		Helicopter();
		VehicleScene.Open(m_Vehicles);

		// The order is Tank, then NPC-Helicopter. The waypoints that Tank and Helicopter created
		// under m_Vehicles are not listed.
		Assert.Equal(new[] { "Tank", "NPC-Helicopter" }, FindAllVehicles.instance.vehicles.Select(v => v.name));
	}
}
