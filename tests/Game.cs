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

	// A new process of the game: the engine empty, the statics as at load, the save kept.
	protected static void Restart()
	{
		Player.Reset();
		foreach (var s in statics) s.field.SetValue(null, Copy(s.value));
	}
}
