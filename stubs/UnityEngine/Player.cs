// Stand-in for the engine's player loop: the host side (Player) that registers scenes, feeds input and runs
// frames, and the engine's own calls into the scripts (Awake, Start, Update, SendMessage, coroutines, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Player
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static string pendingScene;
		internal static AsyncOperation pendingAsync;
		internal static int frameCount;
		static int building;

		// Everything the stand-in printed: print, errors, opened URLs and scene loads.
		public static readonly List<string> log = new List<string>();
		public static readonly List<string> errors = new List<string>();
		public static bool hasQuit { get; internal set; }

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void SetMouse(Vector3 position, bool down) { Input.mouse = position; Input.mouseDown = down; }
		public static void SetKey(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }

		// Takes an object out of the scene, as a prefab asset that Instantiate copies into it.
		public static GameObject MakePrefab(GameObject go)
		{
			foreach (GameObject o in Tree(go)) { o.isAsset = true; objects.Remove(o); }
			return go;
		}

		public static void Reset()
		{
			objects.Clear();
			destroyQueue.Clear();
			scenes.Clear();
			pendingScene = null;
			pendingAsync = null;
			frameCount = 0;
			building = 0;
			log.Clear();
			errors.Clear();
			hasQuit = false;
			Coroutines.running.Clear();
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.Reset();
			PlayerPrefs.Reset();
			Physics.Reset();
			AudioSource.Reset();
			// Every Reset seeds Random with the fixed value 1, so each run draws the same numbers.
			// Unity seeds its generator anew at start, so its runs differ.
			Random.rng = new System.Random(1);
			Swarm.Reset();
			chartBoostManager.shown = 0;
			revmobStatic.shown = 0;
			bannerAdManager.allowBanners = false;
		}

		public static void Run(float seconds, float dt = 1 / 30f)
		{
			for (float t = 0; t < seconds - dt / 2; t += dt) Frame(dt);
		}

		public static void Frame(float dt = 1 / 30f)
		{
			frameCount++;
			Time.Advance(dt);
			Input.BeginFrame();
			// Physics moves once per frame, by the whole deltaTime. Unity steps it on a fixed
			// timestep instead, which can run zero, one or several times in one frame.
			Physics.Step(Time.deltaTime);
			foreach (MonoBehaviour s in ActiveScripts())
			{
				if (s.started || !s.enabled || !s.gameObject.activeInHierarchy) continue;
				s.started = true;
				Call(s, "Start", null);
			}
			foreach (MonoBehaviour s in ActiveScripts())
			{
				if (s.started && s.enabled && s.gameObject.activeInHierarchy) Call(s, "Update", null);
			}
			Coroutines.Resume();
			foreach (Component c in Object.FindObjectsOfType<Component>())
			{
				if (c is Animation a) a.Advance(Time.deltaTime);
				else if (c is AudioSource s) s.Advance(dt);
			}
			foreach (var due in destroyQueue.Where(d => d.Key <= Time.time + 1e-4f).ToList())
			{
				destroyQueue.Remove(due);
				DestroyNow(due.Value);
			}
			if (pendingScene != null) { string scene = pendingScene; pendingScene = null; LoadNow(scene); }
			else if (pendingAsync != null && pendingAsync.allowSceneActivation && frameCount > pendingAsync.frame)
			{
				AsyncOperation op = pendingAsync;
				pendingAsync = null;
				LoadNow(op.scene);
				op.done = true;
			}
		}

		internal static List<MonoBehaviour> ActiveScripts()
		{
			return Object.FindObjectsOfType<MonoBehaviour>().ToList();
		}

		internal static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList())
				foreach (GameObject o in Tree(child.gameObject)) yield return o;
		}

		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		// An unknown scene is logged, as the engine logs it.
		internal static bool Known(string name)
		{
			if (SceneIndex(name) >= 0) return true;
			Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return false;
		}

		static void LoadNow(string name)
		{
			int index = SceneIndex(name);
			foreach (GameObject root in objects.Where(o => o.transform.parent is null && !o.keepOnLoad).ToList()) DestroyNow(root);
			List<GameObject> kept = objects.ToList();
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			Debug.Log("[scene] " + name);
			building++;
			try { scenes[index].Value(); }
			finally { building--; }
			foreach (GameObject o in objects.ToList()) Awaken(o);
			foreach (GameObject o in kept)
				foreach (MonoBehaviour s in o.components.OfType<MonoBehaviour>().ToList())
					if (o.activeInHierarchy) Call(s, "OnLevelWasLoaded", new object[] { index });
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (GameObject o in Tree(go).ToList())
				{
					o.destroyed = true;
					foreach (Component c in o.components) c.destroyed = true;
					objects.Remove(o);
				}
				go.transform.parent?.children.Remove(go.transform);
			}
			else if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
			StopInactiveRoutines();
		}

		// Awake for every script under root that is active and has not woken yet.
		internal static void Awaken(GameObject root)
		{
			if (building > 0 || root.isAsset) return;
			foreach (GameObject o in Tree(root).ToList())
			{
				if (!o.activeInHierarchy) continue;
				foreach (MonoBehaviour s in o.components.OfType<MonoBehaviour>().ToList())
				{
					if (s.awoken) continue;
					s.awoken = true;
					Call(s, "Awake", null);
				}
			}
		}

		internal static void StopInactiveRoutines()
		{
			foreach (Coroutines.Routine r in Coroutines.running)
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) r.done = true;
		}

		// The engine's call of a script's own method, found by name at any visibility; an exception is
		// logged, as the engine logs it, and the frame goes on.
		internal static void Call(MonoBehaviour script, string method, object[] args)
		{
			MethodInfo m = Messages.Methods(script.GetType(), method).FirstOrDefault(x => x.GetParameters().Length == (args?.Length ?? 0));
			if (m == null) return;
			try { Messages.Invoke(script, m, args); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}

	static class Messages
	{
		static readonly Dictionary<(Type, string), List<MethodInfo>> found = new Dictionary<(Type, string), List<MethodInfo>>();

		// The script's methods of that name with at most one parameter, the most derived of each signature.
		internal static List<MethodInfo> Methods(Type type, string name)
		{
			if (found.TryGetValue((type, name), out List<MethodInfo> methods)) return methods;
			methods = new List<MethodInfo>();
			var seen = new HashSet<string>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] p = m.GetParameters();
					if (m.Name == name && p.Length <= 1 && seen.Add(p.Length == 0 ? "" : p[0].ParameterType.FullName)) methods.Add(m);
				}
			found[(type, name)] = methods;
			return methods;
		}

		internal static void Invoke(MonoBehaviour script, MethodInfo m, object[] args)
		{
			object result;
			try { result = m.Invoke(script, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator routine) script.StartCoroutine(routine);
		}

		static bool Widens(object value, Type to)
		{
			return (value is int || value is short || value is long) && (to == typeof(float) || to == typeof(double));
		}

		internal static void Send(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
		{
			if (!go.activeInHierarchy) return;
			bool received = false;
			foreach (MonoBehaviour s in go.components.OfType<MonoBehaviour>().ToList())
			{
				List<MethodInfo> found = Methods(s.GetType(), method);
				if (found.Count == 0) continue;
				MethodInfo m = null;
				object[] args = null;
				if (value != null)
				{
					m = found.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(value));
					if (m == null)
					{
						m = found.FirstOrDefault(x => x.GetParameters().Length == 1 && Widens(value, x.GetParameters()[0].ParameterType));
						if (m != null) value = Convert.ChangeType(value, m.GetParameters()[0].ParameterType);
					}
					if (m != null) args = new[] { value };
				}
				if (m == null) m = found.FirstOrDefault(x => x.GetParameters().Length == 0);
				if (m == null && value == null)
				{
					m = found.FirstOrDefault(x => !x.GetParameters()[0].ParameterType.IsValueType);
					if (m != null) args = new object[] { null };
				}
				if (m == null)
				{
					Debug.LogError("Failed to call function " + method + " of class " + s.GetType().Name + ": no overload takes " + (value?.GetType().Name ?? "no value"));
					continue;
				}
				received = true;
				Invoke(s, m, args);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal Coroutines.Routine routine;
	}

	static class Coroutines
	{
		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator iterator;
			internal object wait;
			internal float waitUntil;
			internal int frame;
			internal bool done;
		}

		internal static readonly List<Routine> running = new List<Routine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator iterator)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, iterator = iterator };
			Step(r);
			if (!r.done) running.Add(r);
			return new Coroutine { routine = r };
		}

		static void Step(Routine r)
		{
			bool more;
			try { more = r.iterator.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { r.done = true; return; }
			r.wait = r.iterator.Current;
			r.frame = Player.frameCount;
			if (r.wait is WaitForSeconds w) r.waitUntil = Time.time + w.seconds;
		}

		static bool Ready(Routine r)
		{
			if (Player.frameCount <= r.frame) return false;
			switch (r.wait)
			{
				case WaitForSeconds _: return Time.time + 1e-4f >= r.waitUntil;
				case WWW w: return w.isDone;
				case AsyncOperation op: return op.isDone;
				case Coroutine c: return c.routine == null || c.routine.done;
				default: return true;
			}
		}

		internal static void Resume()
		{
			foreach (Routine r in running.ToList())
			{
				if (r.done) continue;
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) { r.done = true; continue; }
				if (Ready(r)) Step(r);
			}
			running.RemoveAll(r => r.done);
		}
	}

	// Instantiate: the whole tree with all components and their fields; references into the tree point at the clones.
	static class Cloner
	{
		internal static GameObject CloneTree(GameObject source, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject root = Copy(source, null, map);
			root.name = source.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			Player.Awaken(root);
			return root;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.active = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) copy.transform.Attach(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children.ToList()) Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Map(a.GetValue(i), map), i);
				return n;
			}
			return value;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			// Every instance field declared between the script's class and MonoBehaviour,
			// Behaviour or Component is copied, private and non-serialized ones too. Unity's
			// Instantiate copies only serialized fields.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Map(f.GetValue(from), map));
			if (to is ICloneHook hook) hook.AfterClone();
		}
	}

	interface ICloneHook { void AfterClone(); }
}
