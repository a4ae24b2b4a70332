/*
 * Builds UI behaviours in code, sends them the messages their scenes would send, and steps frames
 * or time through Player before each check. State passes between behaviours and tests through
 * publicVars statics and PlayerPrefs, which the asserts read back after the step under test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Tooltips, labels and sound, wired as their scenes wire them.
public class UiTests : Game
{
	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts with a myTimeScript in place.
	/// </summary>
	public UiTests() { Make<myTimeScript>(); }

	/// <summary>
	/// The name matters beyond lookup: the shown flag is saved as tooltip_&lt;name&gt;_shown, which
	/// the tests read back; each tooltip gets its own fresh background object.
	/// </summary>
	static tooltip Tip(string name, bool repeat = false)
	{
		tooltip t = Make<tooltip>(name);
		t.myBackground = new GameObject(name + "BG");
		t.repeatShowing = repeat;
		return t;
	}

	[Fact]
	public void tooltips()
	{
		tooltip t = Tip("tipA");
		t.SendMessage("initMe");
		Assert.True(publicVars.gameDisabled && t.myBackground.activeSelf);
		t.SendMessage("hideMe");
		Assert.False(publicVars.gameDisabled || t.gameObject.activeSelf);
		// After hideMe, reactivating a non-repeating tooltip and calling initMe again shows
		// nothing, so both it and its background end up inactive.
		t.gameObject.SetActive(true);
		t.SendMessage("initMe");
		Assert.False(t.gameObject.activeSelf || t.myBackground.activeSelf);
	}

	[Fact]
	public void a_repeating_tooltip_shows_each_time_until_accepted()
	{
		tooltip t = Tip("tipB", repeat: true);
		t.SendMessage("initMe");
		t.SendMessage("hideMe");
		t.gameObject.SetActive(true);
		// With repeatShowing set, the second initMe shows the tooltip again.
		t.SendMessage("initMe");
		Assert.True(t.gameObject.activeSelf);
		// onlyAccept records the shown flag but leaves the tooltip up and the game disabled,
		// unlike acceptAndHide below.
		t.SendMessage("onlyAccept");
		Assert.True(t.gameObject.activeSelf && publicVars.gameDisabled);
		Assert.Equal(1, PlayerPrefs.GetInt("tooltip_tipB_shown"));
		tooltip u = Tip("tipC", repeat: true);
		u.SendMessage("initMe");
		u.SendMessage("acceptAndHide");
		// Hiding and giving the game back are checked after 0.1 seconds of play, not straight
		// after acceptAndHide.
		Player.Run(0.1f);
		Assert.False(u.gameObject.activeSelf || publicVars.gameDisabled);
		Assert.Equal(1, PlayerPrefs.GetInt("tooltip_tipC_shown"));
	}

	[Fact]
	public void the_manager_shows_the_first_tooltip_then_one_candidate()
	{
		tooltipmanagerMS m = Make<tooltipmanagerMS>();
		m.myBackground = new GameObject("ManagerBG");
		m.firstTooltip = Tip("first").gameObject;
		m.tooltips = new[] { Tip("one").gameObject, Tip("two").gameObject };
		// With showOnStart, the manager is expected to show firstTooltip within 0.2 seconds on its
		// own, and none of the candidates.
		m.showOnStart = true;
		Player.Run(0.2f);
		Assert.True(m.firstTooltip.activeSelf && publicVars.tooltipShown);
		Assert.DoesNotContain(m.tooltips, t => t.activeSelf);
		m.firstTooltip.SendMessage("hideMe");
		// Marking "one" as shown leaves "two" as the only unshown candidate, and the test expects
		// showToolTip to pick it.
		PlayerPrefs.SetInt("tooltip_one_shown", 1);
		m.SendMessage("showToolTip");
		Player.Run(0.2f);
		Assert.False(m.firstTooltip.activeSelf || m.tooltips[0].activeSelf);
		Assert.True(m.tooltips[1].activeSelf && m.myBackground.activeSelf);
		m.tooltips[1].SendMessage("hideMe");
		// The first tooltip has already been shown, so the test expects showFirstToolTip to show
		// neither it nor any candidate.
		m.SendMessage("showFirstToolTip");
		Player.Run(0.2f);
		Assert.False(m.tooltips.Any(t => t.activeSelf) || m.firstTooltip.activeSelf);
	}

	[Fact]
	public void a_manager_that_shows_no_tooltip_gives_the_game_back()
	{
		tooltipmanagerMS m = Make<tooltipmanagerMS>();
		m.myBackground = new GameObject("ManagerBG");
		m.tooltips = new[] { Tip("one").gameObject, Tip("two").gameObject };
		// The candidates share the manager's background, so a candidate showing itself would also
		// turn that background on and fail the check below.
		foreach (GameObject t in m.tooltips) t.GetComponent<tooltip>().myBackground = m.myBackground;
		// With probability 0 no candidate is shown, and the manager is expected to re-enable the
		// game and hide its background rather than leave the game disabled.
		m.tooltipProbability = 0;
		m.SendMessage("showToolTip");
		Player.Run(0.2f);
		Assert.False(publicVars.gameDisabled || m.myBackground.activeSelf || m.tooltips.Any(t => t.activeSelf));
		m.firstTooltip = Tip("first").gameObject;
		// With the first tooltip already marked shown, showFirstToolTip is also expected to hand
		// the game back.
		PlayerPrefs.SetInt("tooltip_first_shown", 1);
		m.SendMessage("showFirstToolTip");
		Player.Run(0.2f);
		Assert.False(publicVars.gameDisabled || m.myBackground.activeSelf);
	}

	[Fact]
	public void labels()
	{
		publicVars.points = 120;
		PlayerPrefs.SetInt("totalPoints", 5000);
		PlayerPrefs.SetInt("0MonsterID", 4);
		PlayerPrefs.SetString("monster_4_name", "ZED");
		UILabel points = Make<UILabel>(), total = Make<UILabel>(), name = Make<UILabel>(), other = Make<UILabel>();
		// The total label starts at 0 and should read 5000 from the totalPoints pref after one
		// frame.
		total.text = "0";
		points.gameObject.AddComponent<pointLookup>().myLabel = points;
		total.gameObject.AddComponent<TotalScoreLookup>().myLabel = total;
		name.gameObject.AddComponent<monsterNameScript>().myLabel = name;
		Player.Frame();
		Assert.Equal(("120", "5000", "ZED"), (points.text, total.text, name.text));
		publicVars.points = 130;
		// No name is saved for monster 5 in this test, so the new label expects CRAZY MONSTER,
		// while the points label keeps following publicVars.points each frame.
		PlayerPrefs.SetInt("0MonsterID", 5);
		other.gameObject.AddComponent<monsterNameScript>().myLabel = other;
		Player.Frame();
		Assert.Equal(("130", "CRAZY MONSTER"), (points.text, other.text));
	}

	[Fact]
	public void audio()
	{
		// Only soundEnabled is saved, and music is expected to start off.
		PlayerPrefs.SetInt("soundEnabled", 1);
		soundSwitch sound = Make<soundSwitch>();
		sound.myOnSymbol = new GameObject("On");
		sound.myOffSymbol = new GameObject("Off");
		musicSwitch music = Make<musicSwitch>();
		music.myOnSymbol = new GameObject("MusicOn");
		music.myOffSymbol = new GameObject("MusicOff");
		Player.Frame();
		Assert.True(publicVars.soundEnabled && sound.myOnSymbol.activeSelf && !sound.myOffSymbol.activeSelf);
		Assert.False(publicVars.musicEnabled || music.myOnSymbol.activeSelf);
		sound.SendMessage("switchSound");
		music.SendMessage("switchMusic");
		// Each switch flips its flag and writes it to PlayerPrefs at once, without waiting for a
		// frame.
		Assert.Equal((0, 1), (PlayerPrefs.GetInt("soundEnabled"), PlayerPrefs.GetInt("musicEnabled")));
		Assert.True(!publicVars.soundEnabled && sound.myOffSymbol.activeSelf && publicVars.musicEnabled && music.myOnSymbol.activeSelf);
		// Setting the flag back by hand is undone on the next frame, so the saved 0 wins over the
		// in-memory value.
		publicVars.soundEnabled = true;
		Player.Frame();
		Assert.False(publicVars.soundEnabled);
		Application.Quit();
		// The prefs written by the switches are expected to be read back unchanged after Restart.
		Restart();
		Assert.Equal((0, 1), (PlayerPrefs.GetInt("soundEnabled"), PlayerPrefs.GetInt("musicEnabled")));
	}

	/// <summary>
	/// Builds a Music with its own AudioSource and three named clips, at indexes 0 to 2.
	/// </summary>
	Music Player3Songs()
	{
		Music m = Make<Music>();
		m.myAudioSource = m.gameObject.AddComponent<AudioSource>();
		m.mySongs = new[] { new AudioClip { name = "a" }, new AudioClip { name = "b" }, new AudioClip { name = "c" } };
		return m;
	}

	[Fact]
	public void music_plays_stops_and_changes_its_song()
	{
		Music m = Player3Songs();
		Player.Frame();
		Assert.True(m.myAudioSource.isPlaying);
		// A new songNum changes the clip on the next frame and is stored as oldSong.
		publicVars.songNum = 2;
		Player.Frame();
		Assert.Equal("c", m.myAudioSource.clip.name);
		Assert.Equal(2, PlayerPrefs.GetInt("oldSong"));
		// 3 is past the last index, 2, and the test expects songNum to end at 2.
		publicVars.songNum = 3;
		Player.Frame();
		Assert.Equal(2, publicVars.songNum);
		publicVars.musicEnabled = false;
		Player.Frame();
		Assert.False(m.myAudioSource.isPlaying);
	}

	[Fact]
	public void music_keeps_its_place_over_a_scene_load_and_blends_its_pitch()
	{
		// Scenes.Register lets Bowling_Final_Ceremony be loaded; the Music object must survive the
		// load with its playback time matching to one decimal place.
		Scenes.Register();
		Music m = Player3Songs();
		Player.Run(2);
		float at = m.myAudioSource.time;
		Application.LoadLevel("Bowling_Final_Ceremony");
		Player.Frame();
		Assert.True(m);
		Assert.Equal(at, m.myAudioSource.time, 1);
		Assert.Equal(10, m.myLevel);
		// smoothPitch toward 2 is expected to reach 2, to three decimals, within 1.1 seconds.
		m.SendMessage("smoothPitch", 2f);
		Player.Run(1.1f);
		Assert.Equal(2, m.myAudioSource.pitch, 3);
	}

	[Fact]
	public void the_listener_follows_the_sound_flag()
	{
		soundListenerEnabler listener = Make<soundListenerEnabler>();
		listener.myAudioSource = listener.gameObject.AddComponent<AudioSource>();
		listener.myAudioSource.clip = new AudioClip { name = "ambience" };
		Player.Frame();
		Assert.True(listener.myAudioSource.isPlaying);
		// The stop is checked after 1.1 seconds of play, not on the next frame.
		publicVars.soundEnabled = false;
		Player.Run(1.1f);
		Assert.False(listener.myAudioSource.isPlaying);
	}
}
