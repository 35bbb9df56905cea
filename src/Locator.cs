/*
 * Service registry on a persistent singleton. Components register in one list, and other code
 * looks them up by exact runtime type. Add appends after purging destroyed entries, while Provide
 * skips types already present or replaces them when asked. Get, Contains and IndexOf scan in list
 * order and return the first exact match, so a subclass is never found under its base type. The
 * static accessors read through the singleton instance, so it must exist before any call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// For getting component if you don't have the reference
/// </summary>
public class Locator : SingletonBehaviour<Locator>
{
	[SerializeField, ReadOnly]
	private List<MonoBehaviour> service = new List<MonoBehaviour>();

	//------------------------------------------------------------------------------------------------
	// Getters setters
	static int Count
	{
		get
		{
			return I.service.Count;
		}
	}

	//------------------------------------------------------------------------------------------------
	static List<MonoBehaviour> Service
	{
		get
		{
			return I.service;
		}
	}

	//------------------------------------------------------------------------------------------------
	// Unity functions
	void Awake()
	{
		// A second Locator destroys itself so the registry lives on one object.
		if (Exists)
		{
			Destroy(gameObject);
			return;
		}

		SetInstance();
		DontDestroyOnLoad(gameObject);
	}

	//------------------------------------------------------------------------------------------------
	public static void Provide<T>(T service, bool overwrite = false) where T : MonoBehaviour
	{
		// With overwrite, an existing entry of type T is replaced instead of being kept.
		if (overwrite)
		{
			Overwrite(service);
			return;
		}

		// Without overwrite, nothing is added if this object or any object of exact type T is
		// already registered.
		if (!Service.Contains(service))
		{
			if (!ContainsTypeOf<T>())
			{
				Service.Add(service);
			}
		}
	}

	//------------------------------------------------------------------------------------------------
	static void Overwrite<T>(T service) where T : MonoBehaviour
	{
		if (!ContainsTypeOf<T>())
		{
			Service.Add(service);
			return;
		}

		// ContainsTypeOf also counts destroyed entries, which IndexOf skips, so the index can
		// still be -1 here and then nothing is replaced.
		int index = IndexOf<T>();
		if (index == -1)
			return;

		Service[index] = service;
	}

	//------------------------------------------------------------------------------------------------
	public static bool ContainsTypeOf<T>() where T : MonoBehaviour
	{
		if (Service == null)
			return false;

		for (int i = 0; i < Service.Count; i++)
		{
			if (Service[i].GetType() == typeof(T))
				return true;
		}

		return false;
	}

	//------------------------------------------------------------------------------------------------
	public static void Add<T>(T value, bool isPermanent = false) where T : MonoBehaviour
	{
		// Comparing with null through UnityEngine.Object also catches destroyed components; i--
		// keeps the scan on the element that moved into the removed slot.
		for (int i = 0; i < Count; i++)
		{
			if (null == Service[i])
			{
				Service.RemoveAt(i);
				i--;
			}
		}

		// There is no duplicate check, so an older entry of the same type still wins in Get.
		Service.Add(value);
	}

	//------------------------------------------------------------------------------------------------
	public static bool Contains<T>() where T : MonoBehaviour
	{
		if (Service == null)
			return false;

		T t = null;
		for (int i = 0; i < Service.Count; i++)
		{
			// The cast plus the implicit bool skip null, destroyed and non-T entries before the
			// exact type check.
			t = Service[i] as T;
			if (!t)
				continue;

			if (t.GetType() == typeof(T))
			{
				return true;
			}
		}

		return false;
	}

	//------------------------------------------------------------------------------------------------
	public static int IndexOf<T>() where T : MonoBehaviour
	{
		if (Service == null)
			return -1;

		T t = null;
		for (int i = 0; i < Service.Count; i++)
		{
			t = Service[i] as T;
			if (!t)
				continue;

			if (t.GetType() == typeof(T))
			{
				return i;
			}
		}

		return -1;
	}

	//------------------------------------------------------------------------------------------------
	public static T Get<T>() where T : MonoBehaviour
	{
		if (Service == null)
			return null;

		T t = null;
		for (int i = 0; i < Count; i++)
		{
			t = Service[i] as T;
			if (!t)
				continue;

			if (t.GetType() == typeof(T))
			{
				return t;
			}
		}

		return null;
	}

	//------------------------------------------------------------------------------------------------
	public static void PrintAllServices(UnityEngine.Object requestedby)
	{
		if (Service == null)
		{
			Debug.Log("<color=cyan>I.PrintAllServices().services: EMPTY</color>\n", requestedby);
			return;
		}

		Debug.LogFormat(requestedby, "<color=cyan>I.PrintAllServices().requestedBy: {0}</color>\n", requestedby);
		for (int i = 0; i < Service.Count; i++)
		{
			// Passing each service as context lets its console entry highlight that object.
			Debug.LogFormat(Service[i], "<color=blue>I.PrintAllServices().services: {0}</color>\n", Service[i]);
		}
	}
}
