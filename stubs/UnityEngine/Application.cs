// Stand-in for the Unity engine's Application, Screen and SystemInfo. The player settings (product name,
// identifier, version) are read from BuildSettings.txt beside the game; OpenURL and Quit are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		LinuxPlayer = 13,
		IPhonePlayer = 8,
		Android = 11
	}

	public static class Application
	{
		static Dictionary<string, string> s_Settings;

		static string Setting(string key)
		{
			if (s_Settings == null)
			{
				string path = Path.Combine(AppContext.BaseDirectory, "BuildSettings.txt");
				s_Settings = File.Exists(path) ? File.ReadAllLines(path).Where(l => l.Contains('=')).ToDictionary(l => l.Split('=')[0].Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim()) : new Dictionary<string, string>();
			}
			return s_Settings.TryGetValue(key, out string value) ? value : "";
		}

		public static string productName
		{
			get { return Setting("productName"); }
		}

		public static string identifier
		{
			get { return Setting("identifier"); }
		}

		public static string version
		{
			get { return Setting("version"); }
		}

		/// <summary>
		/// Always LinuxPlayer here, whatever the machine; Unity reports the platform actually
		/// running.
		/// </summary>
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		// The folder can be set by UNITY_PERSISTENT_DATA_PATH so that tests and runs keep their own.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", productName);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string dataPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Data"); }
		}

		internal static bool isQuitting { get; set; }

		public static void OpenURL(string url)
		{
			Console.WriteLine("[Application] OpenURL " + url);
		}

		/// <summary>
		/// Unlike Unity, the program keeps running: OnApplicationQuit is sent, PlayerPrefs saved
		/// and isQuitting set.
		/// </summary>
		public static void Quit()
		{
			Console.WriteLine("[Application] Quit");
			Engine.Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
			isQuitting = true;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1920;
		public static int height { get; internal set; } = 1080;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return Environment.MachineName; }
		}
	}
}
