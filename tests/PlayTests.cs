/*
 * Checks what happens on the lane once play begins. Play loads the lane, keeps the ball (Sphere),
 * sends playLane and runs one frame. Launch swipes upward and runs one frame, so the ball has its
 * launch velocity but has barely moved. Each test then steers, places objects in the ball's path,
 * or pauses, and checks the ball's motion and the game state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs that live on the lane: steering, pickups and the pause freeze.
public class PlayTests : OnLane
{
	GameObject ball;

	void Play()
	{
		LoadLane();
		ball = GameObject.Find("Sphere");
		laneSelect.SendMessage("playLane");
		Player.Frame();
	}

	static void Launch()
	{
		Swipe(512, 100, 512, 360);
		Player.Frame();
	}

	[Fact]
	public void steer()
	{
		Play();
		Player.SetKey(KeyCode.RightArrow, true);
		Player.Frame();
		// Holding the right arrow for one frame moves the ball 10 units per second × 1/30 s ≈
		// 0.333 along x, and tilts the monster.
		Assert.Equal(10 / 30f, ball.transform.position.x, 3);
		Assert.NotEqual(0, GameObject.Find("Monster").transform.localEulerAngles.z);
		Player.SetKey(KeyCode.RightArrow, false);
		Player.Frame();
		Launch();
		// After launch, a 512-pixel swipe to the right, half of a 1024-pixel-wide screen, sets the
		// sideways speed to 20.
		Swipe(300, 300, 812, 300);
		Assert.Equal(20, ball.rigidbody.velocity.x, 0);
		// One left-arrow press then takes 8 off, leaving 12.
		Program.Play("key LeftArrow");
		Assert.Equal(12, ball.rigidbody.velocity.x, 0);
	}

	[Fact]
	public void a_quarter_screen_swipe_after_launch_gives_half_the_impulse_and_left_is_negative()
	{
		Play();
		Launch();
		// Going from x 600 to x 344 is 256 pixels to the left, a quarter of the screen. The result
		// is −10, half the 20 given by a half-screen swipe.
		Swipe(600, 300, 344, 300);
		Assert.Equal(-10, ball.rigidbody.velocity.x, 0);
	}

	[Fact]
	public void pickups()
	{
		Play();
		GameObject star = GameObject.FindObjectsOfType<starCoinScript>()[0].gameObject;
		// The star is placed on the ball's path at z 8, so the launched ball collects it within
		// the first second.
		star.transform.position = new Vector3(0, 0.5f, 8);
		Launch();
		Player.Run(1);
		Assert.Equal(1, publicVars.stars);
		// Collecting the star hides its first child. After continuing to the next round the star
		// count returns to 0 and the child shows again.
		Assert.False(star.transform.Cast<Transform>().First().gameObject.activeSelf);
		Player.Run(4);
		resultScreen.SendMessage("continuePressed");
		Player.Run(0.1f);
		Assert.Equal(0, publicVars.stars);
		Assert.True(star.transform.Cast<Transform>().First().gameObject.activeSelf);
	}

	[Fact]
	public void a_bomb_pushes_once_a_trigger_sends_its_command_and_the_pusher_shouts_at_the_ball()
	{
		Play();
		GameObject bomb = new GameObject("Bomb");
		bomb.transform.position = new Vector3(0, 0.5f, 5);
		bomb.AddComponent<BoxCollider>().isTrigger = true;
		// The bomb at z 5 carries a push of (50, 0, 0). Once the ball hits it, the bomb is gone
		// and the ball's sideways speed is about 10.
		bomb.AddComponent<touchExplosion>().myBombVector = new Vector3(50, 0, 0);
		GameObject trigger = new GameObject("Trigger");
		trigger.transform.position = new Vector3(0, 0.5f, 12);
		BoxCollider wide = trigger.AddComponent<BoxCollider>();
		wide.isTrigger = true;
		wide.size = new Vector3(20, 2, 1);
		touchTrigger t = trigger.AddComponent<touchTrigger>();
		t.myTriggerObject = ball;
		// When the ball enters the wide trigger at z 12, activateMe is sent to the coin shop,
		// which the test sees as the shop being activated.
		t.myInterface = GameObject.Find("CoinsShop");
		t.myCommand = "activateMe";
		GameObject pusher = new GameObject("Pusher");
		pusher.transform.position = new Vector3(0, 1, 20);
		pusher.AddComponent<BoxCollider>().size = new Vector3(40, 2, 1);
		angryPusherOnCrash angry = pusher.AddComponent<angryPusherOnCrash>();
		angry.myAudioSource = pusher.AddComponent<AudioSource>();
		angry.myAngrySound = new[] { new AudioClip { name = "grr" } };
		// The pins are hidden and the drag removed, so the ball travels on to the trigger and then
		// to the pusher wall at z 20.
		foreach (GameObject pin in GameObject.Find("Playground").GetComponent<playgroundManager>().myPins) pin.SetActive(false);
		ball.rigidbody.drag = 0;
		Launch();
		Player.Run(0.3f);
		Assert.False(bomb.activeSelf);
		Assert.Equal(10, ball.rigidbody.velocity.x, 1);
		Player.Run(0.3f);
		Assert.True(t.myInterface.GetComponent<moreCoinsManager>().isActivated);
		Player.Run(1.5f);
		// The crash into the pusher plays its single angry sound through its own audio source.
		Assert.Equal(new[] { "grr" }, angry.myAudioSource.played);
	}

	[Fact]
	public void freeze()
	{
		Play();
		Launch();
		Vector3 velocity = ball.rigidbody.velocity;
		GameObject pin = GameObject.Find("Pin10");
		// Pin 10 is made kinematic before the pause, so the test can check that resuming leaves it
		// kinematic.
		pin.rigidbody.isKinematic = true;
		AnimationState state = pin.animation.Cast<AnimationState>().FirstOrDefault();
		pin.animation.AddClip(new AnimationClip { name = "idle" }, "idle");
		publicVars.isPaused = true;
		Player.Frame();
		Vector3 at = ball.transform.position;
		Assert.True(ball.rigidbody.isKinematic);
		// Pausing makes the ball kinematic and sets the idle animation's speed to 0. A second
		// later the ball is exactly where it was.
		Assert.Equal(0, pin.animation["idle"].speed);
		Player.Run(1);
		Assert.Equal(at, ball.transform.position);
		publicVars.isPaused = false;
		Player.Frame();
		Assert.False(ball.rigidbody.isKinematic);
		Assert.True(pin.rigidbody.isKinematic);
		// On resume the ball's z speed is expected to be its speed before the pause times (1 −
		// 1/30), one frame's loss.
		Assert.Equal(velocity.z * (1 - 1 / 30f), ball.rigidbody.velocity.z, 2);
		Assert.Equal(1, pin.animation["idle"].speed);
	}
}
