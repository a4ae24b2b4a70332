/*
 * Plays the game end to end from its first scene by feeding text commands to Program.Play, then
 * checks the loaded scene, saved prefs, the advert request and that no errors were logged.
 */
using UnityEngine;
using Xunit;

public class StartTests : Game
{
	[Fact]
	public void start_reaches_the_lane_from_the_first_scene()
	{
		using AdServer server = Program.Begin();
		Assert.Equal("Monster_Selection", Application.loadedLevelName);
		foreach (string line in new[] { "send GameModes setPlayerNum 1", "wait 1", "tap 512 476", "wait 1", "send Description buyChar", "send Description acceptChar", "wait 2" })
			Program.Play(line);
		Assert.Equal("loadlevelscene", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("monster_0_unlocked"));
		// The loading scene was asserted above, so Lane01 is expected only after these six further
		// seconds.
		Program.Play("wait 6");
		Assert.Equal("Lane01", Application.loadedLevelName);
		Assert.Contains(server.Received(), r => r["GET"] == "/advert.png");
		Program.Play("send LaneSelect playLane");
		Program.Play("drag 512 100 512 360");
		Program.Play("wait 5");
		Assert.True(PlayerPrefs.GetInt("0round_0_points") > 0);
		Assert.Empty(Player.errors);
	}
}
