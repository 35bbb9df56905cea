// Stand-in for the game's LitJson fork's JsonMapper: a small reflection mapper over System.Text.Json with "$type" type hints (written from the game's calls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace LitJson
{
	public static class JsonMapper
	{
		private const string TypeKey = "$type";
		private const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		private class Member
		{
			public string name;
			public string original;
			public Type type;
			public MemberInfo info;

			public object Get(object target)
			{
				return info is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)info).GetValue(target);
			}

			public void Set(object target, object value)
			{
				if (info is FieldInfo f)
				{
					f.SetValue(target, value);
				}
				else
				{
					((PropertyInfo)info).SetValue(target, value);
				}
			}
		}

		public static string ToJson(object obj, JsonOptions options)
		{
			var writer = new JsonWriter { TypeHinting = (options & JsonOptions.UseTypeHinting) != 0, m_PrettyPrint = (options & JsonOptions.PrettyPrint) != 0 };
			return ToJson(obj, writer);
		}

		public static string ToJson(object obj, JsonWriter writer)
		{
			WriteValue(writer, obj, typeof(object));
			return writer.ToString();
		}

		public static T ToObject<T>(string json, JsonOptions options)
		{
			return ToObject<T>(new JsonReader(json) { TypeHinting = (options & JsonOptions.UseTypeHinting) != 0 });
		}

		public static T ToObject<T>(JsonReader reader)
		{
			using (JsonDocument doc = JsonDocument.Parse(reader.m_Json))
			{
				return (T)ReadValue(doc.RootElement, typeof(T), reader.TypeHinting);
			}
		}

		private static void WriteValue(JsonWriter w, object value, Type declared)
		{
			Utf8JsonWriter o = w.Out;
			switch (value)
			{
				case null: o.WriteNullValue(); return;
				case string s: o.WriteStringValue(s); return;
				case bool b: o.WriteBooleanValue(b); return;
				case char c: o.WriteStringValue(c.ToString()); return;
				case Enum e: o.WriteNumberValue(Convert.ToInt64(e)); return;
				case float f when float.IsFinite(f): o.WriteNumberValue(f); return;
				case float f: w.Write((double)f); return;
				case double d: w.Write(d); return;
				case decimal m: o.WriteNumberValue(m); return;
				case DateTime t: o.WriteStringValue(t); return;
			}
			Type type = value.GetType();
			Type[] args = type.GetGenericArguments();
			if (type.IsPrimitive)
			{
				o.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
			}
			else if (value is IDictionary dict)
			{
				o.WriteStartObject();
				foreach (DictionaryEntry entry in dict)
				{
					o.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
					WriteValue(w, entry.Value, args.Length == 2 ? args[1] : typeof(object));
				}
				o.WriteEndObject();
			}
			else if (value is IEnumerable list)
			{
				Type element = type.IsArray ? type.GetElementType() : args.Length == 1 ? args[0] : typeof(object);
				o.WriteStartArray();
				foreach (object item in list)
				{
					WriteValue(w, item, element);
				}
				o.WriteEndArray();
			}
			else
			{
				o.WriteStartObject();
				if (w.TypeHinting && type != (Nullable.GetUnderlyingType(declared) ?? declared))
				{
					o.WriteString(TypeKey, type.FullName);
				}
				foreach (Member m in GetMembers(type, JsonIgnoreWhen.Serializing))
				{
					o.WritePropertyName(m.name);
					WriteValue(w, m.Get(value), m.type);
				}
				o.WriteEndObject();
			}
		}

		private static object ReadValue(JsonElement e, Type type, bool hinting)
		{
			Type inner = Nullable.GetUnderlyingType(type);
			if (e.ValueKind == JsonValueKind.Null)
			{
				return type.IsValueType && inner == null ? Activator.CreateInstance(type) : null;
			}
			type = inner ?? type;
			if (type == typeof(object)) return MiniJSON.Json.ToPlain(e);
			if (type == typeof(string)) return e.GetString();
			if (type == typeof(bool)) return e.GetBoolean();
			if (type == typeof(char)) return e.GetString()[0];
			if (type == typeof(DateTime)) return e.GetDateTime();
			if (type.IsEnum)
			{
				return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.GetInt64());
			}
			if (type.IsPrimitive || type == typeof(decimal))
			{
				if (e.ValueKind == JsonValueKind.String) return Convert.ChangeType(double.Parse(e.GetString(), CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
				if (type == typeof(float)) return e.GetSingle();
				if (type == typeof(double)) return e.GetDouble();
				if (type == typeof(decimal)) return e.GetDecimal();
				return Convert.ChangeType(e.GetInt64(), type, CultureInfo.InvariantCulture);
			}
			if (type.IsArray)
			{
				Type element = type.GetElementType();
				Array array = Array.CreateInstance(element, e.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in e.EnumerateArray())
				{
					array.SetValue(ReadValue(item, element, hinting), i++);
				}
				return array;
			}
			if (hinting && e.ValueKind == JsonValueKind.Object && e.TryGetProperty(TypeKey, out JsonElement hint))
			{
				type = FindType(hint.GetString());
			}
			object obj = Activator.CreateInstance(type, true);
			if (obj is IList list)
			{
				Type element = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
				foreach (JsonElement item in e.EnumerateArray())
				{
					list.Add(ReadValue(item, element, hinting));
				}
				return list;
			}
			if (obj is IDictionary dict)
			{
				Type element = type.IsGenericType ? type.GetGenericArguments()[1] : typeof(object);
				foreach (JsonProperty p in e.EnumerateObject())
				{
					dict[p.Name] = ReadValue(p.Value, element, hinting);
				}
				return dict;
			}
			List<Member> members = GetMembers(type, JsonIgnoreWhen.Deserializing);
			foreach (JsonProperty p in e.EnumerateObject())
			{
				Member m = members.Find(x => x.name == p.Name || x.original == p.Name);
				if (m != null)
				{
					m.Set(obj, ReadValue(p.Value, m.type, hinting));
				}
			}
			return obj;
		}

		// Public fields and public read/write properties (fields only on the engine's structs), plus [JsonInclude] ones, less the ignored.
		private static List<Member> GetMembers(Type type, JsonIgnoreWhen when)
		{
			var ignored = new HashSet<string>();
			foreach (object a in type.GetCustomAttributes(true))
			{
				if (a.GetType().Name == "JsonIgnoreMember")
				{
					ignored.UnionWith((IEnumerable<string>)Property(a, "Members"));
				}
			}
			var members = new List<Member>();
			foreach (MemberInfo info in type.GetFields(Flags).Cast<MemberInfo>().Concat(type.GetProperties(Flags)))
			{
				bool included = FindAttribute(info, "JsonInclude") != null;
				FieldInfo field = info as FieldInfo;
				PropertyInfo property = info as PropertyInfo;
				bool serialized = field != null
					? field.IsPublic
					: property.GetIndexParameters().Length == 0 && property.GetGetMethod() != null && property.GetSetMethod() != null && !(type.IsValueType && type.Namespace == "UnityEngine");
				object ignore = FindAttribute(info, "JsonIgnore");
				if (!(serialized || included && (field != null || property.CanRead && property.CanWrite))
					|| ignored.Contains(info.Name)
					|| ignore != null && ((JsonIgnoreWhen)Property(ignore, "Usage") & when) != 0)
				{
					continue;
				}
				var member = new Member { name = info.Name, type = field != null ? field.FieldType : property.PropertyType, info = info };
				object alias = FindAttribute(info, "JsonAlias");
				if (alias != null)
				{
					member.name = (string)Property(alias, "Alias");
					member.original = (bool)Property(alias, "AcceptOriginal") ? info.Name : null;
				}
				members.Add(member);
			}
			return members;
		}

		private static object FindAttribute(MemberInfo info, string name)
		{
			return info.GetCustomAttributes(true).FirstOrDefault(a => a.GetType().Name == name);
		}

		private static object Property(object attribute, string name)
		{
			return attribute.GetType().GetProperty(name).GetValue(attribute);
		}

		private static Type FindType(string name)
		{
			Type type = Type.GetType(name);
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = type ?? assembly.GetType(name);
			}
			return type ?? throw new TypeLoadException("LitJson: unknown type hint " + name);
		}
	}
}
