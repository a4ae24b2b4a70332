using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
		Restart();
	}

	// The game's static fields as they stand at load, copied so that no test sees another's.
	static readonly (FieldInfo field, object value)[] statics = typeof(publicVars).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, Copy(f.GetValue(null)))).ToArray();

	static object Copy(object value)
	{
		if (value is ICloneable c) return c.Clone();
		if (value != null && value.GetType().IsGenericType && value is System.Collections.IEnumerable) return Activator.CreateInstance(value.GetType(), value);
		return value;
	}

	public virtual void Dispose() { File.Delete(prefsFile); }

	// A new object holding one script, woken as the engine wakes it.
	protected static T Make<T>(string name = null) where T : Component, new()
	{
		return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
	}

	protected static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	// A new process of the game: the engine empty, the statics as at load, the save kept.
	protected static void Restart()
	{
		Player.Reset();
		foreach (var s in statics) s.field.SetValue(null, Copy(s.value));
	}
}

// A lane loaded after the game's first start, as the player reaches it.
public abstract class OnLane : Game
{
	protected GameObject laneSelect, resultScreen;

	// The game's first start, then the lane as its scene loads, with one frame for the scripts' Start.
	protected void LoadLane(int coins = -1)
	{
		Make<startScript>();
		if (coins >= 0) publicVars.setCoins(coins);
		Scenes.Register();
		Application.LoadLevel("Lane01");
		Player.Frame();
		Player.Frame();
		laneSelect = GameObject.Find("LaneSelect");
		resultScreen = GameObject.Find("Playground").GetComponent<playgroundManager>().myResultScreen;
	}

	protected static void Swipe(float x1, float y1, float x2, float y2)
	{
		Program.Play(FormattableString.Invariant($"drag {x1} {y1} {x2} {y2}"));
	}

	protected static void Throw()
	{
		Swipe(512, 100, 512, 360);
		Player.Run(5);
	}
}
