// Stand-in for the Unity engine's Instantiate: copies an object tree with its components' serialized
// fields, pointing references inside the copy into the copy, then wakes the new objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = (Object)CopyValue(original, original.GetType(), new Dictionary<object, object>(), true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject root = CopyTree(source, map);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map.ToArray())
			{
				if (pair.Key is Component c)
					CopyFields(c, (Component)pair.Value, map);
			}
			if (parent != null)
				root.transform.SetParent(parent, position.HasValue);
			if (position.HasValue)
				root.transform.position = position.Value;
			if (rotation.HasValue)
				root.transform.rotation = rotation.Value;
			if (root.activeInHierarchy)
				Engine.ActivationChanged(root, true);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name, true);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.m_ActiveSelf = source.m_ActiveSelf;
			map[source] = copy;
			foreach (Component c in source.m_Components)
			{
				Component cc = copy.AddComponentInternal(c.GetType(), false);
				map[c] = cc;
				if (c is Transform t)
				{
					cc.transform.localPosition = t.localPosition;
					cc.transform.localRotation = t.localRotation;
					cc.transform.localScale = t.localScale;
				}
			}
			foreach (Transform child in source.transform.m_Children)
				CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}

		static bool IsEngineType(Type t)
		{
			return t.Assembly == typeof(Object).Assembly;
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Transform) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized;
					if (f.IsInitOnly && !IsEngineType(t) || !serialized && !IsEngineType(t))
						continue;
					f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map, false));
				}
			}
			if (source is Behaviour b)
				((Behaviour)target).m_Enabled = b.m_Enabled;
		}

		// References to objects inside the copy are remapped, lists and serializable classes are copied,
		// everything else is shared.
		static object CopyValue(object value, Type type, Dictionary<object, object> map, bool force)
		{
			// Delegates are shared with the original here; Unity's serializer does not copy plain
			// delegate fields.
			if (value == null || value is string || type.IsPrimitive || type.IsEnum || value is Delegate)
				return value;
			if (map.TryGetValue(value, out object mapped))
				return mapped;
			if (value is Object && !force)
				return value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), array.GetType().GetElementType(), map, false), i);
				return copy;
			}
			Type vt = value.GetType();
			if (value is IList list && vt.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(vt);
				foreach (object item in list)
					copy.Add(CopyValue(item, vt.GetGenericArguments()[0], map, false));
				return copy;
			}
			// Dictionaries are copied here, with keys shared and values copied, though Unity's
			// serializer skips Dictionary fields altogether.
			if (value is IDictionary dict)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(vt);
				foreach (DictionaryEntry e in dict)
					copy[e.Key] = CopyValue(e.Value, typeof(object), map, false);
				return copy;
			}
			// An object of a class not marked Serializable stays shared with the original; Unity's
			// serializer does not carry such a field into the copy.
			if (!force && !vt.IsValueType && !vt.IsSerializable)
				return value;
			object clone = vt.IsValueType ? value : Activator.CreateInstance(vt, true);
			if (force && value is Object)
				map[value] = clone;
			CopyFields(value, clone, map);
			return clone;
		}
	}
}
