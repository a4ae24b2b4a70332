using UnityEngine;
using Xunit;

public class InitTests : Game
{
	[Fact]
	public void init()
	{
		Make<startScript>();
		Assert.Equal(200, publicVars.myCoins);
		Assert.Equal(1, PlayerPrefs.GetInt("Lane_0_unlocked"));
		Assert.Equal(0, PlayerPrefs.GetInt("Lane_1_unlocked"));
		Assert.True(publicVars.soundEnabled && publicVars.musicEnabled && publicVars.adsEnabled);
		Assert.All(publicVars.myPrice, p => Assert.Equal(200, p));
		Assert.Equal(1f, publicVars.myVarsDictFloat["myMultiplier"]);

		publicVars.addCoins(150);
		Restart();
		Make<startScript>();
		Assert.Equal(350, publicVars.myCoins);
	}
}
