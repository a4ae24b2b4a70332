using System.Linq;
using UnityEngine;
using Xunit;

public class LaneTests : Game
{
	GameObject laneSelect, results;

	// The game's first start, then the lane as its scene loads, with one frame for the scripts' Start.
	void LoadLane(int coins = -1)
	{
		Make<startScript>();
		if (coins >= 0) publicVars.setCoins(coins);
		Scenes.Register();
		Application.LoadLevel("Lane01");
		Player.Frame();
		Player.Frame();
		laneSelect = GameObject.Find("LaneSelect");
		results = GameObject.Find("Playground").GetComponent<playgroundManager>().myResultScreen;
	}

	static void Swipe(float x1, float y1, float x2, float y2)
	{
		Player.SetMouse(new Vector3(x1, y1, 0), true);
		Player.Frame();
		for (int i = 1; i <= 9; i++)
		{
			Player.SetMouse(new Vector3(x1 + (x2 - x1) * i / 9, y1 + (y2 - y1) * i / 9, 0), true);
			Player.Frame();
		}
		Player.SetMouse(new Vector3(x2, y2, 0), false);
		Player.Frame();
	}

	static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	[Fact]
	public void throw_()
	{
		LoadLane();
		laneSelect.SendMessage("playLane");
		Swipe(512, 100, 512, 360);
		Player.Run(8);
		Assert.Empty(Player.errors);
		Assert.True(results.activeSelf);
		Assert.True(publicVars.isFinished);
		Assert.InRange(publicVars.pins, 1, 10);
		Assert.Equal(publicVars.pins * 10, publicVars.points);
		Assert.Equal(publicVars.points, PlayerPrefs.GetInt("0round_0_points"));
		Assert.Equal(publicVars.points.ToString(), Text("Round1"));
		Assert.Equal(200 + 25 + publicVars.pins, publicVars.myCoins);
		Assert.Equal("Round 1/5", Text("RoundLabel"));
	}
}
