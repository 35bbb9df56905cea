// The start: plays the Unity player's part. It loads the first scene of the build, creates the objects
// that each scene holds as it loads, runs frames for the given seconds of game time and stops.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 5f;
		EngineHost.Reset();
		Scenes.Register();
		EngineHost.Start(typeof(LaunchController).Assembly);
		EngineHost.RunSeconds(seconds);
		Console.WriteLine("[Player] Stopped after " + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + " s in scene " + SceneManager.GetActiveScene().name);
		return 0;
	}
}
