/*
 * Drives the final ceremony scene from saved round scores. It checks the ranking labels, the share
 * caption, the camera clip chosen for the player count, and the lane buttons. Each test seeds
 * PlayerPrefs and publicVars.playerNum through Ceremony. Ceremony then registers the scenes, loads
 * the ceremony scene and runs two frames so its scripts have woken and started before any
 * assertion.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CeremonyTests : Game
{
	// Players' five rounds as the lane saved them, then the ceremony as its scene loads.
	void Ceremony(params int[] totals)
	{
		publicVars.playerNum = totals.Length;
		for (int p = 0; p < totals.Length; p++)
		{
			// Player p gets monster ID 10 + p, so player 1 has monster 11. The first test names
			// monster 11 BOB; any player whose monster has no saved name is expected to show as
			// PLAYER n.
			PlayerPrefs.SetInt(p + "MonsterID", 10 + p);
			// Each total is split evenly over five rounds by integer division, so 300 saves 60 a
			// round and sums back to 300. A total not divisible by five sums lower than the value
			// passed.
			for (int r = 0; r < 5; r++) PlayerPrefs.SetInt(p + "round_" + r + "_points", totals[p] / 5);
		}
		Scenes.Register();
		Application.LoadLevel("Bowling_Final_Ceremony");
		// Two frames let the freshly loaded scene's scripts run before the labels are read.
		Player.Frame();
		Player.Frame();
	}


	[Fact]
	public void ceremony()
	{
		PlayerPrefs.SetString("monster_11_name", "BOB");
		Ceremony(100, 300);
		// Rows are ordered by total, highest first. Player 1 (BOB, 300) takes row 1, and player 0,
		// who has no saved name, fills row 2 as PLAYER 1 with 100.
		Assert.Equal(new[] { "BOB", "300", "PLAYER 1", "100" }, new[] { Text("Name1"), Text("Points1"), Text("Name2"), Text("Points2") });
		// With two players, the third and fourth podium objects are expected not to exist.
		Assert.Null(GameObject.Find("Monster3"));
		Assert.Null(GameObject.Find("Monster4"));
		Assert.Equal("We love it! BOB won with 300 points, followed by PLAYER 1 with 100 points!", shareManager.mycaption);
		// After one second, two players get the camFew clip, while the four-player test expects
		// camFour.
		Player.Run(1);
		Assert.Equal("camFew", GameObject.Find("Camera").animation.playing);
		// nextLane is sent first and repeatLane second; 1.1 seconds later Lane03 is the loaded
		// level.
		GameObject.Find("Ceremony").SendMessage("nextLane");
		GameObject.Find("Ceremony").SendMessage("repeatLane");
		Player.Run(1.1f);
		Assert.Equal("Lane03", Application.loadedLevelName);
	}

	[Fact]
	public void four_players_are_ranked_by_their_totals_and_get_the_four_player_clip()
	{
		// The two totals of 400 tie. Player 2 (index 1) is expected to rank above player 4 (index
		// 3), so ties keep the players' order.
		Ceremony(50, 400, 200, 400);
		Assert.Equal(new[] { "400", "400", "200", "50" }, Enumerable.Range(1, 4).Select(i => Text("Points" + i)));
		Assert.Equal(new[] { "PLAYER 2", "PLAYER 4", "PLAYER 3", "PLAYER 1" }, Enumerable.Range(1, 4).Select(i => Text("Name" + i)));
		// With more than two players, the caption lists every follower, separated by commas with
		// "and" before the last, and gives no points for them.
		Assert.Equal("We love it! PLAYER 2 won with 400 points, followed by PLAYER 4, PLAYER 3 and PLAYER 1", shareManager.mycaption);
		Player.Run(1);
		Assert.Equal("camFour", GameObject.Find("Camera").animation.playing);
	}

	[Fact]
	public void one_player_shares_the_lane_and_repeats_it()
	{
		// lastLane 2 selects the lane named Ice Bridge in the caption and the level Lane06 that
		// repeatLane loads.
		publicVars.lastLane = 2;
		Ceremony(250);
		Assert.Equal("I made 250 points in the lane called Ice Bridge!", shareManager.mycaption);
		GameObject.Find("Ceremony").SendMessage("repeatLane");
		Player.Run(1.1f);
		Assert.Equal("Lane06", Application.loadedLevelName);
	}

	[Fact]
	public void share()
	{
		Ceremony(250);
		GameObject share = GameObject.Find("Share");
		share.SendMessage("shareFBPressed");
		share.SendMessage("shareTWPressed");
		// Each share press opens one URL. After 0.3 seconds both are recorded, the Facebook URL
		// first and the Twitter URL second.
		Player.Run(0.3f);
		Assert.Equal(2, Application.openedURLs.Count);
		// The caption is URL-encoded with plus signs for spaces. lastLane is left at its value
		// from load, which gives the lane name Garden Bowl.
		Assert.Contains("&caption=I+made+250+points+in+the+lane+called+Garden+Bowl!&", Application.openedURLs[0]);
		Assert.StartsWith("http://twitter.com/intent/tweet?text=", Application.openedURLs[1]);
		// %3a is an encoded colon, so the tweet text has some prefix ahead of the caption.
		Assert.Contains("%3a+I+made+250+points", Application.openedURLs[1]);
		// Both share achievements are flagged as paid in the save, and the coin count afterwards
		// is expected to be 50.
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_shareFB_paid"));
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_shareTW_paid"));
		Assert.Equal(50, publicVars.myCoins);
	}
}
