/*
 * The JSON level tool's handle to a project asset (prefab, material, transform): it keeps the
 * asset's type and name, and finds the asset again in a registry of every asset referenced while
 * the game runs.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

[Serializable]
public class AssetReference
{
	private static readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();

	public string type;
	public string name;

	public AssetReference()
	{
	}

	public AssetReference(Object asset)
	{
		if (asset == null)
			return;

		type = asset.GetType().Name;
		name = asset.name;
		m_Assets[Key] = asset;
	}

	private string Key
	{
		get { return type + "/" + name; }
	}

	public T As<T>() where T : Object
	{
		Object asset;
		if (IsNullAssetReference() || !m_Assets.TryGetValue(Key, out asset) || asset == null)
			return null;

		return asset as T;
	}

	public bool IsNullAssetReference()
	{
		return string.IsNullOrEmpty(type);
	}

	public bool Equals(AssetReference other)
	{
		if (ReferenceEquals(null, other))
			return false;

		return type == other.type && name == other.name;
	}

	public override bool Equals(object obj)
	{
		return Equals(obj as AssetReference);
	}

	public override int GetHashCode()
	{
		return Key.GetHashCode();
	}
}
