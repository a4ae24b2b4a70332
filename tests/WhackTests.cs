/*
 * Builds each whack-a-monster behaviour in code with named animation clips and sounds, sends it
 * messages, steps time through Player, then reads back the clips played, the sounds played and the
 * clones spawned. The tests share publicVars state such as myCoins and isPaused, and each test's
 * timing follows the order of its messages.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The whack-a-monster pieces, sent the messages a whack game sends.
public class WhackTests : Game
{
	public WhackTests() { Make<myTimeScript>(); }

	/// <summary>
	/// Each name becomes a clip added to the Animation under the same name, so the names asserted
	/// in playing and history are the ones given here.
	/// </summary>
	static AnimationClip[] Clips(Animation a, params string[] names)
	{
		return names.Select(n => { AnimationClip c = new AnimationClip { name = n }; a.AddClip(c, n); return c; }).ToArray();
	}

	/// <summary>
	/// Counts spawned copies by the (Clone) suffix Unity gives instantiated objects, so the prefab
	/// itself is not counted.
	/// </summary>
	static int Clones(string name) { return GameObject.FindObjectsOfType<Transform>().Count(t => t.name == name + "(Clone)"); }

	/// <summary>
	/// Every array holds one entry, so any pick from them yields the single name the tests assert.
	/// </summary>
	whackObject Target()
	{
		whackObject w = Make<whackObject>();
		Animation a = w.gameObject.AddComponent<Animation>();
		w.myAudioSource = w.gameObject.AddComponent<AudioSource>();
		w.objectAppearAnim = Clips(a, "appear");
		w.idleAnim = Clips(a, "idle");
		w.whackAnim = Clips(a, "whacked");
		w.objectDisappearAnim = Clips(a, "gone");
		w.objectAppearSound = new[] { new AudioClip { name = "pop" } };
		w.whackSound = new[] { new AudioClip { name = "bonk" } };
		w.whackParticles = new[] { Player.MakePrefab(new GameObject("Stars")) };
		w.whackParticles2 = new[] { Player.MakePrefab(new GameObject("Dust")) };
		w.whackScript = new MonoBehaviour[] { Make<UILabel>() };
		// Starting disabled lets the test see objectWhack turn the script on.
		w.whackScript[0].enabled = false;
		// objectAppear is expected to place the target at this offset, as asserted after 0.1
		// seconds.
		w.startOffset = new Vector3(0, -1, 0);
		return w;
	}

	[Fact]
	public void whack()
	{
		whackObject w = Target();
		w.SendMessage("objectAppear");
		Player.Run(0.1f);
		Assert.Equal(new Vector3(0, -1, 0), w.transform.localPosition);
		Assert.Equal("appear", w.animation.playing);
		w.SendMessage("objectWhack");
		// clearMe after the whack leaves its sound, animation and particles in place, as the
		// asserts below show.
		w.SendMessage("clearMe");
		Assert.Equal(new[] { "pop", "bonk" }, w.myAudioSource.played);
		Assert.Equal(new[] { "appear", "whacked" }, w.animation.history);
		Assert.True(w.whackScript[0].enabled);
		Player.Frame();
		Assert.Equal((1, 1), (Clones("Stars"), Clones("Dust")));
		// The target is alive at 1.0 seconds and destroyed by 1.2, so its removal falls between
		// the two.
		Player.Run(0.9f);
		Assert.True(w);
		Player.Run(0.2f);
		Assert.False(w);
	}

	[Fact]
	public void a_cleared_target_goes_quietly()
	{
		// Cleared first, the target plays only the gone clip, makes no sound and is destroyed
		// within 1.1 seconds.
		whackObject w = Target();
		w.SendMessage("clearMe");
		w.SendMessage("objectDisappear");
		Assert.Equal(new[] { "gone" }, w.animation.history);
		Assert.Empty(w.myAudioSource.played);
		Player.Run(1.1f);
		Assert.False(w);
	}

	/// <summary>
	/// Records which of its two messages a coin or bomb sent to the hole given in initMe.
	/// </summary>
	class Hole : MonoBehaviour
	{
		public string told;
		void whackConfirm() { told = "confirm"; }
		void whackExplosion() { told = "explosion"; }
	}

	[Fact]
	public void coins_and_bombs_tell_their_hole()
	{
		Hole coinHole = Make<Hole>(), bombHole = Make<Hole>();
		whackCoin coin = Make<whackCoin>();
		whackBomb bomb = Make<whackBomb>();
		coin.SendMessage("initMe", coinHole.gameObject);
		bomb.SendMessage("initMe", bombHole.gameObject);
		// Each item is handed its own GameObject, and one coin is expected to leave myCoins at 10.
		coin.SendMessage("whackOnce", coin.gameObject);
		bomb.SendMessage("whackOnce", bomb.gameObject);
		Assert.Equal(10, publicVars.myCoins);
		Assert.Equal(("confirm", "explosion"), (coinHole.told, bombHole.told));
	}

	[Fact]
	public void the_main_monster_faces_its_target_then_the_camera()
	{
		mainMonsterBehaviour m = Make<mainMonsterBehaviour>();
		alwaysLookAt look = m.gameObject.AddComponent<alwaysLookAt>();
		Animation a = m.gameObject.AddComponent<Animation>();
		m.myIdleAnim = Clips(a, "idle")[0];
		m.myKOAnim = Clips(a, "ko")[0];
		m.myWhackAnim = Clips(a, "whack");
		m.myMissDieAnim = Clips(a, "miss");
		m.myBombDieAnim = Clips(a, "boom");
		m.myNewHighscoreAnim = Clips(a, "cheer");
		m.myAudioSource = m.gameObject.AddComponent<AudioSource>();
		m.myMissDieSound = new[] { new AudioClip { name = "ouch" } };
		// After 3.2 seconds alwaysLookAt is expected to face the camera set here.
		m.SendMessage("setCamera", new GameObject("Camera"));
		GameObject hole = new GameObject("Hole");
		Player.Run(3.2f);
		Assert.Same(m.myCamera, look.lookAtObject);
		// whackAt turns the look target to the hole at once and plays whack; after 3.2 more
		// seconds idle has played and the camera is the target again.
		m.SendMessage("whackAt", hole);
		Assert.Same(hole, look.lookAtObject);
		Assert.Equal("whack", a.playing);
		Player.Run(3.2f);
		Assert.Contains("idle", a.history);
		Assert.Same(m.myCamera, look.lookAtObject);
		m.SendMessage("jumpToObject", hole);
		Assert.Same(hole, m.myTargetHole);
		// The three deaths play ko, boom and miss in order, and only the miss death plays a sound.
		m.SendMessage("setDead");
		m.SendMessage("dieAnimBomb");
		m.SendMessage("dieAnimMisses");
		Assert.Equal(new[] { "ko", "boom", "miss" }, a.history.Skip(a.history.Count - 3));
		Assert.Equal(new[] { "ouch" }, m.myAudioSource.played);
		// newHighscore raises missOver, which is expected to clear within 5.1 seconds, leaving
		// idle as the last clip.
		m.SendMessage("newHighscore");
		Assert.True(m.missOver);
		Player.Run(5.1f);
		Assert.False(m.missOver);
		Assert.Equal("idle", a.history.Last());
	}

	[Fact]
	public void the_zoom_goes_in_on_pause_and_out_on_resume()
	{
		whackZoomInBehaviour zoom = Make<whackZoomInBehaviour>();
		Animation a = zoom.gameObject.AddComponent<Animation>();
		zoom.zoomInAnim = Clips(a, "in")[0];
		zoom.zoomOutAnim = Clips(a, "out")[0];
		// Half a second of pause then half a second of play is expected to give exactly one
		// zoom-in followed by one zoom-out.
		publicVars.isPaused = true;
		Player.Run(0.5f);
		publicVars.isPaused = false;
		Player.Run(0.5f);
		Assert.Equal(new[] { "in", "out" }, a.history);
	}
}
