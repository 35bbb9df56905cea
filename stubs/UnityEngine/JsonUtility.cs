// Stand-in for the Unity engine's JsonUtility: public and [SerializeField] fields to and from JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	/// <summary>
	/// FromJson for a type deriving from UnityEngine.Object returns null here, at the target ==
	/// null check. Unity instead throws an ArgumentException for such types and requires
	/// FromJsonOverwrite.
	/// </summary>
	public static class JsonUtility
	{
		public static string ToJson(object obj, bool prettyPrint = false)
		{
			return Write(obj, obj.GetType()).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
		}

		public static T FromJson<T>(string json)
		{
			return (T)Read(JsonNode.Parse(json), typeof(T), null);
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			Read(JsonNode.Parse(json), objectToOverwrite.GetType(), objectToOverwrite);
		}

		// The fields Unity serialises: public or [SerializeField], not static, const or [NonSerialized].
		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ScriptableObject) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && !f.IsInitOnly)
						yield return f;
				}
			}
		}

		static JsonNode Write(object value, Type type)
		{
			// A null nested serializable class, array or list is written as JSON null here.
			// Unity's serializer has no null for these and writes a default-filled object or an
			// empty array instead.
			if (value == null || value is Object)
				return null;
			if (type.IsEnum)
				return JsonValue.Create(Convert.ToInt32(value));
			if (value is string || type.IsPrimitive)
				return JsonValue.Create(value);
			if (value is IList list)
			{
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				return new JsonArray(list.Cast<object>().Select(v => Write(v, element)).ToArray());
			}
			JsonObject obj = new JsonObject();
			foreach (FieldInfo f in SerializedFields(type))
				obj[f.Name] = Write(f.GetValue(value), f.FieldType);
			return obj;
		}

		static object Read(JsonNode node, Type type, object target)
		{
			if (node == null)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsEnum)
				return node.GetValueKind() == JsonValueKind.String ? Enum.Parse(type, (string)node) : Enum.ToObject(type, (int)node);
			if (type == typeof(string) || type.IsPrimitive)
				return node.Deserialize(type);
			if (typeof(Object).IsAssignableFrom(type) && target == null)
				return null;
			if (typeof(IList).IsAssignableFrom(type))
			{
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				object[] items = node.AsArray().Select(n => Read(n, element, null)).ToArray();
				IList result = type.IsArray ? Array.CreateInstance(element, items.Length) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < items.Length; i++)
				{
					if (type.IsArray)
						result[i] = items[i];
					else
						result.Add(items[i]);
				}
				return result;
			}
			object obj = target ?? Activator.CreateInstance(type, true);
			JsonObject json = node.AsObject();
			foreach (FieldInfo f in SerializedFields(type))
			{
				if (json.ContainsKey(f.Name) && !typeof(Object).IsAssignableFrom(f.FieldType))
					f.SetValue(obj, Read(json[f.Name], f.FieldType, null));
			}
			return obj;
		}
	}
}
