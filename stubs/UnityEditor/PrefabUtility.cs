// Stand-in for the Unity editor's PrefabUtility: prefab assets in the AssetDatabase stand-in, and which prefab a scene object was made from.
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace UnityEditor
{
	public static class PrefabUtility
	{
		static readonly ConditionalWeakTable<Object, Object> s_Parents = new ConditionalWeakTable<Object, Object>();

		// Saves a copy of go as the prefab asset at path, named after the file; the copy wakes nothing.
		public static GameObject CreatePrefab(string path, GameObject go)
		{
			bool active = go.m_ActiveSelf;
			go.m_ActiveSelf = false;
			GameObject prefab = Object.Instantiate(go);
			go.m_ActiveSelf = active;
			prefab.m_ActiveSelf = active;
			prefab.name = Path.GetFileNameWithoutExtension(path);
			AssetDatabase.CreateAsset(prefab, path);
			return prefab;
		}

		// Places an instance of the prefab in the open scene, linked to the prefab.
		public static Object InstantiatePrefab(Object prefab)
		{
			Object instance = Object.Instantiate(prefab);
			instance.name = prefab.name;
			s_Parents.AddOrUpdate(instance, prefab);
			return instance;
		}

		// The prefab asset that source was instantiated from, or null.
		public static Object GetPrefabParent(Object source)
		{
			Object prefab;
			return source != null && s_Parents.TryGetValue(source, out prefab) ? prefab : null;
		}
	}
}
