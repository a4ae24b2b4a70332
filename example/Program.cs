using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;

// The start: loads scene 0 as the engine would and plays the game, one line of input at a time.
public static class Program
{
	const float frame = 1 / 30f;

	public static int Main(string[] args)
	{
		using AdServer server = Begin();
		string line;
		while (!Player.hasQuit && (line = Console.ReadLine()) != null) Play(line);
		if (!Player.hasQuit) Application.Quit();
		return 0;
	}

	// The ad server stand-in on a free port of this machine, the scenes pointed at it, and scene 0 loaded.
	public static AdServer Begin()
	{
		AdServer server = new AdServer(FreePort());
		Scenes.adServerURL = server.baseURL;
		Scenes.Register();
		Application.LoadLevel(0);
		Player.Run(1, frame);
		return server;
	}

	// A port of 127.0.0.1 that nothing listens on.
	public static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	// One line of the player's input, with the frames that its gesture or wait takes.
	public static void Play(string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0 || word[0].StartsWith("#")) return;
		Console.WriteLine("> " + line.Trim());
		try { Do(word); }
		catch (BadInput e) { Console.WriteLine("? " + e.Message); }
		catch (Exception e) { Debug.LogException(e); }
	}

	static void Do(string[] word)
	{
		switch (word[0])
		{
			case "tap":
				Vector3 at = word.Length == 3 ? new Vector3(Number(word[1]), Number(word[2]), 0) : ScreenPoint(Find(word[1]));
				Press(at, at);
				break;
			case "drag":
				Press(new Vector3(Number(word[1]), Number(word[2]), 0), new Vector3(Number(word[3]), Number(word[4]), 0));
				break;
			case "key":
				if (!Enum.TryParse(word[1], true, out KeyCode key)) throw new BadInput("no key " + word[1]);
				Player.SetKey(key, true);
				Player.Frame(frame);
				Player.SetKey(key, false);
				Player.Frame(frame);
				break;
			case "send":
				GameObject target = Find(word[1]);
				if (word.Length > 3) target.SendMessage(word[2], Argument(target, word[2], string.Join(" ", word.Skip(3))), SendMessageOptions.DontRequireReceiver);
				else target.SendMessage(word[2], SendMessageOptions.DontRequireReceiver);
				Player.Frame(frame);
				break;
			case "wait":
				Player.Run(Number(word[1]), frame);
				break;
			case "show":
				Console.WriteLine("scene " + Application.loadedLevelName + ", coins " + publicVars.myCoins + ", points " + publicVars.points + ", round " + (publicVars.round + 1) + ", stars " + publicVars.stars);
				foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
					Console.WriteLine("  " + label.name + ": " + label.text);
				break;
			default:
				throw new BadInput("unknown command " + word[0] + ": tap NAME | tap X Y | drag X1 Y1 X2 Y2 | key KEY | send NAME MESSAGE [ARG] | wait SECONDS | show");
		}
	}

	class BadInput : Exception { public BadInput(string message) : base(message) { } }

	static float Number(string s)
	{
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : throw new BadInput("not a number: " + s);
	}

	// The argument as a scene button would hold it: of the type its receiver takes, else int, float or text.
	static object Argument(GameObject target, string method, string s)
	{
		Type wanted = target.GetComponents<MonoBehaviour>().SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(m => m.Name == method && m.GetParameters().Length == 1).Select(m => m.GetParameters()[0].ParameterType).FirstOrDefault();
		if (wanted == typeof(string)) return s;
		if (wanted == typeof(bool)) return bool.Parse(s);
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) && wanted != typeof(float)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		return s;
	}

	static GameObject Find(string name)
	{
		return GameObject.Find(name) ?? throw new BadInput("no active object " + name);
	}

	// Where an object stands on the screen, seen through the main (orthographic) camera.
	static Vector3 ScreenPoint(GameObject go)
	{
		Camera cam = Camera.main;
		float k = 2 * cam.orthographicSize / Screen.height;
		Vector3 d = go.transform.position - cam.transform.position;
		return new Vector3(Screen.width / 2f + Vector3.Dot(d, cam.transform.right) / k, Screen.height / 2f + Vector3.Dot(d, cam.transform.up) / k, 0);
	}

	// A press, a move over 0.3 s when the points differ, and a release at the end point, still moving.
	static void Press(Vector3 from, Vector3 to)
	{
		Player.SetMouse(from, true);
		Player.Frame(frame);
		if (from != to)
			for (int i = 1; i < 9; i++)
			{
				Player.SetMouse(from + (to - from) * (i / 9f), true);
				Player.Frame(frame);
			}
		Player.SetMouse(to, false);
		Player.Frame(frame);
	}
}
