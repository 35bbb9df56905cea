// Stand-in for the Unity editor's AssetDatabase: a plain registry of the project's assets, known by path and guid.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor
{
	public static class AssetDatabase
	{
		static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
		static readonly Dictionary<string, string> s_Guids = new Dictionary<string, string>();

		// Stores asset at path; a path keeps its guid when its asset is replaced. An asset is not part of any scene.
		public static void CreateAsset(Object asset, string path)
		{
			if (!s_Guids.ContainsKey(path))
				s_Guids[path] = Guid.NewGuid().ToString("N");
			s_Assets[path] = asset;
			GameObject go = asset as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
					Engine.Objects.Remove(t.gameObject);
			}
		}

		public static string GetAssetPath(Object asset)
		{
			GameObject go = asset is Component ? ((Component)asset).gameObject : asset as GameObject;
			foreach (KeyValuePair<string, Object> pair in s_Assets)
			{
				if (pair.Value == asset || go != null && pair.Value == go.transform.root.gameObject)
					return pair.Key;
			}
			return string.Empty;
		}

		public static string AssetPathToGUID(string path)
		{
			string guid;
			return path != null && s_Guids.TryGetValue(path, out guid) ? guid : string.Empty;
		}

		public static string GUIDToAssetPath(string guid)
		{
			foreach (KeyValuePair<string, string> pair in s_Guids)
			{
				if (pair.Value == guid)
					return pair.Key;
			}
			return string.Empty;
		}

		// The asset at path, or its component of type T when the asset is a GameObject.
		public static T LoadAssetAtPath<T>(string path) where T : Object
		{
			Object asset;
			if (path == null || !s_Assets.TryGetValue(path, out asset) || asset == null)
				return null;
			GameObject go = asset as GameObject;
			if (go != null && typeof(Component).IsAssignableFrom(typeof(T)))
				return (T)(object)go.GetComponent(typeof(T));
			return asset as T;
		}
	}
}
