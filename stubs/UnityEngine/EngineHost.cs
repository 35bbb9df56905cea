// The host's part of the engine stand-in (Unity itself has no such class): starts the player, runs
// frames, and resets the engine between runs and tests.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		public static float FrameStep = 1f / 30f;

		public static bool Quitting
		{
			get { return Application.isQuitting; }
		}

		// Forgets every object, scene, time and input state; PlayerPrefs are read again from their file.
		public static void Reset()
		{
			Engine.Reset();
			SceneManager.Reset();
			Time.Reset();
			PlayerPrefs.Reload();
			Input.Reset();
			Physics.Reset();
			Application.isQuitting = false;
		}

		// Loads the first scene of the build, then runs the game's [RuntimeInitializeOnLoadMethod] methods.
		public static void Start(Assembly game)
		{
			LoadScene(0);
			foreach (MethodInfo m in game.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			{
				if (!m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
					continue;
				try
				{
					m.Invoke(null, null);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
				}
			}
		}

		// Loads a scene at once, as if the frame that asked for it had just ended.
		public static void LoadScene(int buildIndex)
		{
			SceneManager.LoadScene(buildIndex);
			SceneManager.ProcessPendingLoads();
		}

		public static void LoadScene(string name)
		{
			SceneManager.LoadScene(name);
			SceneManager.ProcessPendingLoads();
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count && !Quitting; i++)
				Engine.Frame(FrameStep);
		}

		// Runs frames until this much game time (scaled) has passed, or a frame cap when time is stopped.
		public static void RunSeconds(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameStep);
			float until = Time.time + seconds;
			for (int i = 0; i < frames * 4 && Time.time < until - 1e-5f && !Quitting; i++)
				Engine.Frame(FrameStep);
		}
	}
}
