// The enemies' objects as a level holds them: the "Enemies" parent with EnemyManager, the humanoid and
// spider enemies and the spider bot with their inspector values, the difficulty manager and props.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

public static class EnemyScene
{
	// Level1 around the player (on the player's layer, 11); build adds the level's objects under
	// "Enemies" before the first frame.
	public static FPSPlayer Level(System.Action<Transform> build)
	{
		return LevelScene.Load("Level1", fps =>
		{
			fps.gameObject.layer = 11;
			build(GameObject.Find("Enemies").transform);
		});
	}

	// Outside a level: the start's difficulty manager, bands 0.25 apart (easy 0-0.5, medium 0.75-1.25,
	// hard 1.5-2.0), lowered after two deaths.
	public static DynamicDifficultyManager Difficulty()
	{
		EngineHost.Start(typeof(LaunchController).Assembly);
		return Locator.Get<DynamicDifficultyManager>();
	}

	// Inactive until the test activates it, as a scene's objects wake together.
	public static EnemyManager Enemies()
	{
		return Scenes.Create("Enemies").AddComponent<EnemyManager>();
	}

	// A humanoid follows within 10 units and attacks within 5; a spider explodes within 2.
	public static Enemy Enemy(Transform parent, Vector3 position, Enemy.Type type, Enemy.BehaviourType behaviour = global::Enemy.BehaviourType.Stand, float pow2Stop = 4f)
	{
		bool human = type == global::Enemy.Type.Human;
		GameObject go = Scenes.Create(human ? "Enemy" : "Enemy2", parent);
		go.tag = "Enemy";
		go.layer = LayerMask.NameToLayer("NPCs");
		go.transform.position = position;
		go.AddComponent<NavMeshAgent>();
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 1f, 0f);
		box.size = new Vector3(1f, 2f, 1f);
		if (!human)
			Explosive(go, 3f, 40f);
		Enemy enemy = go.AddComponent<Enemy>();
		Scenes.Set(enemy, "_type", type);
		Scenes.Set(enemy, "_behaviour", new BaseEnemy.Behaviour { type = behaviour });
		Scenes.Set(enemy, "_speed", new BaseEnemy.Speed { walk = 2f, run = 4f });
		Scenes.Set(enemy, "_distance", new BaseEnemy.Distance { pow2Follow = 100f, pow2Attack = human ? 25f : 4f, pow2Stop = pow2Stop });
		Scenes.Set(enemy, "_moveRange", new FloatRange(0.5f, 0.5f));
		Scenes.Set(enemy, "_attackRange", new FloatRange(0.5f, 0.5f));
		Scenes.Set(enemy, "_lookRange", new FloatRange(0.2f, 0.2f));
		Scenes.Set(go.AddComponent<EnemyStateMachine>(), "enemy", enemy);
		AudioSource audio;
		if (human)
		{
			EnemyWeapon weapon = go.AddComponent<EnemyWeapon>();
			Stats(go, 100f);
			audio = go.AddComponent<AudioSource>();
			go.AddComponent<Rigidbody>().isKinematic = true;
			Scenes.Set(weapon, "dependencies", new BaseEnemyWeapon.Dependencies { enemy = enemy });
			Scenes.Set(weapon, "properties", new BaseEnemyWeapon.Properties { burstShots = 3, fireRate = 0.1f, damage = 4f, inaccuracy = new FloatRange(-0.1f, 0.1f) });
			Scenes.Set(weapon, "audio", new BaseEnemyWeapon.Audio { source = audio, fireClip = new AudioClip() });
		}
		else
		{
			Stats(go, 50f);
			go.AddComponent<AudioSource>();
		}
		GameObject model = Scenes.Create("Model", go.transform);
		model.AddComponent<Animator>();
		Texture2D skin = new Texture2D(512, 256);
		model.AddComponent<SkinnedMeshRenderer>().material = new Material(Shader.Find("Standard")) { mainTexture = skin };
		model.SetActive(true);
		GameObject eye = Scenes.Create("EyePoint", go.transform);
		eye.transform.localPosition = new Vector3(0f, 1.6f, 0f);
		eye.SetActive(true);
		Scenes.Set(enemy, "_eyePoint", eye.transform);
		go.SetActive(true);
		return enemy;
	}

	// The c18 spider bot: chases within 4 units, jumps and explodes within 2.
	public static SpiderbotController SpiderBot(Transform parent, Vector3 position)
	{
		GameObject go = Scenes.Create("SpiderBot", parent);
		go.tag = "Enemy";
		go.transform.position = position;
		go.AddComponent<Animator>();
		go.AddComponent<Rigidbody>().isKinematic = true;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 0.5f, 0f);
		go.AddComponent<NavMeshAgent>();
		SpiderbotController controller = go.AddComponent<SpiderbotController>();
		Explosive(go, 3f, 30f);
		Stats(go, 30f);
		go.AddComponent<AudioSource>();
		Scenes.Create("Model", go.transform).SetActive(true);
		go.SetActive(true);
		return controller;
	}

	public static ExplosiveObject Explosive(GameObject go, float radius, float damage)
	{
		ExplosiveObject explosive = go.AddComponent<ExplosiveObject>();
		explosive.radius = radius;
		explosive.explosionDamage = damage;
		return explosive;
	}

	public static Stats Stats(GameObject go, float maxHealth)
	{
		Stats stats = go.AddComponent<Stats>();
		stats.MaxHealth = maxHealth;
		Scenes.Set(stats, "events", new Stats.Events { onDamageTaken = new UnityEvent(), onNoMoreHealth = new UnityEvent() });
		return stats;
	}

	// A prop with a box collider on the given layer, active.
	public static T Prop<T>(string name, int layer, Vector3 position) where T : Component
	{
		GameObject go = Scenes.Create(name);
		go.layer = layer;
		go.transform.position = position;
		go.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
		T prop = go.AddComponent<T>();
		go.SetActive(true);
		return prop;
	}

	// The archers' arrow prefab on the inactive shelf: a light body flying without gravity.
	public static GameObject Arrow(Transform shelf)
	{
		GameObject go = Scenes.Create("Arrow", shelf);
		go.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.5f);
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		ArrowProjectile arrow = go.AddComponent<ArrowProjectile>();
		arrow.Body = body;
		arrow.ShotForce = 5f;
		go.SetActive(true);
		return go;
	}

	// The level's cube manager with its pool of hidden cubes and the cube prefab for more.
	public static CubePickupManager Cubes(int pooled)
	{
		GameObject go = Scenes.Create("CubePickupManager");
		go.AddComponent<AudioSource>();
		CubePickupManager manager = go.AddComponent<CubePickupManager>();
		manager.pickupSound = new AudioClip { name = "Pickup" };
		manager.explosionSound = new AudioClip { name = "Burst" };
		manager.poolTransform = Scenes.Create("Pool", go.transform).transform;
		manager.poolTransform.gameObject.SetActive(true);
		for (int i = 0; i < pooled; i++)
			Cube(manager.poolTransform);
		manager.CubePrefab = Cube(Scenes.Create("Prefabs").transform);
		manager.CubePrefab.SetActive(true);
		go.SetActive(true);
		return manager;
	}

	static GameObject Cube(Transform parent)
	{
		GameObject go = Scenes.Create("Cube", parent);
		go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Unlit"));
		go.AddComponent<Rigidbody>();
		go.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
		go.AddComponent<CubePickup>();
		return go;
	}

	// The level's end beside the HUD and the player: the enemy counter, the "CF-Looking" control, the
	// score keeper with its result screen and the won weapon's image; the score keeper reads the
	// difficulty from the launch object. Returns the result screen's canvas, shut; without withPoints
	// the score keeper stays out of the level.
	public static GameObject LevelEnd(bool withPoints = true)
	{
		UIManager ui = Locator.Get<UIManager>();
		if (!ui.m_LevelCompleteCanvas)
			ui.m_LevelCompleteCanvas = Scenes.Create("LevelCompleteCanvas", ui.transform);
		GameObject go = Scenes.Create("GameManager");
		go.AddComponent<EnemyCounter>().GameStyle = new GUIStyle();
		Scenes.Create("CF-Looking").SetActive(true);
		GameObject points = Scenes.Create("UIPointSystem");
		points.AddComponent<PointSystemManager>();
		ResultScreenController result = points.AddComponent<ResultScreenController>();
		GameObject canvas = Scenes.Create("ResultCanvas", points.transform);
		Scenes.Set(result, "parentCanvas", canvas);
		Scenes.Set(result, "leaderboard", Scenes.Create("Leaderboard", canvas.transform).AddComponent<LeaderboardManager>());
		GameObject image = Scenes.Create("CongratsWeapon", go.transform);
		image.AddComponent<Image>();
		WeaponImageSwap swap = image.AddComponent<WeaponImageSwap>();
		swap.m_Grey = new Sprite[6];
		swap.m_Colour = new Sprite[6];
		for (int i = 0; i < 6; i++)
		{
			swap.m_Grey[i] = new Sprite { name = "Grey" + i };
			swap.m_Colour[i] = new Sprite { name = "Colour" + i };
		}
		image.SetActive(true);
		UIInformationManager.Instance.m_CongratsWeaponImage = swap;
		points.SetActive(withPoints);
		go.SetActive(true);
		return canvas;
	}
}
