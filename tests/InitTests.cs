/*
 * Checks what startScript sets up on a first start, and what it reads back from the save on a
 * later start after Restart, which resets the game's statics but keeps PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class InitTests : Game
{
	[Fact]
	public void init()
	{
		Make<startScript>();
		// A fresh save starts with 200 coins and only lane 0 unlocked.
		Assert.Equal(200, publicVars.myCoins);
		Assert.Equal(1, PlayerPrefs.GetInt("Lane_0_unlocked"));
		Assert.Equal(0, PlayerPrefs.GetInt("Lane_1_unlocked"));
		Assert.True(publicVars.soundEnabled && publicVars.musicEnabled && publicVars.adsEnabled);
		Assert.All(publicVars.myPrice, p => Assert.Equal(200, p));
		Assert.Equal(1f, publicVars.myVarsDictFloat["myMultiplier"]);

		publicVars.addCoins(150);
		// Restart clears the statics but keeps the save, so the next start reloads 200 + 150 = 350
		// coins.
		Restart();
		Make<startScript>();
		Assert.Equal(350, publicVars.myCoins);
	}

	[Fact]
	public void init_of_a_later_start_loads_the_save()
	{
		Make<startScript>();
		foreach (int i in new[] { 1, 2, 3 }) PlayerPrefs.SetInt("monster_" + i + "_unlocked", 1);
		PlayerPrefs.SetInt("myCoins", 500);
		PlayerPrefs.SetInt("0MonsterID", 3);
		PlayerPrefs.SetInt("lastLane", 2);
		PlayerPrefs.SetInt("soundEnabled", 0);
		PlayerPrefs.Save();
		Restart();
		startScript start = Make<startScript>();
		// With three monsters unlocked the multiplier is 1.12, that is 1 plus 0.04 for each
		// unlocked monster.
		Assert.Equal(1.12f, publicVars.myVarsDictFloat["myMultiplier"]);
		Assert.All(publicVars.myPrice, p => Assert.Equal(200, p));
		Assert.Equal((500, 3, 2, false), (publicVars.myCoins, publicVars.myMonsterID, publicVars.lastLane, publicVars.soundEnabled));
		PlayerPrefs.SetInt("myCoins", 700);
		// Pausing leaves the in-memory coins alone. Resuming reloads them from the save and so
		// picks up the 700 written in between.
		start.SendMessage("OnApplicationPause", true);
		Assert.Equal(500, publicVars.myCoins);
		start.SendMessage("OnApplicationPause", false);
		Assert.Equal(700, publicVars.myCoins);
	}
}
