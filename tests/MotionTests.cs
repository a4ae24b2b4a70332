/*
 * Exercises the small helper scripts one at a time on objects built by hand. The constructor makes
 * a myTimeScript for every test. Each test adds components with Make and sets their public fields
 * the way a scene would. It then advances time with Player.Frame or Player.Run and checks
 * transforms, animation state, spawned objects or labels. At is the shared factory for a plain
 * object at a given position.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Camera and motion helpers, the screen, the tutorial finger and the egg timer, wired as their scenes wire them.
public class MotionTests : Game
{
	/// <summary>
	/// Made before each test, so the time counters it keeps advance along with every frame the test
	/// runs.
	/// </summary>
	public MotionTests() { Make<myTimeScript>(); }

	static GameObject At(string name, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	[Fact]
	public void motion()
	{
		ObjectSpin spin = Make<ObjectSpin>();
		spin.DegreesY = 90;
		lookAt look = Make<lookAt>();
		look.myCam = At("Cam", 0, 0, 0);
		// The target at x 10 lies to the camera's right, so facing it means a yaw of 90 degrees.
		look.setLookAtTarget(At("Target", 10, 0, 0));
		look.isEnabled = true;
		Player.Run(1);
		// DegreesY is 90, and one second of spinning is expected to leave a yaw of 90.
		Assert.Equal(90, spin.transform.eulerAngles.y, 0);
		Assert.Equal(90, look.myCam.transform.eulerAngles.y, 1);
		// Once lookAt is disabled, moving the target to z 10 must not turn the camera back toward
		// 0 degrees.
		look.enableLookat(false);
		look.myTarget.position = new Vector3(0, 0, 10);
		Player.Frame();
		Assert.Equal(90, look.myCam.transform.eulerAngles.y, 1);
		// After Run(1), myTime has counted about one second, and myRealTime matches
		// realtimeSinceStartup.
		Assert.Equal(1, myTimeScript.myTime, 1);
		Assert.Equal(Time.realtimeSinceStartup, myTimeScript.myRealTime);
	}

	[Fact]
	public void always_look_at_holds_its_locked_components()
	{
		alwaysLookAt look = Make<alwaysLookAt>();
		// The object starts with a 30-degree roll. With lockZ set, the z component of its rotation
		// must stay that of Euler(0, 0, 30).
		look.transform.rotation = Quaternion.Euler(0, 0, 30);
		look.setLookAtObject(At("Target", 10, 5, 0));
		look.lockZ = true;
		Player.Frame();
		Assert.Equal(Quaternion.Euler(0, 0, 30).z, look.transform.rotation.z, 5);
		// The object must still turn toward the target at x 10. A y component above 0.5 means a
		// yaw beyond 60 degrees.
		Assert.True(look.transform.rotation.y > 0.5f);
	}

	[Fact]
	public void follow_keeps_its_offset_and_glides_when_enabled_again()
	{
		GameObject target = At("Target", 0, 0, 0);
		gameObjectFollow follow = Make<gameObjectFollow>();
		// The follower starts at (0, 2, -5) from a target at the origin. Moving the target to x 3
		// must carry the follower to (3, 2, -5), keeping that offset.
		follow.transform.position = new Vector3(0, 2, -5);
		follow.myTargetObject = target;
		Player.Frame();
		target.transform.position = new Vector3(3, 0, 0);
		Player.Frame();
		Assert.Equal(new Vector3(3, 2, -5), follow.transform.position);
		follow.disableFollow();
		target.transform.position = new Vector3(13, 0, 0);
		Player.Frame();
		// Re-enabled after the target jumped from 3 to 13, the follower glides instead of jumping.
		// It is expected at x 8, halfway, after half a second, and at 13 after another 0.6
		// seconds.
		follow.enableFollow();
		Player.Run(0.5f);
		Assert.Equal(8, follow.transform.position.x, 0);
		Player.Run(0.6f);
		Assert.Equal(13, follow.transform.position.x, 3);
		// With smoothing on and a smooth time of 0.5, a 10-unit jump of the target, from 13 to 23,
		// is expected to move the follower halfway, to 18, within one frame.
		follow.makeSmooth = true;
		follow.mySmoothTime = 0.5f;
		target.transform.position = new Vector3(23, 0, 0);
		Player.Frame();
		Assert.Equal(18, follow.transform.position.x, 3);
	}

	[Fact]
	public void the_action_camera_plays_its_clip_against_the_time_scale()
	{
		actionCamBehavior action = Make<actionCamBehavior>();
		Animation clip = action.gameObject.AddComponent<Animation>();
		clip.AddClip(new AnimationClip { name = "drive" }, "drive");
		action.myCam = At("Cam", 0, 0, 0);
		action.myCamLink = At("Link", 5, 0, 0);
		Player.Frame();
		// At time scale 1 the clip plays at speed 4. Halving the time scale doubles the speed to
		// 8, which keeps the clip's real-time pace.
		Assert.Equal(4, clip["drive"].speed);
		Time.timeScale = 0.5f;
		Player.Frame();
		Assert.Equal(8, clip["drive"].speed);
		action.startPlay();
		// startPlay parents the camera under its link object and starts the drive clip.
		Assert.Same(action.myCamLink.transform, action.myCam.transform.parent);
		Assert.Equal("drive", clip.playing);
	}

	[Fact]
	public void an_offset_is_applied_once_and_a_kept_object_outlives_a_scene_load()
	{
		// The scenes are registered so that the later LoadLevel call can find Lane01.
		Scenes.Register();
		GameObject parent = At("Parent", 10, 0, 0);
		parent.transform.localScale = new Vector3(2, 2, 2);
		localOffsetFromStart offset = Make<localOffsetFromStart>();
		offset.transform.parent = parent.transform;
		offset.transform.localPosition = Vector3.zero;
		offset.isLocal = true;
		offset.myOffset = new Vector3(1, 0, 0);
		undestroyableScript kept = Make<undestroyableScript>();
		Player.Run(0.5f);
		// A local offset of 1 along x, under a parent at x 10 scaled by 2, lands at 10 + 1 × 2 =
		// 12 in world space.
		Assert.Equal(12, offset.transform.position.x, 3);
		Application.LoadLevel("Lane01");
		Player.Frame();
		// After the scene load the undestroyable object still exists, while the offset object has
		// been destroyed. A destroyed Unity object converts to false.
		Assert.True(kept);
		Assert.False(offset);
	}

	[Fact]
	public void random_happenings_spawn_at_their_chance()
	{
		GameObject never = Player.MakePrefab(new GameObject("Never")), always = Player.MakePrefab(new GameObject("Always"));
		randomHappening no = Make<randomHappening>(), yes = Make<randomHappening>();
		// A probability of 0 must spawn nothing, even with updateRate set to 0.
		no.probability = 0;
		no.updateRate = 0;
		no.instantiateGO = new[] { never };
		yes.probability = 1;
		yes.instantiateGO = new[] { always };
		// 1000 / 30 seconds is expected to be enough for the probability-1 spawner to make between
		// 30 and 34 clones at its default rate.
		Player.Run(1000 / 30f);
		Assert.DoesNotContain(GameObject.FindObjectsOfType<Transform>(), t => t.name == "Never(Clone)");
		Assert.InRange(GameObject.FindObjectsOfType<Transform>().Count(t => t.name == "Always(Clone)"), 30, 34);
	}

	[Fact]
	public void screen()
	{
		GameObject scaled = new GameObject("Scaled"), moved = new GameObject("Moved");
		screenOrientationScript orientation = Make<screenOrientationScript>();
		orientation.myScaleGO = new[] { scaled };
		orientation.myOffsetGO = new[] { moved };
		orientation.bigScaleVector = new Vector3(2, 2, 2);
		orientation.smallScaleVector = new Vector3(1, 1, 1);
		orientation.offsetVector = new Vector3(0, 3, 0);
		// Landscape applies the big scale and the offset. Portrait must then restore the small
		// scale and a zero local position.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Player.Run(0.2f);
		Assert.Equal((new Vector3(2, 2, 2), new Vector3(0, 3, 0)), (scaled.transform.localScale, moved.transform.localPosition));
		Screen.orientation = ScreenOrientation.Portrait;
		Player.Run(0.2f);
		Assert.Equal((new Vector3(1, 1, 1), Vector3.zero), (scaled.transform.localScale, moved.transform.localPosition));
		switch_IPHONE_ANDROID platform = Make<switch_IPHONE_ANDROID>();
		platform.myANDROID_CONTENT = new[] { new GameObject("Android") };
		platform.myIPHONE_CONTENT = new[] { new GameObject("IPhone") };
		// The Android content starts hidden. After one frame it is expected to be active and the
		// iPhone content hidden.
		platform.myANDROID_CONTENT[0].SetActive(false);
		Make<introInitScript>();
		Player.Frame();
		Assert.True(platform.myANDROID_CONTENT[0].activeSelf);
		Assert.False(platform.myIPHONE_CONTENT[0].activeSelf);
		// With introInitScript present, the screen is expected to be set never to sleep.
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void tutorial()
	{
		GameObject ball = At("Ball", 0, 0, 0);
		tutFingerScript finger = Make<tutFingerScript>();
		finger.isEnabled = true;
		finger.myCrashObject = ball;
		// The crash positions are checkpoints in order along z, at 5 and then at 10.
		finger.crashPositions = new[] { At("P1", 2.5f, 0, 5), At("P2", 0, 0, 10) };
		AnimationClip tap = new AnimationClip { name = "tap" };
		finger.myAnimation = tap;
		finger.myAnimObject = new GameObject("Finger");
		finger.myAnimObject.AddComponent<Animation>().AddClip(tap, "tap");
		finger.tutHint1 = new GameObject("Hint1");
		finger.tutHint2 = new GameObject("Hint2");
		Player.Frame();
		// On the first frame hint 1 shows, hint 2 is hidden, and the finger is turned to 315
		// degrees about z.
		Assert.True(finger.tutHint1.activeSelf && !finger.tutHint2.activeSelf);
		Assert.Equal(315, finger.transform.localEulerAngles.z, 1);
		// Moving the ball past the first checkpoint advances actItem to 1.
		ball.transform.position = new Vector3(0, 0, 6);
		Player.Run(0.2f);
		Assert.Equal(1, finger.actItem);
		// In round 1, passing the second checkpoint hides the finger and saves tut_finished.
		publicVars.round = 1;
		ball.transform.position = new Vector3(0, 0, 11);
		Player.Run(0.2f);
		Assert.False(finger.myAnimObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("tut_finished"));
	}

	[Fact]
	public void a_finished_tutorial_stays_off()
	{
		// A saved tut_finished flag deactivates the finger on its first frame, even though it is
		// enabled.
		PlayerPrefs.SetInt("tut_finished", 1);
		tutFingerScript finger = Make<tutFingerScript>();
		finger.isEnabled = true;
		Player.Frame();
		Assert.False(finger.gameObject.activeSelf);
	}

	[Fact]
	public void timer()
	{
		Make<Camera>();
		eggTimer timer = Make<eggTimer>();
		timer.myLabel = Make<UILabel>();
		timer.mySound = new AudioClip { name = "alarm" };
		timer.myAnimation = new AnimationClip { name = "ring" };
		timer.gameObject.AddComponent<Animation>().AddClip(timer.myAnimation, "ring");
		publicVars.soundEnabled = true;
		// Pressing at x 500 and dragging right to x 620, held for a second, then releasing, sets
		// the timer to 0:02:01.
		Player.SetMouse(new Vector3(500, 300, 0), true);
		Player.Frame();
		Player.SetMouse(new Vector3(620, 300, 0), true);
		Player.Run(1);
		Player.SetMouse(new Vector3(620, 300, 0), false);
		Player.Frame();
		Assert.Equal("0:02:01", timer.myLabel.text);
		timer.SendMessage("startTimer");
		// After startTimer, 60 seconds take the label from 0:02:01 to 0:01:01.
		Player.Run(60);
		Assert.Equal("0:01:01", timer.myLabel.text);
		// A tap at (10, 10) leaves the running time's label as it was.
		Program.Play("tap 10 10");
		Assert.Equal("0:01:01", timer.myLabel.text);
		// The first switchTimer halts the countdown, so 30 seconds pass with no change. The second
		// restarts it.
		timer.SendMessage("switchTimer");
		Player.Run(30);
		Assert.Equal("0:01:01", timer.myLabel.text);
		timer.SendMessage("switchTimer");
		// 62 seconds run the timer past zero. It stops at 0:00:00, goes inactive, plays the alarm
		// once at a point and plays the ring clip.
		Player.Run(62);
		Assert.Equal("0:00:00", timer.myLabel.text);
		Assert.False(timer.isActive);
		Assert.Equal(new[] { "alarm" }, AudioSource.playedAtPoint);
		Assert.Contains("ring", timer.animation.history);
	}

	[Fact]
	public void a_timer_drag_is_capped_at_a_day()
	{
		eggTimer timer = Make<eggTimer>();
		timer.myLabel = Make<UILabel>();
		Player.SetMouse(new Vector3(100, 300, 0), true);
		Player.Frame();
		Player.SetMouse(new Vector3(900, 300, 0), true);
		// Holding an 800-pixel drag for three seconds would set more than a day, but the label
		// stops at 24:00:00.
		Player.Run(3);
		Assert.Equal("24:00:00", timer.myLabel.text);
	}
}
