/*
 * Plays the first lane through its lane select, its throws and its result screen. LoadLane from
 * OnLane performs the game's first start, loads Lane01 and keeps the lane select and the result
 * screen. The tests then send UI messages and swipes, and advance time with Player.Run until the
 * ball has stopped and the results are showing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LaneTests : OnLane
{
	[Fact]
	public void @throw()
	{
		LoadLane();
		laneSelect.SendMessage("playLane");
		// An upward drag from y 100 to y 360 launches the ball. Eight seconds give it time to roll
		// out and for the results to open.
		Swipe(512, 100, 512, 360);
		Player.Run(8);
		Assert.Empty(Player.errors);
		Assert.True(resultScreen.activeSelf);
		Assert.True(publicVars.isFinished);
		Assert.InRange(publicVars.pins, 1, 10);
		// Each knocked pin is worth 10 points. The round's score is saved under the player-0,
		// round-0 key and shown in the Round1 label.
		Assert.Equal(publicVars.pins * 10, publicVars.points);
		Assert.Equal(publicVars.points, PlayerPrefs.GetInt("0round_0_points"));
		Assert.Equal(publicVars.points.ToString(), Text("Round1"));
		// Coins rise by 25 plus one per pin, so 7 pins take a balance of 200 to 232.
		Assert.Equal(200 + 25 + publicVars.pins, publicVars.myCoins);
		Assert.Equal("Round 1/5", Text("RoundLabel"));
	}

	[Fact]
	public void a_throw_that_stops_short_after_continuing_scores_nothing()
	{
		LoadLane();
		laneSelect.SendMessage("playLane");
		Throw();
		Assert.InRange(publicVars.pins, 1, 10);
		resultScreen.SendMessage("continuePressed");
		// A 60-pixel drag still starts the second throw, but the ball stops short, and round 2
		// records 0 pins and 0 points.
		Swipe(512, 100, 512, 160);
		Player.Run(5);
		Assert.True(resultScreen.activeSelf);
		Assert.Equal(0, publicVars.pins);
		Assert.Equal("0", Text("Round2"));
	}

	[Fact]
	public void the_launch_grows_with_the_drag_past_its_dead_zone_and_owned_pins_pay_double()
	{
		LoadLane();
		// Owning all 100 monsters doubles the pay per pin from 10 points to 20, as the last
		// assertion checks.
		for (int i = 0; i < 100; i++) publicVars.ownership[i] = true;
		laneSelect.SendMessage("playLane");
		// The drag is written as a 30-pixel dead zone plus 0.5 × 0.3 × 768 = 115.2 pixels, 145.2
		// pixels in all. The resulting launch speed is expected to be 20 along z.
		Swipe(512, 100, 512, 100 + 30 + 0.5f * 0.3f * 768);
		Assert.Equal(20, GameObject.Find("Sphere").rigidbody.velocity.z, 1);
		GameObject.Find("Sphere").rigidbody.drag = 0.5f;
		Player.Run(6);
		Assert.InRange(publicVars.pins, 1, 10);
		Assert.Equal(publicVars.pins * 20, publicVars.points);
	}

	[Fact]
	public void a_tap_or_a_first_downward_drag_does_not_launch()
	{
		LoadLane();
		laneSelect.SendMessage("playLane");
		Vector3 start = GameObject.Find("Sphere").transform.position;
		// A move of a few pixels, then a downward drag from y 360 to y 100. Neither may move the
		// ball or open the results.
		Swipe(512, 300, 515, 310);
		Swipe(512, 360, 512, 100);
		Player.Run(3);
		Assert.Equal(start, GameObject.Find("Sphere").transform.position);
		Assert.False(resultScreen.activeSelf);
	}

	[Fact]
	public void hitting_the_back_wall_at_speed_is_a_crash()
	{
		LoadLane();
		GameObject.Find("Sphere").rigidbody.drag = 0;
		// The back wall is moved out to z 110, the floor is stretched threefold, drag is removed
		// and the pins are hidden. The ball therefore reaches the wall at full speed and earns the
		// headache achievement.
		GameObject.Find("BackWall").transform.position = new Vector3(0, 2, 110);
		GameObject.Find("Floor").transform.localScale = new Vector3(1, 1, 3);
		laneSelect.SendMessage("playLane");
		foreach (GameObject pin in GameObject.Find("Playground").GetComponent<playgroundManager>().myPins) pin.SetActive(false);
		Throw();
		Assert.True(resultScreen.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_headache_paid"));
	}

	[Fact]
	public void continuing_after_a_win_plays_the_next_round_and_after_the_fifth_the_ceremony()
	{
		LoadLane();
		laneSelect.SendMessage("playLane");
		for (int round = 0; round < 5; round++)
		{
			Assert.Equal(round, publicVars.round);
			Throw();
			Assert.True(resultScreen.activeSelf);
			resultScreen.SendMessage("continuePressed");
			// For rounds 1 to 4, continue must hide the result screen. After the fifth round it is
			// not checked, because the ceremony loads next.
			Assert.False(round < 4 && resultScreen.activeSelf);
		}
		Player.Run(1.1f);
		Assert.Equal("Bowling_Final_Ceremony", Application.loadedLevelName);
		// The lane highscore equals the sum of player 0's five saved round scores.
		Assert.Equal(PlayerPrefs.GetInt("Lane_0_highscore"), Enumerable.Range(0, 5).Sum(i => PlayerPrefs.GetInt("0round_" + i + "_points")));
	}

	[Fact]
	public void lanes()
	{
		LoadLane(coins: 300);
		Assert.Equal("Garden Bowl", Text("LaneName"));
		laneSelect.SendMessage("nextLane");
		Player.Run(1.1f);
		Assert.Equal("Lane03", Application.loadedLevelName);
		laneSelect = GameObject.Find("LaneSelect");
		// Lane 1 costs 200, so the 300 coins given to LoadLane leave 100 after buying it.
		Assert.Equal("200", Text("LanePrice"));
		Assert.True(GameObject.Find("BuyBtn").activeSelf);
		laneSelect.SendMessage("buyLane");
		Assert.Equal(100, publicVars.myCoins);
		Assert.Equal(1, PlayerPrefs.GetInt("Lane_1_unlocked"));
		Assert.True(GameObject.Find("PlayBtn").activeSelf);
		laneSelect.SendMessage("playLane");
		// Playing the bought lane flags its played achievement as paid.
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_lane_1_played_paid"));
	}

	[Fact]
	public void buying_a_lane_short_of_coins_opens_the_shop()
	{
		LoadLane(coins: 50);
		publicVars.lastLane = 7;
		// With 50 coins, buying lane 7 opens the coin shop and leaves both the coins and the
		// lane's lock unchanged.
		laneSelect.SendMessage("buyLane");
		Assert.True(GameObject.Find("CoinsShop").GetComponent<moreCoinsManager>().isActivated);
		Assert.Equal(50, publicVars.myCoins);
		Assert.Equal(0, PlayerPrefs.GetInt("Lane_7_unlocked"));
	}

	[Fact]
	public void the_previous_lane_of_the_first_is_the_last()
	{
		LoadLane();
		// From lane 0, prevLane wraps around to lane 7. It saves 7 as lastLane and loads Lane08.
		laneSelect.SendMessage("prevLane");
		Player.Run(1.1f);
		Assert.Equal("Lane08", Application.loadedLevelName);
		Assert.Equal(7, PlayerPrefs.GetInt("lastLane"));
	}
}
