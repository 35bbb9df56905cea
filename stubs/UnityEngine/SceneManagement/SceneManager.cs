// Stand-in for the Unity engine's SceneManager: the build's scene list, single and additive loads.
// There are no scene files: whoever hosts creates a scene's objects in its sceneLoaded handler.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// A Scene is only a name and build index, so two additive loads of one scene compare equal
	/// here, unlike Unity, whose loaded scenes differ by handle; default(Scene) has a null name,
	/// hence invalid with buildIndex -1.
	/// </summary>
	public struct Scene
	{
		internal string m_Name;
		internal int m_BuildIndex;

		public string name
		{
			get { return m_Name; }
		}

		public int buildIndex
		{
			get { return m_Name == null ? -1 : m_BuildIndex; }
		}

		public GameObject[] GetRootGameObjects()
		{
			string n = m_Name;
			return Engine.Objects.Where(go => go.transform.parent == null && go.m_Scene.m_Name == n).ToArray();
		}

		public bool IsValid()
		{
			return m_Name != null;
		}

		public static bool operator ==(Scene a, Scene b)
		{
			return a.m_Name == b.m_Name && a.m_BuildIndex == b.m_BuildIndex;
		}

		public static bool operator !=(Scene a, Scene b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Scene s && s == this;
		}

		public override int GetHashCode()
		{
			return m_BuildIndex;
		}
	}

	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public static class SceneManager
	{
		class PendingLoad
		{
			public int Index;
			public LoadSceneMode Mode;
			public AsyncOperation Operation;
			public int FramesLeft;
		}

		internal static readonly Scene DontDestroyOnLoadScene = new Scene { m_Name = "DontDestroyOnLoad", m_BuildIndex = -1 };
		static readonly List<PendingLoad> s_Pending = new List<PendingLoad>();
		static readonly List<Scene> s_Loaded = new List<Scene>();
		static string[] s_BuildScenes;
		static Scene s_Active;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		// The build's scene list, in build order, one name a line in Scenes.txt beside the game.
		static string[] BuildScenes
		{
			get
			{
				if (s_BuildScenes == null)
				{
					string path = Path.Combine(AppContext.BaseDirectory, "Scenes.txt");
					s_BuildScenes = File.Exists(path) ? File.ReadAllLines(path).Where(l => l.Trim().Length > 0).Select(l => l.Trim()).ToArray() : new string[0];
				}
				return s_BuildScenes;
			}
		}

		public static int sceneCountInBuildSettings
		{
			get { return BuildScenes.Length; }
		}

		public static Scene GetActiveScene()
		{
			return s_Active;
		}

		public static Scene GetSceneByName(string name)
		{
			return s_Loaded.FirstOrDefault(s => s.name == name);
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			LoadScene(IndexOf(sceneName), mode);
		}

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (Check(sceneBuildIndex))
				s_Pending.Add(new PendingLoad { Index = sceneBuildIndex, Mode = mode });
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			return LoadSceneAsync(IndexOf(sceneName), mode);
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (!Check(sceneBuildIndex))
				return null;
			AsyncOperation op = new AsyncOperation();
			// Loads on the third ProcessPendingLoads call, after progress 0.3 then 0.6, whereas in
			// Unity the time depends on the load.
			s_Pending.Add(new PendingLoad { Index = sceneBuildIndex, Mode = mode, Operation = op, FramesLeft = 3 });
			return op;
		}

		static int IndexOf(string sceneName)
		{
			return Array.IndexOf(BuildScenes, sceneName);
		}

		static bool Check(int index)
		{
			if (index >= 0 && index < BuildScenes.Length)
				return true;
			Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
			return false;
		}

		internal static void Reset()
		{
			s_Pending.Clear();
			s_Loaded.Clear();
			s_Active = default(Scene);
			sceneLoaded = null;
			s_BuildScenes = null;
		}

		// Loads the scenes asked for during the frame, at its end, as the player does. A plain load first
		// completes the async loads asked before it, so the scene asked last stays.
		internal static void ProcessPendingLoads()
		{
			PendingLoad[] loads = s_Pending.ToArray();
			int plain = Array.FindLastIndex(loads, l => l.Operation == null);
			for (int i = 0; i < loads.Length; i++)
			{
				PendingLoad load = loads[i];
				if (load.Operation != null && i > plain && --load.FramesLeft > 0)
				{
					load.Operation.m_Progress = 0.9f * (3 - load.FramesLeft) / 3f;
					continue;
				}
				s_Pending.Remove(load);
				Load(load.Index, load.Mode);
				if (load.Operation != null)
					load.Operation.m_Done = true;
			}
		}

		static void Load(int index, LoadSceneMode mode)
		{
			Scene scene = new Scene { m_Name = BuildScenes[index], m_BuildIndex = index };
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in Engine.Objects.ToArray())
				{
					if (go && go.transform.parent == null && go.m_Scene != DontDestroyOnLoadScene)
						go.DestroyNow();
				}
				s_Loaded.Clear();
				s_Active = scene;
				Time.LevelLoaded();
			}
			s_Loaded.Add(scene);
			if (sceneLoaded != null)
				sceneLoaded(scene, mode);
			if (mode == LoadSceneMode.Single)
				Engine.Broadcast("OnLevelWasLoaded", index);
		}
	}
}
