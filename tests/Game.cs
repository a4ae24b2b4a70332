using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine, an empty save and the game's statics as at load.
public abstract class Game : IDisposable
{
	readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

	protected Game()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		Player.Reset();
		foreach (Type t in typeof(publicVars).Assembly.GetTypes().Where(t => t.TypeInitializer != null))
			t.TypeInitializer.Invoke(null, null);
	}

	public void Dispose() { File.Delete(prefsFile); }

	// A new object holding one script, woken as the engine wakes it.
	protected static T Make<T>(string name = null) where T : Component, new()
	{
		return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
	}

	protected static void Restart()
	{
		Player.Reset();
		foreach (Type t in typeof(publicVars).Assembly.GetTypes().Where(t => t.TypeInitializer != null))
			t.TypeInitializer.Invoke(null, null);
	}
}
