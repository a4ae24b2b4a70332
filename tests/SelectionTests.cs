/*
 * Plays the monster selection scene, level 0, through command strings given to Program.Play: send,
 * tap, drag, wait and key. Load registers the scenes, loads level 0, runs one second, and keeps
 * the carousel camera CamX, the Camera and the Description panel that most tests inspect. The
 * tests go from choosing a game mode, through browsing the two-row monster carousel and zooming
 * onto a monster, to buying, naming and accepting it, and to the coin shop. Several tests seed
 * PlayerPrefs before Load to start from an existing save.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The first scene as the start loads it, played through the start's own taps, drags and messages.
public class SelectionTests : Game
{
	GameObject camX, camera, description;

	void Load()
	{
		Scenes.Register();
		Application.LoadLevel(0);
		Player.Run(1);
		camX = GameObject.Find("CamX");
		camera = GameObject.Find("Camera");
		description = GameObject.Find("Description");
	}

	/// <summary>
	/// Returns the Monsters children in hierarchy order, so index i is monster i, as browse checks.
	/// </summary>
	static GameObject[] Monsters() { return GameObject.Find("Monsters").transform.Cast<Transform>().Select(t => t.gameObject).ToArray(); }

	static GameObject Child(GameObject go, string name) { return go.transform.Cast<Transform>().First(t => t.name == name).gameObject; }

	// One player, the carousel at monster 0's column, then a tap on monster 0.
	void PickFirst()
	{
		Program.Play("send GameModes setPlayerNum 1");
		Program.Play("wait 1");
		// (512, 476) is where monster 0 sits on screen once the carousel rests at its column.
		Program.Play("tap 512 476");
		Program.Play("wait 1");
	}

	[Fact]
	public void quit()
	{
		// Main plays the commands read from standard input. Escape presses are mixed with a wait
		// and with mode changes, and the run must log exactly one quit.
		Console.SetIn(new StringReader("key Escape\nwait 1.1\nkey Escape\nsend GameModes setPlayerNum 2\nkey Escape\nsend GameModes backToMain\n"));
		Program.Main(new string[0]);
		Assert.Equal(2, publicVars.playerNum);
		Assert.False(publicVars.mainMenuActive);
		Assert.Single(Player.log, "[quit]");
	}

	[Fact]
	public void modes()
	{
		Load();
		Assert.Equal("PLEASE SELECT A GAME MODE!", Text("ChooseSign"));
		Assert.StartsWith("GO TO THE SHOP", Text("SmallTooltip"));
		// With ads on, two-player mode shows only its greyed-out button.
		Assert.Null(GameObject.Find("2PlayersBtn"));
		Assert.NotNull(GameObject.Find("2PlayersGrey"));
		// With monster 5 saved as player 0's choice, choosing two players moves the carousel to
		// that monster's column: x = −1.3 × (5 / 2) = −2.6.
		PlayerPrefs.SetInt("0MonsterID", 5);
		Program.Play("send GameModes setPlayerNum 2");
		Assert.Equal(2, publicVars.playerNum);
		Assert.Equal("PLAYER 1, PLEASE CHOOSE YOUR MONSTER!", Text("ChooseSign"));
		Program.Play("wait 1");
		Assert.Equal(-2.6f, camX.transform.position.x, 3);
		Program.Play("send GameModes backToMain");
		Program.Play("wait 1");
		// backToMain returns the carousel camera to x 8 and marks the main menu active.
		Assert.Equal(8, camX.transform.position.x, 3);
		Assert.True(publicVars.mainMenuActive);
	}

	[Fact]
	public void with_ads_off_the_modes_offer_multiplayer()
	{
		Load();
		// Turning ads off in the save and restarting the modes switches the tooltip to ENJOY and
		// enables the two-player button.
		PlayerPrefs.SetInt("adsEnabled", 0);
		Program.Play("send GameModes restartGameModes");
		Assert.StartsWith("ENJOY ", Text("SmallTooltip"));
		Assert.NotNull(GameObject.Find("2PlayersBtn"));
		Assert.Null(GameObject.Find("2PlayersGrey"));
		Program.Play("send GameModes setPlayerNum 1");
		Assert.Equal("PLEASE CHOOSE YOUR MONSTER!", Text("ChooseSign"));
	}

	[Fact]
	public void browse()
	{
		PlayerPrefs.SetInt("isInited", 1);
		PlayerPrefs.SetInt("monster_4_unlocked", 1);
		Load();
		GameObject[] monsters = Monsters();
		Assert.Equal(100, monsters.Length);
		for (int i = 0; i < 100; i++)
		{
			// Monsters form two rows. Even indexes sit at y 1.2 and odd ones at y −0.1, and each
			// pair shares a column, the columns 1.3 apart going left. For example, monster 5 sits
			// at (−2.6, −0.1).
			Assert.Equal(new Vector3(-1.3f * (i / 2), i % 2 == 0 ? 1.2f : -0.1f, 0), monsters[i].transform.position);
			// Each monster's first child shows the texture named in myTextureArray at that
			// monster's index.
			Assert.Equal(publicVars.myTextureArray[i], monsters[i].transform.Cast<Transform>().First().renderer.material.mainTexture.name);
		}
		Program.Play("send GameModes setPlayerNum 1");
		Program.Play("wait 1");
		// Only monster 4 is unlocked, so its Available child is active while monster 6's is not.
		// Monster 40, far from the start, has its model hidden.
		Assert.True(Child(monsters[4], "Available").activeSelf);
		Assert.False(Child(monsters[6], "Available").activeSelf);
		Assert.False(Child(monsters[40], "Model").activeSelf);
		Program.Play("drag 700 300 200 300");
		Program.Play("wait 3");
		float x = camX.transform.position.x;
		// A leftward drag moves the carousel left, and it comes to rest on a multiple of 1.3,
		// exactly on a column.
		Assert.True(x < -1, "the carousel moved left: " + x);
		Assert.Equal(0, x / 1.3f - Mathf.Round(x / 1.3f), 3);
		// The monster in the camera's column shows its model. Once the carousel is beyond x −8,
		// monster 0's model must be hidden.
		Assert.True(Child(monsters.First(m => Mathf.Abs(m.transform.position.x - x) < 0.1f), "Model").activeSelf);
		Assert.False(Child(monsters[0], "Model").activeSelf && x < -8);
		// A drag that stops before the finger lifts still lands on a slot.
		Player.SetMouse(new Vector3(500, 300, 0), true);
		Player.Frame();
		Player.SetMouse(new Vector3(380, 300, 0), true);
		// The finger rests for half a second before lifting. The carousel must still leave x and
		// settle on a column.
		Player.Run(0.5f);
		Player.SetMouse(new Vector3(380, 300, 0), false);
		Program.Play("wait 1");
		float y = camX.transform.position.x;
		Assert.NotEqual(x, y, 2);
		Assert.Equal(0, y / 1.3f - Mathf.Round(y / 1.3f), 3);
	}

	[Fact]
	public void the_carousel_stays_within_its_limits()
	{
		Load();
		Program.Play("send GameModes setPlayerNum 1");
		Program.Play("wait 1");
		Program.Play("drag 200 300 900 300");
		Program.Play("wait 3");
		// Dragging right past the start clamps the carousel at x 0.
		Assert.Equal(0, camX.transform.position.x, 3);
		camX.SendMessage("setTargetPos", -100f);
		Program.Play("wait 1");
		// A target of −100 clamps at −63.7 = −1.3 × 49, the last of the 50 columns that hold 100
		// monsters.
		Assert.Equal(-63.7f, camX.transform.position.x, 3);
	}

	[Fact]
	public void zoom()
	{
		Load();
		GameObject camY = GameObject.Find("CamY");
		camY.SendMessage("setTargetPos", true);
		Program.Play("wait 1");
		// CamY rises to 0.6 when targeted and returns to 0 after resetTargetPos.
		Assert.Equal(0.6f, camY.transform.position.y, 1);
		camY.SendMessage("resetTargetPos");
		Program.Play("wait 1");
		Assert.Equal(0, camY.transform.position.y, 1);
		camera.SendMessage("startZDrive");
		Program.Play("wait 1");
		// startZDrive brings the camera from z −10 to −7 and shows the cancel button.
		Assert.Equal(-7, camera.transform.position.z, 1);
		Assert.NotNull(GameObject.Find("CancelBtn"));
		publicVars.selectionCamActive = false;
		// exitZDrive hides the cancel button at once, then drives back to −10 and sets
		// selectionCamActive and monsterSelectEnabled again, even though selectionCamActive was
		// cleared just before.
		camera.SendMessage("exitZDrive");
		Assert.Null(GameObject.Find("CancelBtn"));
		Program.Play("wait 1");
		Assert.Equal(-10, camera.transform.position.z, 1);
		Assert.True(publicVars.selectionCamActive && publicVars.monsterSelectEnabled);
	}

	[Fact]
	public void getting_back_from_a_zoom_jumps_in_and_drives_out()
	{
		Load();
		camera.SendMessage("getBackFromZoom");
		// getBackFromZoom jumps straight to z −7 with the name input shown, then drives back to
		// −10 within two seconds.
		Assert.Equal(-7, camera.transform.position.z, 3);
		Assert.NotNull(GameObject.Find("NameInput"));
		Program.Play("wait 2");
		Assert.Equal(-10, camera.transform.position.z, 1);
	}

	[Fact]
	public void pick()
	{
		Load();
		PickFirst();
		monsterDescriptionManager details = description.GetComponent<monsterDescriptionManager>();
		// The tap targets monster 0 in the description, plays select on its model, zooms the
		// camera to −7 and offers the buy button.
		Assert.Equal(0, details.myMonsterID);
		Assert.Same(Monsters()[0], details.myTarget);
		Assert.Contains("select", Child(Monsters()[0], "Model").animation.history);
		Assert.Equal(-7, camera.transform.position.z, 1);
		Assert.NotNull(GameObject.Find("BuyBtn"));
	}

	[Fact]
	public void a_drag_over_a_monster_picks_nothing()
	{
		Load();
		Program.Play("send GameModes setPlayerNum 1");
		Program.Play("wait 1");
		// A drag that starts on monster 0 moves the carousel instead of tapping, so nothing is
		// picked.
		Program.Play("drag 512 476 470 476");
		Program.Play("wait 1");
		Assert.Null(description.GetComponent<monsterDescriptionManager>().myTarget);
		Assert.DoesNotContain("select", Child(Monsters()[0], "Model").animation.history);
	}

	[Fact]
	public void the_second_player_cannot_take_the_first_players_monster()
	{
		Load();
		PlayerPrefs.SetInt("monster_0_unlocked", 1);
		Program.Play("send GameModes setPlayerNum 2");
		Program.Play("wait 1");
		Program.Play("tap 512 476");
		Program.Play("wait 1");
		// Player 1 accepts monster 0, which passes the turn to player 2 (lastPlayer 1). Player 2's
		// tap on the same monster then plays notPossible.
		Program.Play("send Description acceptChar");
		Assert.Equal(1, publicVars.lastPlayer);
		Program.Play("send Description hideMe");
		Program.Play("send Camera exitZDrive");
		Program.Play("wait 1");
		Program.Play("tap 512 476");
		Assert.Contains("notPossible", Child(Monsters()[0], "Model").animation.history);
	}

	[Fact]
	public void details()
	{
		Load();
		PickFirst();
		Assert.Equal("COST: 200", Text("Price"));
		Program.Play("send Description buyChar");
		Program.Play("wait 0.5");
		// Buying at 200 from the fresh balance of 200 leaves 0, plus 25 for the owner achievement
		// on the first purchase.
		Assert.Equal(25, publicVars.myCoins);
		Assert.Equal(1, PlayerPrefs.GetInt("monster_0_unlocked"));
		Assert.True(publicVars.ownership[0]);
		Assert.NotNull(GameObject.Find("AcceptBtn"));
		Assert.Null(GameObject.Find("BuyBtn"));
		// A name typed into the label is saved as monster_0_name when the panel hides.
		description.GetComponent<monsterDescriptionManager>().myNameLabel.text = "ZED";
		Program.Play("send Description hideMe");
		Assert.Equal("ZED", PlayerPrefs.GetString("monster_0_name"));
	}

	[Fact]
	public void a_price_above_the_coins_asks_for_a_recharge_and_buying_opens_the_shop()
	{
		PlayerPrefs.SetInt("isInited", 1);
		PlayerPrefs.SetInt("monster_5_unlocked", 1);
		PlayerPrefs.SetInt("myCoins", 150);
		Load();
		PickFirst();
		// 150 coins are short of the 200 price, so the price line adds the recharge hint. Buying
		// then opens the shop and leaves the coins at 150.
		Assert.Equal("COST: 200 | RECHARGE AT SHOP!", Text("Price"));
		Assert.NotNull(GameObject.Find("CantAffordTooltip"));
		Program.Play("send Description buyChar");
		Assert.True(GameObject.Find("CoinsShop").GetComponent<moreCoinsManager>().isActivated);
		Assert.Equal(150, publicVars.myCoins);
	}

	[Fact]
	public void the_owner_achievement_is_paid_once_and_prices_follow_the_unlocks()
	{
		Load();
		publicVars.setCoins(600);
		publicVars.loadPrefs();
		// After loadPrefs at 600 coins, monster 0 is priced 600. Buying it leaves 600 − 600 + 25 =
		// 25, and monster 1 is then priced 200.
		Assert.Equal(600, publicVars.myPrice[0]);
		PickFirst();
		Program.Play("send Description buyChar");
		Assert.Equal(25, publicVars.myCoins);
		Assert.Equal(200, publicVars.myPrice[1]);
		publicVars.addCoins(200);
		description.SendMessage("initMonster", 1);
		Program.Play("send Description buyChar");
		// Adding 200 and buying monster 1 leaves 225 − 200 = 25, so the owner achievement does not
		// pay a second time. With two monsters owned the multiplier is 1 + 2 × 0.04 = 1.08.
		Assert.Equal(25, publicVars.myCoins);
		Assert.Equal(1.08f, publicVars.myVarsDictFloat["myMultiplier"]);
	}

	[Fact]
	public void accept()
	{
		Load();
		PickFirst();
		Program.Play("send Description buyChar");
		Program.Play("send Description acceptChar");
		Program.Play("wait 1.6");
		// With ads on, accepting goes through loadlevelscene with Lane01 queued as the next scene.
		// The chosen ID and the default name CRAZY MONSTER are saved.
		Assert.Equal("loadlevelscene", Application.loadedLevelName);
		Assert.Equal("Lane01", publicVars.myNextScene);
		Assert.Equal(0, PlayerPrefs.GetInt("0MonsterID", -1));
		Assert.Equal("CRAZY MONSTER", PlayerPrefs.GetString("monster_0_name"));
	}

	[Fact]
	public void with_ads_off_accepting_goes_to_the_lane()
	{
		PlayerPrefs.SetInt("isInited", 1);
		PlayerPrefs.SetInt("adsEnabled", 0);
		PlayerPrefs.SetInt("monster_0_unlocked", 1);
		Load();
		PickFirst();
		Program.Play("send Description acceptChar");
		Program.Play("wait 1.6");
		// With ads off, the same accept loads Lane01 directly.
		Assert.Equal("Lane01", Application.loadedLevelName);
	}

	[Fact]
	public void with_two_players_accepting_moves_to_the_second_players_prompt()
	{
		PlayerPrefs.SetInt("isInited", 1);
		PlayerPrefs.SetInt("adsEnabled", 0);
		PlayerPrefs.SetInt("monster_0_unlocked", 1);
		Load();
		Program.Play("send GameModes setPlayerNum 2");
		Program.Play("wait 1");
		Program.Play("tap 512 476");
		Program.Play("wait 1");
		Program.Play("send Description acceptChar");
		// With two players, player 1's accept prompts player 2 and shows player 1's sign. Two
		// seconds later Monster_Selection is the loaded level.
		Assert.Equal("PLAYER 2, PLEASE CHOOSE YOUR MONSTER!", Text("ChooseSign"));
		Assert.NotNull(GameObject.Find("Player1Sign"));
		Program.Play("wait 2");
		Assert.Equal("Monster_Selection", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("small", 2000)]
	[InlineData("medium", 5000)]
	[InlineData("big", 20000)]
	[InlineData("massive", 50000)]
	public void shop(string pack, int coins)
	{
		Load();
		Program.Play("send CoinsShop activateMe");
		Assert.NotNull(GameObject.Find("ShopPanel"));
		Assert.False(publicVars.monsterSelectEnabled);
		Program.Play("send CoinsShop coinsPressed " + pack);
		// Any pack adds its coins plus 25 on top of the starting 200, turns ads off both in memory
		// and in the save, and unlocks selection.
		Assert.Equal(200 + coins + 25, publicVars.myCoins);
		Assert.False(publicVars.adsEnabled);
		Assert.Equal(0, PlayerPrefs.GetInt("adsEnabled"));
		Assert.StartsWith("ENJOY ", Text("SmallTooltip"));
		Assert.True(publicVars.monsterSelectEnabled);
		Program.Play("wait 2");
		Assert.Null(GameObject.Find("ShopPanel"));
		Program.Play("send CoinsShop coinsPressed small");
		// Within two seconds the panel has closed. A second small pack adds exactly 2000, with no
		// further 25.
		Assert.Equal(200 + coins + 25 + 2000, publicVars.myCoins);
	}

	[Fact]
	public void cancelling_the_shop_over_the_details_keeps_the_carousel_locked()
	{
		Load();
		PickFirst();
		Program.Play("send CoinsShop activateMe");
		Program.Play("send CoinsShop cancelBtn");
		// Cancelling a shop opened over the details keeps selection locked. Only hiding the
		// description unlocks it again.
		Assert.False(publicVars.monsterSelectEnabled);
		Program.Play("send Description hideMe");
		Assert.True(publicVars.monsterSelectEnabled);
	}
}
