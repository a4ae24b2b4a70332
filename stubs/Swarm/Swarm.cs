// Stand-in for the Swarm sign-in and achievements service: no network; a host or test logs in, unlocks are recorded.
using System.Collections.Generic;

public static class Swarm
{
	static bool loggedIn;

	public static bool isLoggedIn() { return loggedIn; }
	public static void logIn() { loggedIn = true; }
	internal static void Reset() { loggedIn = false; SwarmAchievement.unlocked.Clear(); }
}

public static class SwarmAchievement
{
	public static readonly List<int> unlocked = new List<int>();
	public static void unlockAchievement(int achievementId) { unlocked.Add(achievementId); }
}
