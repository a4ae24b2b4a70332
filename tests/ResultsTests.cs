/*
 * Tests the result screen by writing a round's outcome straight into publicVars and opening the
 * screen with activateMe, without a real throw. Win sets the points, pins, stars, earned coins and
 * multiplier, unpauses, and runs two seconds so the screen has finished its scoring. LoadLane
 * supplies the screen and the lane, and the coins argument fixes the starting balance where coin
 * sums are checked.
 */
using UnityEngine;
using Xunit;

public class ResultsTests : OnLane
{
	// The round as a throw leaves it, then the resultScreen as the playground opens them.
	void Win(int points, int pins, int stars, int earnedCoins = 0, float multiplier = 1)
	{
		publicVars.points = points;
		publicVars.pins = pins;
		publicVars.stars = stars;
		publicVars.earnedCoins = earnedCoins;
		publicVars.myVarsDictFloat["myMultiplier"] = multiplier;
		publicVars.isPaused = false;
		resultScreen.SetActive(true);
		resultScreen.SendMessage("activateMe", "win");
		Player.Run(2);
	}

	[Fact]
	public void results()
	{
		LoadLane(coins: 0);
		Win(100, 10, 2, earnedCoins: 10, multiplier: 1.5f);
		// With 100 points, 2 stars and a multiplier of 1.5, the round is saved as 900. The same
		// 900 becomes the total points and the lane's highscore.
		Assert.Equal(900, PlayerPrefs.GetInt("0round_0_points"));
		Assert.Equal(900, PlayerPrefs.GetInt("totalPoints"));
		Assert.Equal(900, PlayerPrefs.GetInt("Lane_0_highscore"));
		Assert.Equal("900", Text("Round1"));
		Assert.Equal("900", Text("Highscore"));
		// +17 matches the first three terms of the expected coin sum, 10 + 1 + 2 × 3. The
		// remaining 25 comes with the silverstrike achievement and is not shown in PlusCoins.
		Assert.Equal("+17", Text("PlusCoins"));
		Assert.Equal(10 + 1 + 2 * 3 + 25, publicVars.myCoins);
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_silverstrike_paid"));
		// The replay price is 10 coins per round: round 0 shows 10, and round 1 in a later test
		// shows 20.
		Assert.Equal("10", Text("ReplayPrice"));
	}

	[Fact]
	public void a_strike_with_no_stars_pays_the_strike_achievement()
	{
		LoadLane(coins: 0);
		Win(100, 10, 0);
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_strike_paid"));
		// A strike with no stars and nothing earned gives 1 + 25 = 26 coins from a balance of 0.
		Assert.Equal(26, publicVars.myCoins);
	}

	[Fact]
	public void with_two_players_continuing_passes_the_round_to_the_second()
	{
		LoadLane();
		publicVars.playerNum = 2;
		Win(50, 5, 0);
		resultScreen.SendMessage("continuePressed");
		// With two players, continue hands the same round to player 1. After player 1's turn it
		// goes back to player 0, and the round advances to 1.
		Assert.Equal(1, publicVars.lastPlayer);
		Assert.Equal(0, publicVars.round);
		Assert.True(resultScreen.GetComponent<bowlingPauseScreen>().myName[1].activeSelf);
		Win(70, 7, 0);
		// Player 1's score is saved under keys that begin with 1.
		Assert.Equal(70, PlayerPrefs.GetInt("1round_0_points"));
		resultScreen.SendMessage("continuePressed");
		Assert.Equal(0, publicVars.lastPlayer);
		Assert.Equal(1, publicVars.round);
	}

	[Fact]
	public void a_replay_costs_ten_coins_a_round_or_opens_the_shop()
	{
		LoadLane(coins: 25);
		publicVars.round = 1;
		Win(10, 1, 0);
		Assert.Equal("20", Text("ReplayPrice"));
		resultScreen.SendMessage("buyReplay");
		// At round 1 a replay costs 20. The 25 coins pay for it and leave 5; the screen closes and
		// the round stays 1.
		Assert.Equal(25 - 20, publicVars.myCoins);
		Assert.False(resultScreen.activeSelf);
		Assert.Equal(1, publicVars.round);
		Win(10, 1, 0);
		// The second replay cannot be paid from 5 coins, so the shop opens and the result screen
		// stays up.
		resultScreen.SendMessage("buyReplay");
		Assert.True(GameObject.Find("CoinsShop").GetComponent<moreCoinsManager>().isActivated);
		Assert.True(resultScreen.activeSelf);
	}

	[Fact]
	public void a_fail_hides_continue_and_pause_closes_after_the_ignore_delay()
	{
		LoadLane();
		publicVars.isPaused = false;
		resultScreen.SetActive(true);
		resultScreen.SendMessage("activateMe", "fail");
		Assert.False(GameObject.Find("ContinueBtn"));
		Player.Frame();
		// A switchPause straight after opening leaves the screen up. After 1.1 seconds the same
		// message closes it and clears isPaused.
		resultScreen.SendMessage("switchPause");
		Assert.True(resultScreen.activeSelf);
		Player.Run(1.1f);
		resultScreen.SendMessage("switchPause");
		Assert.False(resultScreen.activeSelf);
		Assert.False(publicVars.isPaused);
	}
}
