// The vehicles as a level holds them: tanks and the "NPC-Helicopter" boss under "NPCVehicles" (with
// "HelicopterAuxObjects", "AuxiliarParentObject" and "GhostObject" beside them), the older flying object,
// the "CubePickupManager", and the prefabs they fire, with the inspector values their prefabs give them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public static class VehicleScene
{
	// Projectiles sit on the "Ignore Raycast" layer, so the vehicles' sight rays pass them.
	const int k_ProjectileLayer = 2;
	/// <summary>
	/// 1 &lt;&lt; 2 is 4, and inverting it clears only bit 2, so the mask covers every layer except
	/// the projectiles'.
	/// </summary>
	static readonly LayerMask s_Sight = ~(1 << k_ProjectileLayer);
	static Transform s_Prefabs;

	// An inactive holder: the prefabs under it take no part in the level, their copies do.
	static Transform Prefabs
	{
		get
		{
			// Created on first use and reused, so every prefab shares one holder; a destroyed
			// holder compares equal to null through Unity's overload and is made again.
			if (s_Prefabs == null)
				s_Prefabs = Scenes.Create("VehiclePrefabs").transform;
			return s_Prefabs;
		}
	}

	// Inspector values as name, value pairs.
	static void Set(object target, params object[] values)
	{
		// Expects name, value pairs: an odd count makes values[i + 1] throw, and a name that isn't
		// a string fails the cast.
		for (int i = 0; i < values.Length; i += 2)
			Scenes.Set(target, (string)values[i], values[i + 1]);
	}

	static GameObject Part(string name, Transform parent, Vector3 localPosition = default(Vector3))
	{
		GameObject go = new GameObject(name);
		// Parenting with worldPositionStays false, followed by localPosition, makes the given
		// offset relative to the parent.
		go.transform.SetParent(parent, false);
		go.transform.localPosition = localPosition;
		return go;
	}

	static T Part<T>(string name, Transform parent, Vector3 localPosition = default(Vector3)) where T : Component
	{
		return Part(name, parent, localPosition).AddComponent<T>();
	}

	static GameObject At(GameObject go, Vector3 position)
	{
		go.transform.position = position;
		return go;
	}

	static AudioClip Clip(string name)
	{
		// One second of mono audio at 44100 Hz, not streamed.
		return AudioClip.Create(name, 44100, 1, 44100, false);
	}

	// Textured materials: the cubes take their colours from the texture.
	static T Painted<T>(T renderer, int count = 1) where T : Renderer
	{
		// One material per slot; the helicopter model asks for 2. Each material uses the Standard
		// shader with a 64x32 texture.
		Material[] materials = new Material[count];
		for (int i = 0; i < count; i++)
			materials[i] = new Material(Shader.Find("Standard")) { mainTexture = new Texture2D(64, 32) };
		renderer.sharedMaterials = materials;
		return renderer;
	}

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		return box;
	}

	// Level geometry: a wall or a roof.
	public static GameObject Block(string name, Vector3 center, Vector3 size)
	{
		// The object sits at the world centre given, and its collider is centred on it.
		GameObject go = At(new GameObject(name), center);
		Box(go, Vector3.zero, size);
		return go;
	}

	// The level's cube burst: a pool of inactive cubes and the prefab it grows with.
	public static CubePickupManager Cubes()
	{
		GameObject go = Scenes.Create("CubePickupManager");
		go.AddComponent<AudioSource>();
		CubePickupManager manager = go.AddComponent<CubePickupManager>();
		manager.poolTransform = Part("CubePool", go.transform).transform;
		// Ten cubes are made ready in the pool, inactive; the prefab under the shared holder is
		// there for further copies.
		for (int i = 0; i < 10; i++)
			Cube(manager.poolTransform).SetActive(false);
		manager.CubePrefab = Cube(Prefabs);
		manager.explosionSound = Clip("CubesExplosion");
		manager.pickupSound = Clip("CubePickup");
		go.SetActive(true);
		return manager;
	}

	static GameObject Cube(Transform parent)
	{
		GameObject cube = Part("Cube", parent);
		Painted(cube.AddComponent<MeshRenderer>());
		cube.AddComponent<Rigidbody>();
		// A 0.3-unit trigger, so the cube reports overlaps without blocking anything.
		Box(cube, Vector3.zero, Vector3.one * 0.3f).isTrigger = true;
		cube.AddComponent<CubePickup>();
		return cube;
	}

	// "NPCVehicles" with its "WayPoints"; inactive until Open, so the registry sees every vehicle.
	public static Transform Vehicles()
	{
		GameObject go = Scenes.Create("NPCVehicles");
		go.AddComponent<FindAllVehicles>();
		Part("WayPoints", go.transform);
		return go.transform;
	}

	public static Transform WayPoint(Transform vehicles, Vector3 position)
	{
		// Needs a transform made by Vehicles: without a "WayPoints" child, Find returns null.
		return At(Part("WayPoint", vehicles.Find("WayPoints")), position).transform;
	}

	// The level starts: the vehicles wake; the helicopter's setup tool ran on them beforehand.
	public static void Open(Transform vehicles)
	{
		// Activation comes first so the vehicles wake, then each helicopter runs InitializeObjects
		// before SetupHelicopter.
		vehicles.gameObject.SetActive(true);
		foreach (HelicopterStatesController helicopter in vehicles.GetComponentsInChildren<HelicopterStatesController>())
		{
			helicopter.InitializeObjects();
			helicopter.SetupHelicopter();
		}
	}

	// A tank: the prefab root "Tank" (GetTankReferences, GetVelocity) with its ghost markers and the
	// tank itself, whose hull carries the turret head, cannon, barrel and muzzle.
	public static TankStateController Tank(Transform vehicles, Vector3 position, GameObject player, CubePickupManager cubes, params Transform[] wayPoints)
	{
		GameObject root = At(Part("Tank", vehicles), position);
		// The player must have a Rigidbody; otherwise GetComponent returns null here.
		root.AddComponent<GetVelocity>().player = player.GetComponent<Rigidbody>();
		root.AddComponent<GetTankReferences>();
		Transform ghosts = Part("Ghosts", root.transform).transform;
		GameObject tank = Part("TankBody", root.transform);

		GameObject hull = Part("Hull", tank.transform);
		Painted(hull.AddComponent<MeshRenderer>());
		hull.AddComponent<Animator>();
		// The head sits 1 up and 0.5 back on the hull, the barrel 1 ahead of the cannon, and the
		// muzzle 3 further along the barrel.
		GameObject head = Part("Head", hull.transform, new Vector3(0f, 1f, -0.5f));
		head.AddComponent<AudioSource>();
		Transform cannon = Painted(Part<MeshRenderer>("Cannon", head.transform)).transform;
		Transform barrel = Part<Animator>("Barrel", cannon, new Vector3(0f, 0f, 1f)).transform;
		Painted(Part<MeshRenderer>("BarrelMesh", barrel));
		Transform muzzle = Part<AudioSource>("SpawnPoint", barrel, new Vector3(0f, 0f, 3f)).transform;

		tank.AddComponent<NavMeshAgent>();
		tank.AddComponent<AudioSource>();
		// A 3 x 2 x 5 box raised by 1, so its bottom rests at the tank's origin.
		Box(tank, new Vector3(0f, 1f, 0f), new Vector3(3f, 2f, 5f));
		TankStateController state = tank.AddComponent<TankStateController>();
		state.player = player;
		TankAIController ai = tank.AddComponent<TankAIController>();
		ai.audioFX = new[] { Clip("TankIdle"), Clip("TankShot"), Clip("TurretTurn"), Clip("TankMoving") };
		ai.CubeManager = cubes;
		Set(tank.AddComponent<TankIdle>(), "wayPoints", wayPoints);
		tank.AddComponent<TankMovement>();
		AttackController attack = tank.AddComponent<AttackController>();
		attack.head = head;
		attack.GhostObject = Part("GhostObject", ghosts).transform;
		attack.GhostObject2 = Part("GhostObject2", ghosts).transform;
		// Zero inaccuracy means no spread angles on shots; playerHeightOffset is the tank's height
		// plus 1, for example 1 for a tank at y = 0.
		Set(attack, "fireRate", 2f, "aiming", 3f, "damage", 10, "fireRange", 50f, "attackRange", 100f,
			"proyectile", Shell(), "spawnPoint", muzzle, "barrel", barrel,
			"fireParticle", Part<fireParticleFX>("FireParticle", muzzle).gameObject,
			"dustParticle", Part<fireParticleFX>("DustParticle", hull.transform).gameObject,
			"inaccuracyXYDegree", 0f, "inaccuracyZDegree", 0f, "playerHeightOffset", position.y + 1f);
		Set(tank.AddComponent<TankDamaged>(), "health", 100f, "damageDealt", 1);
		return state;
	}

	static GameObject Shell()
	{
		// Each call makes a new shell prefab under the holder, on the projectile layer and without
		// gravity, with its explosion prefab beside it.
		GameObject shell = Part("TankShell", Prefabs);
		shell.layer = k_ProjectileLayer;
		shell.AddComponent<Rigidbody>().useGravity = false;
		Box(shell, Vector3.zero, new Vector3(0.5f, 0.5f, 2f));
		shell.AddComponent<AudioSource>();
		Set(shell.AddComponent<proyectileController>(), "sound", Clip("ShellHit"), "explosionPrefab", Part("ShellExplosion", Prefabs));
		return shell;
	}

	// The helicopter boss: "NPC-Helicopter" with its body "Helicopter_anim" (model "Helicopter_obj",
	// "Turret_gun", bomb bays), and the scene's "HelicopterAuxObjects" (patrol waypoints, figure-eight
	// points and searching waypoints around it), "AuxiliarParentObject" and "GhostObject".
	public static HelicopterStatesController Helicopter(Transform vehicles, Vector3 position, params Vector3[] patrol)
	{
		// The auxiliary objects go at the scene root (no parent), beside "NPCVehicles" rather than
		// inside it.
		Transform aux = Part("HelicopterAuxObjects", null).transform;
		Transform waypoints = Part("HelicopterWaypoints", aux).transform;
		foreach (Vector3 p in patrol)
			At(Part("Waypoint", waypoints), p);
		Transform eight = Part("EightMovement", aux).transform;
		Transform searching = Part("SearchingWaypointsParent", aux).transform;
		// Euler(0, 90i, 0) turns (0, 0, 25) into (0, 0, 25), (25, 0, 0), (0, 0, -25) and (-25, 0,
		// 0) around the helicopter; the searching points use 30.
		for (int i = 0; i < 4; i++)
		{
			Quaternion turn = Quaternion.Euler(0f, 90f * i, 0f);
			At(Part("EightAttackPoint" + i, eight), position + turn * new Vector3(0f, 0f, 25f));
			At(Part("SearchingWaypoint" + i, searching), position + turn * new Vector3(0f, 0f, 30f));
		}
		Part("AuxiliarParentObject", null);
		Part("GhostObject", null);

		GameObject heli = At(Part("NPC-Helicopter", vehicles), position);
		Transform body = Part("Helicopter_anim", heli.transform).transform;
		// The model takes two materials and the turret one.
		SkinnedMeshRenderer model = Painted(Part<SkinnedMeshRenderer>("Helicopter_obj", body), 2);
		SkinnedMeshRenderer turret = Painted(Part<SkinnedMeshRenderer>("Turret_gun", body, new Vector3(0f, -2f, 2f)));
		Part("BombInstantiator1", body, new Vector3(-1f, -2.5f, 0f));
		Part("BombInstantiator2", body, new Vector3(1f, -2.5f, 0f));

		heli.AddComponent<NavMeshAgent>();
		heli.AddComponent<AudioSource>();
		Box(heli, Vector3.zero, new Vector3(3f, 3f, 6f));
		Pool(heli, "Helicopter");
		HelicopterSoundManager sound = heli.AddComponent<HelicopterSoundManager>();
		Set(sound, "fxAudioSource", Part<AudioSource>("FxSound", heli.transform));
		// Each clip is stored in the sound manager field of the same name.
		foreach (string clip in new[] { "helicopterSound", "shootingSound", "droppingBombSound", "bulletExplosionSound", "helicopterExplosionSound" })
			Set(sound, clip, Clip(clip));
		heli.AddComponent<HelicopterAnimations>();
		Set(heli.AddComponent<HelicopterDamage>(), "helicopterSkinnedRenderer", model, "turretSkinnedRenderer", turret);
		heli.AddComponent<HelicopterMovement>();
		// The chase, attack and search sight rays all use the mask that skips projectiles.
		Set(heli.AddComponent<HelicopterChase>(), "layerMask", s_Sight);
		Set(heli.AddComponent<HelicopterAttack>(), "layerMask", s_Sight, "turretGunTransform", turret.transform,
			"turretPointTransform", Part("TurretPoint", body, new Vector3(0f, -2f, 2f)).transform,
			"bulletInstantiationTransform", Part("BulletInstantiator", turret.transform, new Vector3(0f, 0f, 2f)).transform);
		heli.AddComponent<HelicopterSecondaryAttack>();
		Set(heli.AddComponent<HelicopterSearch>(), "layerMask", s_Sight);
		// The states controller is added last, after every component it is combined with.
		return heli.AddComponent<HelicopterStatesController>();
	}

	// The pools of bullets, bombs and explosions ("NPC-Helicopter" is where the bullets look for them).
	static void Pool(GameObject vehicle, string name)
	{
		// Each call makes a new inactive explosion prefab, destroyed 2 seconds after use. The pool
		// holds 20 bullets, 6 bombs and 4 explosions.
		GameObject explosion = Part("Explosion", Prefabs);
		explosion.SetActive(false);
		Set(explosion.AddComponent<ExplosionDestroy>(), "secondsToDestroy", 2f);
		Set(vehicle.AddComponent<BulletPooling>(), "helicopterBullet", Bullet(name + "Bullet", false, 50f, 2, 0f, 0f),
			"bulletPoolNumber", 20, "helicopterBomb", Bullet(name + "Bomb", true, 0f, 10, 25f, 10f), "bombPoolNumber", 6,
			"explosionPrefab", explosion, "explosionPoolNumber", 4);
	}

	/// <summary>
	/// Inactive, so copies instantiated from it start inactive too.
	/// </summary>
	static GameObject Bullet(string name, bool bomb, float speed, int damage, float radius, float areaDamage)
	{
		GameObject bullet = Part(name, Prefabs);
		bullet.SetActive(false);
		bullet.layer = k_ProjectileLayer;
		// Bombs fall under gravity with a 0.5 cube; bullets fly straight at their speed with a 0.3
		// x 0.3 x 1.5 box.
		bullet.AddComponent<Rigidbody>().useGravity = bomb;
		Box(bullet, Vector3.zero, bomb ? Vector3.one * 0.5f : new Vector3(0.3f, 0.3f, 1.5f));
		Set(bullet.AddComponent<HelicopterBullet>(), "damage", damage, "secondsForDestroy", 5f, "speed", speed,
			"radiusForAreaDamage", radius, "areaDamage", areaDamage, "isBomb", bomb);
		return bullet;
	}

	// The older flying object, built on the same helicopter model (its bullets find their pool and sound
	// under "NPC-Helicopter"), with its route waypoints in the scene and searching waypoints as children.
	public static FlyingObjectStatesController FlyingObject(Vector3 position, GameObject player, CubePickupManager cubes, params Vector3[] route)
	{
		GameObject go = At(Scenes.Create("NPC-Helicopter"), position);
		Transform body = Part("Helicopter_anim", go.transform).transform;
		MeshRenderer model = Painted(Part<MeshRenderer>("Helicopter_obj", body));
		Transform turret = Part("Turret_gun", body, new Vector3(0f, -2f, 2f)).transform;
		List<GameObject> searching = new List<GameObject>();
		for (int i = 0; i < 4; i++)
			searching.Add(Part("SearchingWaypoint" + i, go.transform, Quaternion.Euler(0f, 90f * i, 0f) * new Vector3(0f, 0f, 30f)));
		List<GameObject> waypoints = new List<GameObject>();
		foreach (Vector3 p in route)
			waypoints.Add(At(Part("FlightWaypoint", null), p));

		go.AddComponent<AudioSource>();
		Box(go, Vector3.zero, new Vector3(3f, 3f, 6f));
		Pool(go, "FlyingObject");
		Set(go.AddComponent<HelicopterSoundManager>(), "fxAudioSource", Part<AudioSource>("FxSound", go.transform));
		Set(go.AddComponent<FlyingObjectAnimations>(), "helicopterTransform", body, "frontTiltDegrees", 20f,
			"backTiltDegrees", 12f, "sidesTiltDegrees", 12f);
		Set(go.AddComponent<FlyingObjectAttack>(), "listenerRange", 60f, "attackRange", 40f, "rangeToSearch", 5f,
			"turrenGunTransform", turret, "bulletInstantiationTransform", Part("BulletInstantiator", turret, new Vector3(0f, 0f, 2f)).transform,
			"layerMask", s_Sight, "minmumTurretRotation", 5f, "maximumTurretRotation", 30f,
			"numberOfBulletsPerFire", 10f, "fireRate", 3f, "bulletRate", 0.2f, "ghostObject", Part("GhostObject", null).transform,
			"numberOfBulletsPerFireForEight", 5f, "fireRateForEight", 3f, "bulletRateForEight", 0.2f, "turretAngles", 20f);
		Set(go.AddComponent<FlyingObjectDamaged>(), "health", 100f, "damageValue", 1,
			"vehicleRenderers", new List<MeshRenderer> { model }, "vehicleSkinRenderers", new List<SkinnedMeshRenderer>());
		Set(go.AddComponent<FlyingMovementController>(), "takeOffSpeed", 6f, "takeOffDistanceLimit", 20f, "landingSpeed", 6f,
			"movementSpeed", 10f, "rotationSpeed", 3f, "waypointsList", waypoints, "searchingWaypointsList", searching,
			"searchingWaypointsParent", Part("SearchingWaypointsParent", null).transform,
			"pointToStartDetection", Part("PointToStartDetection", go.transform, new Vector3(0f, 0f, 3.5f)).transform,
			"rangeToDetect", 10f, "obstaclesLayerMask", s_Sight, "playerTransform", player.transform,
			"followObject", Part("FollowObject", go.transform).transform, "minorXValueForShoot", 0.25f);
		FlyingObjectStatesController states = go.AddComponent<FlyingObjectStatesController>();
		// Two cubes drop from this vehicle; the wait and switch times are in seconds.
		Set(states, "cubeManager", cubes, "numberOfCubes", 2, "secondsToWaitForChase", 3f, "secondsToWaitForSearching", 3f,
			"secondsToStopSearching", 10f, "secondsToChangeAttack", 8f);
		// Activated only after every field is set; the Tank and Helicopter builders leave
		// activation to Open instead.
		go.SetActive(true);
		return states;
	}
}
