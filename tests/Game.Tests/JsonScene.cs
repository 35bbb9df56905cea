// The JSON tools' scene objects: the Locator, prefabs in the editor's asset registry and their instances,
// objects with given components, and proxies filled with distinct values.
using System;
using System.Linq;
using System.Reflection;
using LitJson;
using UnityEditor;
using UnityEngine;
using UnityEngine.AI;
using Object = UnityEngine.Object;

public static class JsonScene
{
	public static readonly Type[] Enemy = { typeof(NavMeshAgent), typeof(BoxCollider), typeof(Enemy), typeof(EnemyStateMachine), typeof(EnemyWeapon), typeof(Stats), typeof(AudioSource), typeof(Rigidbody) };
	public static readonly Type[] SpiderBot = { typeof(Animator), typeof(Rigidbody), typeof(BoxCollider), typeof(NavMeshAgent), typeof(SpiderbotController), typeof(ExplosiveObject), typeof(Stats), typeof(AudioSource) };
	public static readonly Type[] OldNpc = { typeof(CharacterController), typeof(AI), typeof(CharacterDamage), typeof(NPCAttack), typeof(AudioSource) };

	public static void Locator()
	{
		Scenes.Create("Locator").AddComponent<Locator>().gameObject.SetActive(true);
	}

	public static Material Material(string name)
	{
		return new Material(Shader.Find("Standard")) { name = name };
	}

	// An active object with these components after its Transform, and a "Body" child wearing skin when one is given.
	public static GameObject Object(string name, Material skin, params Type[] types)
	{
		GameObject go = Build(name, null, skin, types);
		go.SetActive(true);
		return go;
	}

	// A prefab asset at Assets/Prefabs/<name>.prefab, built under an inactive holder so that nothing wakes.
	public static GameObject Prefab(string name, Material skin, params Type[] types)
	{
		GameObject holder = Scenes.Create("Prefabs");
		GameObject source = Build(name, holder.transform, skin, types);
		source.SetActive(true);
		GameObject prefab = PrefabUtility.CreatePrefab("Assets/Prefabs/" + name + ".prefab", source);
		UnityEngine.Object.DestroyImmediate(holder);
		return prefab;
	}

	static GameObject Build(string name, Transform parent, Material skin, Type[] types)
	{
		GameObject go = Scenes.Create(name, parent);
		foreach (Type t in types)
			go.AddComponent(t);
		if (skin != null)
		{
			GameObject body = Scenes.Create("Body", go.transform);
			body.AddComponent<MeshRenderer>().sharedMaterial = skin;
			body.SetActive(true);
		}
		return go;
	}

	public static GameObject Place(GameObject prefab, Vector3 position, string tag = "Untagged")
	{
		GameObject go = (GameObject)PrefabUtility.InstantiatePrefab(prefab);
		go.transform.position = position;
		go.tag = tag;
		return go;
	}

	// The component T of an instance of a new prefab holding these components and T.
	public static T Placed<T>(string name, params Type[] others) where T : Component
	{
		return Place(Prefab(name, null, others.Append(typeof(T)).ToArray()), Vector3.one).GetComponent<T>();
	}

	public static T RoundTrip<T>(T value)
	{
		return JsonMapper.ToObject<T>(JsonMapper.ToJson(value, JsonOptions.UseTypeHinting), JsonOptions.UseTypeHinting);
	}

	public static string Json(object value)
	{
		return JsonMapper.ToJson(value, JsonOptions.UseTypeHinting);
	}

	// A proxy with distinct values: numbers counted up, flags flipped, second enum values, and references to
	// the prefab (or its Transform) where the component's field of that name wants one, else to skin.
	public static ComponentProxy Filled(Type proxyType, Type componentType, GameObject prefab, Material skin)
	{
		object proxy = Activator.CreateInstance(proxyType);
		float seed = 0f;
		Fill(proxy, componentType, prefab, skin, ref seed);
		return (ComponentProxy)proxy;
	}

	static void Fill(object target, Type componentType, GameObject prefab, Material skin, ref float seed)
	{
		foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			object current = f.GetValue(target);
			seed += 1f;
			object value;
			if (t == typeof(float))
				value = seed + 0.25f;
			else if (t == typeof(double))
				value = seed + 0.5;
			else if (t == typeof(int))
				value = (int)seed;
			else if (t == typeof(bool))
				value = !(bool)current;
			else if (t.IsEnum)
				value = Enum.GetValues(t).GetValue(1);
			else if (t == typeof(Vector3))
				value = new Vector3(seed, -seed, 0.5f);
			else if (t == typeof(Quaternion))
				value = Quaternion.Euler(10f, seed, 30f);
			else if (t == typeof(Mesh))
				value = new Mesh { name = "Mesh" + seed };
			else if (t == typeof(AssetReference))
			{
				FieldInfo wanted = componentType.GetField(f.Name);
				value = new AssetReference(wanted == null ? skin : wanted.FieldType == typeof(Transform) ? (Object)prefab.transform : prefab);
			}
			else
			{
				value = current ?? Activator.CreateInstance(t);
				Fill(value, componentType, prefab, skin, ref seed);
			}
			f.SetValue(target, value);
		}
	}
}
