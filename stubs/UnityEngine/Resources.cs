// Stand-in for the Unity engine's Resources, TextAsset and ScriptableObject: assets are read from the
// Resources folder beside the game (text as TextAsset, settings assets as JSON naming their script in
// "m_Script", blank placeholders for fonts and images).
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	/// <summary>
	/// Load finds a file by name, builds its object from the extension in Read, then returns null
	/// if it is not of the requested type.
	/// </summary>
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		public TextAsset(string text) : this(System.Text.Encoding.UTF8.GetBytes(text))
		{
		}

		internal TextAsset(byte[] bytes)
		{
			m_Bytes = bytes;
		}

		public string text
		{
			get { return System.Text.Encoding.UTF8.GetString(m_Bytes); }
		}

		public byte[] bytes
		{
			get { return m_Bytes; }
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			// Awake and OnEnable are not called here, unlike Unity's CreateInstance.
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			return so;
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			// Takes the first file named name.*, so with same-named assets one of another type
			// gives null, where Unity picks one of the requested type.
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null)
				return null;
			Object asset = Read(file);
			asset.name = Path.GetFileName(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		static Object Read(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".asset":
					string json = File.ReadAllText(file);
					string script = (string)JsonNode.Parse(json)["m_Script"];
					Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).First(t => t != null);
					ScriptableObject so = ScriptableObject.CreateInstance(type);
					JsonUtility.FromJsonOverwrite(json, so);
					return so;
				case ".ttf":
				case ".otf":
					return new Font();
				case ".png":
				case ".jpg":
					return new Texture2D(1, 1);
				default:
					return new TextAsset(File.ReadAllBytes(file));
			}
		}

		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			return Engine.Objects.ToArray().SelectMany(go => go.GetComponents<Component>().Cast<Object>().Prepend(go)).OfType<T>().ToArray();
		}
	}
}
