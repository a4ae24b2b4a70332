/*
 * Checks achievementManager's payouts. Each test sets a saved count, the coin balance or the Swarm
 * login, runs one check, and then reads either the paid flags in PlayerPrefs or the ids
 * SwarmAchievement has recorded as unlocked.
 */
using UnityEngine;
using Xunit;

public class AchievementTests : Game
{
	/// <summary>
	/// A payout counts as done only when the key achievement_&lt;name&gt;_paid holds 1. For
	/// example, Paid("play5") reads achievement_play5_paid.
	/// </summary>
	static bool Paid(string name) { return PlayerPrefs.GetInt("achievement_" + name + "_paid") == 1; }

	[Fact]
	public void achieve()
	{
		achievementManager.crashAchievement();
		achievementManager.crashAchievement();
		// Two crash calls leave 25 coins and unlock nothing, because Swarm is not logged in yet.
		// Two more calls after logIn unlock the one expected id but add no coins.
		Assert.Equal(25, publicVars.myCoins);
		Assert.Empty(SwarmAchievement.unlocked);
		Swarm.logIn();
		achievementManager.crashAchievement();
		achievementManager.crashAchievement();
		Assert.Equal(new[] { 11593 }, SwarmAchievement.unlocked);
		Assert.Equal(25, publicVars.myCoins);
	}

	[Fact]
	public void the_play_count_thresholds_pay_each_reached_one()
	{
		// A count of 20 reaches the play5 and play20 thresholds but stays below play50.
		PlayerPrefs.SetInt("timesPlayed", 20);
		achievementManager.checkforTimesPlayed();
		Assert.True(Paid("play5") && Paid("play20"));
		Assert.False(Paid("play50"));
	}

	[Fact]
	public void the_monster_thresholds_count_unlocks_and_all_needs_every_one()
	{
		// Flags for monsters 0 to 98, 99 in all, reach the 5, 20 and 50 thresholds. monsterAll
		// pays only once the flag for monster 99 is set as well.
		for (int i = 0; i < 99; i++) PlayerPrefs.SetInt("monster_" + i + "_unlocked", 1);
		achievementManager.checkMonsterAchievements();
		Assert.True(Paid("monster5") && Paid("monster20") && Paid("monster50"));
		Assert.False(Paid("monsterAll"));
		PlayerPrefs.SetInt("monster_99_unlocked", 1);
		achievementManager.checkMonsterAchievements();
		Assert.True(Paid("monsterAll"));
	}

	[Fact]
	public void the_coin_and_point_thresholds_read_the_balance_and_the_saved_total()
	{
		// A balance of 10000 meets the 1000 and 10000 thresholds but not 50000. The point check
		// reads the saved totalPoints, not the balance.
		publicVars.setCoins(10000);
		achievementManager.checkCoinAchievements();
		Assert.True(Paid("coins1000") && Paid("coins10000"));
		Assert.False(Paid("coins50000"));
		PlayerPrefs.SetInt("totalPoints", 25000);
		achievementManager.checkPointAchievement();
		Assert.True(Paid("point10000") && Paid("point25000"));
		Assert.False(Paid("point50000"));
	}

	[Fact]
	public void a_golden_run_pays_the_run_and_its_lane()
	{
		Swarm.logIn();
		// A golden run on lane 3 unlocks two ids, in this order: one for the run and one for its
		// lane.
		achievementManager.goldenStrikeRunAchievement(3);
		Assert.Equal(new[] { 11601, 12973 }, SwarmAchievement.unlocked);
	}
}
