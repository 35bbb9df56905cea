// The base of the test scenes that keep the parts they build by name.
using System.Collections.Generic;
using UnityEngine;

public abstract class SceneParts
{
	protected readonly Dictionary<string, Component> m_Parts = new Dictionary<string, Component>();

	public T Get<T>(string name) where T : Component
	{
		return (T)m_Parts[name];
	}

	protected T Part<T>(string name, Transform parent, bool active = true) where T : Component
	{
		GameObject go = Scenes.Create(name, parent);
		T c = go.GetComponent<T>() ?? go.AddComponent<T>();
		go.SetActive(active);
		m_Parts[name] = c;
		return c;
	}

	protected GameObject Obj(string name, Transform parent, bool active = true)
	{
		return Part<Transform>(name, parent, active).gameObject;
	}
}
