// The base of the game's tests: a fresh engine, an empty PlayerPrefs folder of its own, and the scenes'
// contents as the start creates them.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Directory.CreateDirectory(DataPath);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
		EngineHost.Reset();
		Scenes.Register();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		Directory.Delete(DataPath, true);
	}
}
