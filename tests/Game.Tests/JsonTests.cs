/*
 * Builds scenes with the JsonScene helpers, turns components and whole objects into proxies, sends
 * them through LitJson with type hinting, and checks that pasting or placing what is read back
 * reproduces the source. Each test starts from the GameTest base, so every test gets a fresh
 * engine, scene set and PlayerPrefs folder. The level test keeps its JSON as a string, resets the
 * engine in the middle, re-creates the Locator and rebuilds from that text alone. The last test
 * wires up the in-game integration-test components and runs one frame, so that each of them
 * reports into IntegrationTest.results.
 */
using System;
using System.Linq;
using LitJson;
using UnityEditor;
using UnityEngine;
using UnityEngine.AI;
using UnityTest;
using Xunit;
using Holder = TestCloneGenericComponent.ComponentProxyHolder;

public class JsonTests : GameTest
{
	/// <summary>
	/// Each type's proxy is found by adding "Proxy" to the type's name and looking it up in the
	/// assembly of ComponentProxy; a type whose proxy is named otherwise gives a null proxyType,
	/// and creating it then throws.
	/// </summary>
	static readonly Type[] Proxied =
	{
		typeof(AI), typeof(AmmoPickup), typeof(AmmoPickupC17), typeof(Animator), typeof(AudioSource), typeof(BoxCollider),
		typeof(CapsuleCollider), typeof(SphereCollider), typeof(MeshCollider), typeof(CharacterController), typeof(CharacterDamage),
		typeof(Enemy), typeof(EnemyStateMachine), typeof(EnemyWeapon), typeof(ExplosiveObject), typeof(FPSRigidBodyWalker),
		typeof(HealthPickup), typeof(MeshFilter), typeof(MeshRenderer), typeof(NavMeshAgent), typeof(NPCAttack), typeof(RemoveBody),
		typeof(Rigidbody), typeof(SpiderbotController), typeof(Spin), typeof(Stats), typeof(Transform), typeof(WeaponPickup),
		typeof(WeaponPickupC17)
	};

	/// <summary>
	/// The same reading path serves the source object A and the pasted-onto object B, so their JSON
	/// can be compared one for one.
	/// </summary>
	static ComponentProxy Copy(Type proxyType, Component c)
	{
		ComponentProxy proxy = (ComponentProxy)Activator.CreateInstance(proxyType);
		proxy.CopyComponentValuesIntoProxy(c);
		return proxy;
	}

	[Fact]
	public void EveryComponentProxyCarriesItsComponentThroughJsonOntoAnotherObject()
	{
		JsonScene.Locator();
		Material skin = JsonScene.Material("Skin");
		// The ragdoll prefab is the reference target for proxy fields whose same-named component
		// field holds a GameObject or a Transform.
		GameObject ragdoll = JsonScene.Prefab("Ragdoll", null, typeof(RemoveBody));
		foreach (Type type in Proxied)
		{
			Type proxyType = typeof(ComponentProxy).Assembly.GetType(type.Name + "Proxy");
			// A and B each get a "Plain" body, so that a pasted skin can be told apart from the
			// material they start with.
			Component a = JsonScene.Object("A", JsonScene.Material("Plain"), type).GetComponent(type);
			Component b = JsonScene.Object("B", JsonScene.Material("Plain"), type).GetComponent(type);
			JsonScene.Filled(proxyType, type, ragdoll, skin).PasteProxyValuesIntoComponent(a);

			ComponentProxy copied = Copy(proxyType, a);
			// The proxy is wrapped in a Holder for the round trip, so it is read back as a member
			// of another object and not as the top-level type.
			ComponentProxy read = JsonScene.RoundTrip(new Holder { proxy = copied }).proxy;
			// MeshFilter alone is compared by its JSON text rather than by Equals; every other
			// proxy must equal its own round trip.
			Assert.True(type == typeof(MeshFilter) ? JsonScene.Json(copied) == JsonScene.Json(read) : copied.Equals(read), type.Name);
			read.PasteProxyValuesIntoComponent(b);
			// FPSRigidBodyWalker is also checked with the proxy's Equals overload that takes the
			// live component.
			if (type == typeof(FPSRigidBodyWalker))
				Assert.True(((FPSRigidBodyWalkerProxy)read).Equals((FPSRigidBodyWalker)b));
			// If B's re-read JSON matches the copy taken from A, the paste wrote every value the
			// proxy carries.
			Assert.Equal(JsonScene.Json(copied), JsonScene.Json(Copy(proxyType, b)));
			// Filled pointed these proxies' AssetReference at skin, since neither component has a
			// field of that name; pasting must then make skin B's primary material in place of
			// Plain.
			if (type == typeof(AI) || type == typeof(Enemy))
			{
				Assert.Equal(new[] { new AssetReference(skin) }, read.GetAllAssetReferences());
				Assert.Same(skin, b.gameObject.FindPrimaryMaterial());
			}
		}
		// Equals across different proxy types is false even for default-valued instances; the
		// three pairs run in a cycle so each type is on both sides once.
		Assert.False(new CharacterDamageProxy().Equals(new ExplosiveObjectProxy()));
		Assert.False(new ExplosiveObjectProxy().Equals(new EnemyWeaponProxy()));
		Assert.False(new EnemyWeaponProxy().Equals(new CharacterDamageProxy()));
	}

	[Fact]
	public void GameObjectSnapshotsCompareThroughJsonPasteAndPlaceTheirPrefab()
	{
		JsonScene.Locator();
		GameObject prefab = JsonScene.Prefab("Soldier", JsonScene.Material("Camo"), JsonScene.Enemy);
		GameObject soldier = JsonScene.Place(prefab, new Vector3(3f, 0f, 4f));
		// The instance's walk is changed so that the snapshot carries a value that differs from
		// the prefab's default.
		soldier.GetComponent<Enemy>().walk = 2.5f;
		GameObject other = JsonScene.Place(prefab, Vector3.zero);

		GameObjectProxy snapshot = JsonScene.RoundTrip(new GameObjectProxy(soldier));
		// The read-back snapshot is compared with a fresh capture of the same object, with the
		// flag that the Matches call below also passes.
		Assert.True(snapshot.Equals(new GameObjectProxy(soldier), true));
		Assert.Equal("Assets/Prefabs/Soldier.prefab", snapshot.prefabDetails.assetPath);
		Assert.Equal(AssetDatabase.AssetPathToGUID("Assets/Prefabs/Soldier.prefab"), snapshot.prefabDetails.guid);
		// The other instance sits at the origin with the prefab's walk, so it differs before Set.
		Assert.False(other.Matches(soldier));
		other.Set(snapshot);
		Assert.True(other.Matches(soldier, true));
		Assert.False(JsonScene.Object("Spider", null, JsonScene.SpiderBot).Matches(soldier, true));

		Transform level = new GameObject("Level").transform;
		// Placing under a parent makes the new object the parent's first child, and it keeps the
		// snapshot's walk of 2.5 rather than the prefab's value.
		Assert.True(snapshot.PlaceInScene(level));
		GameObject placed = level.GetChild(0).gameObject;
		Assert.True(placed.Matches(soldier));
		Assert.Equal(2.5f, placed.GetComponent<Enemy>().walk);

		GameObject loose = JsonScene.Object("Loose", null, typeof(HealthPickup));
		// Of the soldier and the prefab-less loose object, only the soldier can be instantiated;
		// the loose one still leaves a child under "Horde" named with the failure text, which
		// shows its empty asset path and guid, and the children keep the input order.
		PlacedInSceneResults results = JsonScene.RoundTrip(new GameObjectProxyGroup(new[] { soldier, loose })).PlaceInScene();
		Assert.Equal("Horde", results.parent.name);
		Assert.Equal(1, results.objectsCreated);
		Assert.Equal(1, results.objectsNotCreated);
		Assert.Equal(new[] { "Soldier", "Could not find prefab at assetPath: , guid: " }, results.parent.transform.Cast<Transform>().Select(t => t.name));
	}

	[Fact]
	public void TransformAndRigidbodyExtensionsApplyAndCompareProxies()
	{
		Transform target = new GameObject("Target").transform;
		target.position = new Vector3(1f, 2f, 3f);
		target.rotation = Quaternion.Euler(0f, 90f, 0f);
		target.localScale = new Vector3(2f, 2f, 2f);
		Transform holder = new GameObject("Holder").transform;
		holder.position = new Vector3(5f, 0f, 0f);
		holder.localScale = new Vector3(3f, 3f, 3f);
		Transform subject = new GameObject("Subject").transform;
		// SetParent with false keeps local values, so the subject sits under a holder at x 5
		// scaled by 3.
		subject.SetParent(holder, false);

		Assert.False(subject.Matches(target));
		// Set without a parent detaches the subject and copies the target's values.
		subject.Set(new TransformProxy(target));
		Assert.Null(subject.parent);
		Assert.True(subject.Matches(target));
		// With holder as parent, world position and rotation still equal the target's, while the
		// local scale is the target's local scale of 2, which makes a world scale of 6 under the
		// holder's 3.
		subject.Set(new TransformProxy(target), holder);
		Assert.Same(holder, subject.parent);
		Assert.True(subject.position == target.position && subject.rotation == target.rotation);
		Assert.Equal(target.localScale, subject.localScale);

		Rigidbody a = new GameObject("A").AddComponent<Rigidbody>();
		Rigidbody b = new GameObject("B").AddComponent<Rigidbody>();
		// Mass, drag and gravity are moved off their defaults so that Matches fails before Set.
		a.mass = 3f;
		a.drag = 0.5f;
		a.useGravity = false;
		Assert.False(b.Matches(a));
		b.Set(new RigidbodyProxy(a));
		Assert.True(b.Matches(a));
	}

	/// <summary>
	/// Returns T from the first child of the named group object; GameObject.Find gives null when no
	/// such object exists, and the call then throws.
	/// </summary>
	static T First<T>(string group) where T : Component
	{
		return GameObject.Find(group).transform.GetChild(0).GetComponent<T>();
	}

	[Fact]
	public void LevelIsCollectedToJsonAndRebuiltInAnEmptySceneWithItsEnemyManager()
	{
		JsonScene.Locator();
		Material camo = JsonScene.Material("Camo");
		GameObject soldier = JsonScene.Prefab("Soldier", camo, JsonScene.Enemy);
		// The prefab and its instance are both tagged Enemy.
		soldier.tag = "Enemy";
		JsonScene.Place(soldier, new Vector3(3f, 0f, 4f), "Enemy").GetComponent<Enemy>().walk = 2.5f;
		JsonScene.Placed<HealthPickup>("HealthPack").healthToAdd = 40f;
		JsonScene.Placed<WeaponPickupC17>("Shotgun", typeof(BoxCollider)).weaponID = WeaponID.Shotgun;
		JsonScene.Placed<AmmoPickupC17>("AmmoBox", typeof(BoxCollider)).ammoToAdd = 30;
		JsonScene.Placed<ExplosiveObject>("Barrel", typeof(MeshCollider)).radius = 9f;
		JsonScene.Place(JsonScene.Prefab("SpiderBot", null, JsonScene.SpiderBot), new Vector3(-2f, 0f, 0f));
		JsonScene.Placed<RemoveBody>("Body").bodyStayTime = 12f;
		// The player's weapon holder is added to the instance after placing, so it is not part of
		// the player prefab.
		GameObject player = JsonScene.Place(JsonScene.Prefab("FPS Player", null, typeof(CharacterController)), new Vector3(7f, 1f, 7f));
		GameObject weapons = Scenes.Create("FPS Weapons", player.transform);
		weapons.AddComponent<PlayerWeapons>();
		weapons.SetActive(true);

		LevelProxy level = new LevelProxy(1);
		level.CollectData();
		// The level is kept as pretty-printed JSON text, because the Reset below destroys every
		// scene object the proxy came from.
		string json = JsonMapper.ToJson(level, JsonOptions.UseTypeHinting | JsonOptions.PrettyPrint);
		Texture2D title = new Texture2D(1, 1) { name = "Title" };
		GameProxy game = new GameProxy { levels = new[] { level }, title = new AssetReference(title), prefabs = new GameObjectProxyGroup(new[] { soldier }) };
		// The expected references follow the fields levels, title and prefabs in that order, and
		// camo appears twice, once for the level's soldier and once for the prefab group, so
		// repeats are kept.
		Assert.Equal(new[] { new AssetReference(camo), new AssetReference(title), new AssetReference(camo) }, game.GetAllAssetReferences());

		EngineHost.Reset();
		// The rebuilt scene starts with only a Locator, as the first scene did.
		JsonScene.Locator();
		JsonMapper.ToObject<LevelProxy>(json, JsonOptions.UseTypeHinting).AddDataToScene();

		EnemyManager manager = GameObject.Find("Enemies").GetComponent<EnemyManager>();
		// The soldier and the spider bot are both grouped under "Enemies", in that order, but only
		// the soldier is in Enemies, since the SpiderBot layout has no Enemy component.
		Assert.Equal(new[] { "Soldier", "SpiderBot" }, manager.transform.Cast<Transform>().Select(t => t.name));
		Enemy enemy = Assert.Single(manager.Enemies);
		Assert.Equal(2.5f, enemy.walk);
		Assert.Equal(new Vector3(3f, 0f, 4f), enemy.transform.position);
		Assert.Equal(40f, First<HealthPickup>("Health Pickups").healthToAdd);
		Assert.Equal(WeaponID.Shotgun, First<WeaponPickupC17>("Weapon Pickups").weaponID);
		Assert.Equal(30, First<AmmoPickupC17>("Ammo Pickups").ammoToAdd);
		Assert.Equal(9f, First<ExplosiveObject>("Barrels").radius);
		Assert.Equal(12f, First<RemoveBody>("Ragdolls").bodyStayTime);
		Assert.Equal(new Vector3(7f, 1f, 7f), GameObject.Find("FPS Player").transform.position);
	}

	// Records an object made from the prefab at its old layout, saves the prefab's new layout at the same path,
	// and places the record: the placed object has the new layout.
	static GameObject Upgrade(string name, Type[] oldLayout, Type[] newLayout, Action<GameObject> set, Action<GameObjectProxy> record = null)
	{
		// The old object is recorded at (2, 0, 5), so the positions asserted by callers can be
		// compared against it.
		GameObject old = JsonScene.Place(JsonScene.Prefab(name, null, oldLayout), new Vector3(2f, 0f, 5f));
		set(old);
		GameObjectProxy proxy = new GameObjectProxy(old);
		if (record != null)
			record(proxy);
		// When newLayout is given, a new prefab is saved at the same asset path, so the record's
		// prefab details lead to the new layout; null keeps the old prefab.
		if (newLayout != null)
			JsonScene.Prefab(name, null, newLayout);
		Transform level = new GameObject("Level").transform;
		// The proxy goes through JSON before placing, so that any edits made by record must
		// survive serialization.
		Assert.True(JsonScene.RoundTrip(proxy).PlaceInScene(level));
		GameObject placed = level.GetChild(0).gameObject;
		Assert.Equal(name, placed.name);
		return placed;
	}

	[Fact]
	public void OldLayoutsAreRecognisedAndUpgradedToTheirPrefabsLayout()
	{
		JsonScene.Locator();
		GameObjectIdentifier identifier = new GameObjectIdentifier();
		// Identify accepts both a live object and a captured GameObjectProxy, as the spider line
		// shows.
		Assert.Equal(RecognizedType.C10Enemy, identifier.Identify(JsonScene.Object("Npc", null, JsonScene.OldNpc)));
		Assert.Equal(RecognizedType.C18Enemy, identifier.Identify(JsonScene.Object("Soldier", null, JsonScene.Enemy)));
		Assert.Equal(RecognizedType.C18_1SpiderBot, identifier.Identify(new GameObjectProxy(JsonScene.Object("Spider", null, JsonScene.SpiderBot))));
		Assert.Equal(RecognizedType.C10Ragdoll, identifier.Identify(JsonScene.Object("Body", null, typeof(RemoveBody))));
		Assert.Equal(RecognizedType.Unrecognized, identifier.Identify(JsonScene.Object("Spinner", null, typeof(Spin))));

		Type[] weapon = { typeof(BoxCollider), typeof(Rigidbody), typeof(WeaponPickupC17) };
		// The new weapon layout only adds Spin at the end of the old one.
		GameObject shotgun = Upgrade("Shotgun", weapon, weapon.Append(typeof(Spin)).ToArray(), go => go.GetComponent<WeaponPickupC17>().weaponID = WeaponID.Shotgun);
		Assert.Equal(RecognizedType.C18WeaponPickup, identifier.Identify(shotgun));
		Assert.Equal(WeaponID.Shotgun, shotgun.GetComponent<WeaponPickupC17>().weaponID);
		// The recognised weapon pickup is placed one unit higher on y than the recorded 0, while
		// the ammo box below keeps its recorded position.
		Assert.Equal(new Vector3(2f, 1f, 5f), shotgun.transform.position);
		shotgun.GetComponent<Spin>().speed = 90f;
		// Turning the upgraded pickup shows that the Spin added by the new prefab is live, not
		// just present.
		EngineHost.RunFrames(30);
		Assert.Equal(90f, shotgun.transform.eulerAngles.y, 0.01f);

		Type[] ammo = { typeof(BoxCollider), typeof(Rigidbody), typeof(AmmoPickupC17) };
		// The old ammo layout also had a MeshFilter and MeshRenderer, and the new layout drops
		// them.
		GameObject box = Upgrade("AmmoBox", ammo.Concat(new[] { typeof(MeshFilter), typeof(MeshRenderer) }).ToArray(), ammo, go =>
		{
			go.GetComponent<AmmoPickupC17>().weaponID = WeaponID.M4;
			go.GetComponent<AmmoPickupC17>().ammoToAdd = 30;
		});
		Assert.Equal(RecognizedType.C20AmmoPickup, identifier.Identify(box));
		Assert.Equal(WeaponID.M4, box.GetComponent<AmmoPickupC17>().weaponID);
		Assert.Equal(30, box.GetComponent<AmmoPickupC17>().ammoToAdd);
		Assert.Equal(new Vector3(2f, 0f, 5f), box.transform.position);

		// Recorded before NavMeshAgent moved into UnityEngine.AI, when it was named "NavMeshAgent".
		GameObject soldier = Upgrade("Soldier", JsonScene.Enemy, null, go => go.GetComponent<Enemy>().run = 7f,
			proxy => proxy.components[1] = new ComponentDetails(new NavMeshAgentProxy()));
		// run survives even though the record's NavMeshAgent entry was swapped for a default
		// proxy.
		Assert.Equal(7f, soldier.GetComponent<Enemy>().run);
		// Index 4 is the NavMeshAgent here: SpiderBot lists it fourth, at index 3, and Transform
		// at index 0 moves it to 4, just as index 1 above is the soldier's agent at Enemy index 0.
		GameObject spider = Upgrade("SpiderBot", JsonScene.SpiderBot, null, go => { },
			proxy => proxy.components[4] = new ComponentDetails(new NavMeshAgentProxy()));
		Assert.Equal(new Vector3(2f, 0f, 5f), spider.transform.position);
	}

	[Fact]
	public void InspectorViewersShowAHordeAsJsonAndAnObjectsIdentity()
	{
		GameObject[] horde = { JsonScene.Object("Soldier", null, JsonScene.Enemy), JsonScene.Object("Spider", null, JsonScene.SpiderBot) };
		ShowEnemyHordeAsJson hordeViewer = JsonScene.Object("Viewer", null, typeof(ShowEnemyHordeAsJson)).GetComponent<ShowEnemyHordeAsJson>();
		hordeViewer.enemies = horde;
		hordeViewer.refresh = true;
		// OnValidate is sent as a message, so the viewers run the same way the editor would call
		// them.
		hordeViewer.gameObject.SendMessage("OnValidate");
		// The viewer clears refresh once it has produced the result; the newline shows the JSON is
		// pretty-printed, and it must still parse back to an equal group.
		Assert.False(hordeViewer.refresh);
		Assert.Contains("\n", hordeViewer.result);
		Assert.Equal(new GameObjectProxyGroup(horde), JsonMapper.ToObject<GameObjectProxyGroup>(hordeViewer.result, JsonOptions.UseTypeHinting));

		ShowIdentityOfGameObject identity = JsonScene.Object("Identity", null, typeof(ShowIdentityOfGameObject)).GetComponent<ShowIdentityOfGameObject>();
		identity.target = JsonScene.Object("Shotgun", null, typeof(BoxCollider), typeof(Rigidbody), typeof(WeaponPickupC17), typeof(Spin));
		identity.gameObject.SendMessage("OnValidate");
		Assert.Equal(RecognizedType.C18WeaponPickup, identity.type);
		// The names come in component order, Transform first, joined by newlines.
		Assert.Equal("Transform\nBoxCollider\nRigidbody\nWeaponPickupC17\nSpin", identity.components);

		ShowAssetReferenceAsJson reference = JsonScene.Object("Reference", null, typeof(ShowAssetReferenceAsJson)).GetComponent<ShowAssetReferenceAsJson>();
		reference.source = JsonScene.Material("Camo");
		reference.gameObject.SendMessage("OnValidate");
		// For a Material source the viewer reports this fixed text.
		Assert.Equal(":-(", reference.jsonText);
	}

	/// <summary>
	/// An active object named after the test, holding only T.
	/// </summary>
	static T Test<T>(string name) where T : Component
	{
		return JsonScene.Object(name, null, typeof(T)).GetComponent<T>();
	}

	[Fact]
	public void InGameIntegrationTestsAllReportPass()
	{
		JsonScene.Locator();
		// results is shared static state, so it is cleared here to make the count at the end
		// reflect this test alone.
		IntegrationTest.results.Clear();

		GameObject crate = JsonScene.Object("Crate", null, typeof(BoxCollider), typeof(HealthPickup));
		crate.transform.position = new Vector3(1f, 2f, 3f);
		crate.GetComponent<HealthPickup>().healthToAdd = 40f;
		CopyGameObjectUsingJSON copy = Test<CopyGameObjectUsingJSON>("CopyGameObjectUsingJSON");
		copy.subject = crate;
		copy.target = JsonScene.Object("Target", null, typeof(BoxCollider), typeof(HealthPickup));

		MatchTransforms match = Test<MatchTransforms>("MatchTransforms");
		match.subject = new GameObject("Subject").transform;
		match.target = new GameObject("Target").transform;
		match.target.position = new Vector3(-1f, 0.5f, 8f);
		match.target.rotation = Quaternion.Euler(0f, 45f, 0f);

		GameObject cube = JsonScene.Object("Cube", null, typeof(BoxCollider), typeof(ComponentWithPrivateProperties));
		cube.transform.position = new Vector3(1f, 2f, 3f);
		cube.GetComponent<BoxCollider>().isTrigger = true;
		cube.GetComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
		ComponentWithPrivateProperties privates = cube.GetComponent<ComponentWithPrivateProperties>();
		privates.publicVar = 1;
		// Scenes.Set writes the non-public members by name.
		Scenes.Set(privates, "protectedVar", 2.5f);
		Scenes.Set(privates, "privateVar", "three");
		SerializeGameObject serializeCube = Test<SerializeGameObject>("SerializeGameObject");
		serializeCube.testObject = cube;
		// The expected text lists the components in their order on the cube, and the prefab
		// details are empty because the cube was not made from a prefab.
		serializeCube.desiredResult = @"{""name"":""Cube"",""components"":[{""name"":""Transform"",""ignored"":false,""proxy"":{""$type"":""TransformProxy"",""position"":{""x"":1,""y"":2,""z"":3},""rotation"":{""x"":0,""y"":0,""z"":0,""w"":1},""scale"":{""x"":1,""y"":1,""z"":1}}},{""name"":""BoxCollider"",""ignored"":false,""proxy"":{""$type"":""BoxColliderProxy"",""isTrigger"":true,""center"":{""x"":0,""y"":0,""z"":0},""size"":{""x"":2,""y"":2,""z"":2}}},{""name"":""ComponentWithPrivateProperties"",""ignored"":false,""proxy"":{""$type"":""ComponentWithPrivatePropertiesProxy"",""publicVar"":1,""protectedVar"":2.5,""privateVar"":""three""}}],""prefabDetails"":{""hasPrefab"":false,""guid"":"""",""assetPath"":""""}}";

		SerializeTransform serializeTransform = Test<SerializeTransform>("SerializeTransform");
		serializeTransform.testObject = new GameObject("Turned").transform;
		serializeTransform.testObject.position = new Vector3(4f, 5f, 6f);
		serializeTransform.testObject.rotation = Quaternion.Euler(0f, 90f, 0f);
		// Euler(0, 90, 0) is the quaternion (0, sin 45°, 0, cos 45°), which is written as
		// 0.7071068 twice.
		serializeTransform.desiredResult = @"{""position"":{""x"":4,""y"":5,""z"":6},""rotation"":{""x"":0,""y"":0.7071068,""z"":0,""w"":0.7071068},""scale"":{""x"":1,""y"":1,""z"":1}}";

		TestCloneComponentWithPropertiesProxy cloneProperties = Test<TestCloneComponentWithPropertiesProxy>("TestCloneComponentWithPropertiesProxy");
		cloneProperties.sourceObject = JsonScene.Object("Source", null, typeof(ComponentWithProperties));
		cloneProperties.sourceObject.GetComponent<ComponentWithProperties>().aBool = true;
		cloneProperties.sourceObject.GetComponent<ComponentWithProperties>().anInt = 7;
		cloneProperties.destinationObject = JsonScene.Object("Destination", null, typeof(ComponentWithProperties));
		cloneProperties.componentName = "ComponentWithProperties";

		TestCloneGenericComponent cloneGeneric = Test<TestCloneGenericComponent>("TestCloneGenericComponent");
		cloneGeneric.sourceObject = JsonScene.Object("Source", null, typeof(ComponentWithComplexProperties));
		ComponentWithComplexProperties complex = cloneGeneric.sourceObject.GetComponent<ComponentWithComplexProperties>();
		complex.age = 30;
		complex.phoneNumbers = new[] { "555-0100", "555-0199" };
		complex.country = Country.Norway;
		complex.vectors = new AdditionalData { v2 = Vector2.one, v3 = Vector3.up, v4 = new Vector4(1f, 2f, 3f, 4f) };
		complex.time = 12.5;
		complex.stamp = new DateTime(2017, 6, 1, 8, 30, 0);
		cloneGeneric.destinationObject = JsonScene.Object("Destination", null, typeof(ComponentWithComplexProperties));
		cloneGeneric.componentName = "ComponentWithComplexProperties";

		TestConvertingC10EnemyToC16Enemy convert = Test<TestConvertingC10EnemyToC16Enemy>("TestConvertingC10EnemyToC16Enemy");
		// The expected C16 object mirrors the old NPC's values: walk and run from the AI speeds,
		// health and MaxHealth from hitPoints, weapon range and maxBullets from the attack's range
		// and bulletsPerClip, and the same volume.
		GameObject npc = convert.c10enemy = JsonScene.Object("Npc", JsonScene.Material("Soldier"), JsonScene.OldNpc);
		npc.transform.position = new Vector3(1f, 0f, 2f);
		npc.GetComponent<AI>().walkSpeed = 2f;
		npc.GetComponent<AI>().runSpeed = 8f;
		npc.GetComponent<CharacterDamage>().hitPoints = 150f;
		npc.GetComponent<NPCAttack>().range = 50f;
		npc.GetComponent<NPCAttack>().bulletsPerClip = 20;
		npc.GetComponent<AudioSource>().volume = 0.5f;
		// The host wears the "Zombie" material, while the expected object wears "Soldier" like the
		// NPC, so the conversion must carry the NPC's skin over.
		convert.c16host = JsonScene.Object("Host", JsonScene.Material("Zombie"), JsonScene.Enemy);
		GameObject expected = convert.c16expected = JsonScene.Object("Expected", JsonScene.Material("Soldier"), JsonScene.Enemy);
		expected.transform.position = new Vector3(1f, 0f, 2f);
		expected.GetComponent<Enemy>().walk = 2f;
		expected.GetComponent<Enemy>().run = 8f;
		Scenes.Set(expected.GetComponent<Stats>(), "health", 150f);
		expected.GetComponent<Stats>().MaxHealth = 150f;
		Scenes.Set(expected.GetComponent<EnemyWeapon>(), "properties", new BaseEnemyWeapon.Properties { range = 50f, maxBullets = 20 });
		expected.GetComponent<AudioSource>().volume = 0.5f;

		TestGetComponentNames names = Test<TestGetComponentNames>("TestGetComponentNames");
		names.subject = JsonScene.Object("Subject", null, typeof(Rigidbody), typeof(HypotheticalComponentA), typeof(HypotheticalComponentB));
		names.expectedComponentNames = new[] { "Transform", "Rigidbody", "HypotheticalComponentA", "HypotheticalComponentB" };

		TestIdentityOfGameObject identity = Test<TestIdentityOfGameObject>("TestIdentityOfGameObject");
		identity.target = JsonScene.Object("Spider", null, JsonScene.SpiderBot);
		identity.expectedType = RecognizedType.C18_1SpiderBot;

		TestPastingGameObject compatible = Test<TestPastingGameObject>("TestPastingGameObject");
		compatible.objectToCopy = JsonScene.Object("A", null, typeof(HypotheticalComponentA));
		compatible.objectToPasteOnto = JsonScene.Object("A2", null, typeof(HypotheticalComponentA));
		compatible.shouldBeCompatible = true;
		// Both pasting tests copy the same object; the incompatible one leaves shouldBeCompatible
		// at its default and pastes onto an object with a different component.
		TestPastingGameObject incompatible = Test<TestPastingGameObject>("TestPastingGameObject");
		incompatible.objectToCopy = compatible.objectToCopy;
		incompatible.objectToPasteOnto = JsonScene.Object("B", null, typeof(HypotheticalComponentB));

		ShowEnemyHordeAsJson viewer = Test<ShowEnemyHordeAsJson>("ShowEnemyHordeAsJson");
		viewer.enemies = new[] { JsonScene.Object("Soldier", JsonScene.Material("Camo"), JsonScene.Enemy), JsonScene.Object("Spider", null, JsonScene.SpiderBot) };
		// OnValidate is called directly here so that the viewer's result exists before the group
		// test reads it as its desired text.
		viewer.OnValidate();
		TestSerializeEnemyGroupProxy group = Test<TestSerializeEnemyGroupProxy>("TestSerializeEnemyGroupProxy");
		group.enemies = viewer.enemies;
		group.desiredResult = viewer.result;

		GetPrefabInfo prefabInfo = Test<GetPrefabInfo>("GetPrefabInfo");
		prefabInfo.subject = JsonScene.Place(JsonScene.Prefab("Crate", null, typeof(BoxCollider)), Vector3.zero);
		prefabInfo.expectedDetails = new PrefabDetails { hasPrefab = true, assetPath = "Assets/Prefabs/Crate.prefab", guid = AssetDatabase.AssetPathToGUID("Assets/Prefabs/Crate.prefab") };

		// One frame lets each test component run and record its result.
		EngineHost.RunFrames(1);

		// Twelve test components are set up and TestPastingGameObject is used twice, which gives
		// 13; the viewer at 513 only produces text and adds no result.
		Assert.Equal(13, IntegrationTest.results.Count);
		foreach (IntegrationTest.Result result in IntegrationTest.results)
			Assert.True(result.state == TestResultState.Success, result.name + ": " + result.message);
	}
}
