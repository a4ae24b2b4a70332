/*
 * Builds buttons out of the game's scripts, sets their public fields by hand, and drives them with
 * Program.Play taps and drags or with plain Player frames. The constructor sets up what the
 * buttons share: a myTimeScript, a Main Camera at z -10 that the buttons take as GUI_CAM, a Shop
 * moreCoinsManager they send messages to, and the registered scenes. Results are read from
 * Application.loadedLevelName, publicVars.myCoins and the state of the target objects.
 */
using UnityEngine;
using Xunit;

// Scene buttons, timed scene loads and blends, wired as a scene wires them and tapped through the camera.
public class ButtonTests : Game
{
	readonly Camera cam;
	readonly moreCoinsManager shop;

	public ButtonTests()
	{
		Make<myTimeScript>();
		cam = Make<Camera>("Main Camera");
		// Placing the camera at z -10 makes a tap at the screen centre fall on a button collider
		// at the origin.
		cam.transform.position = new Vector3(0, 0, -10);
		shop = Make<moreCoinsManager>("Shop");
		Scenes.Register();
	}

	// A button of one script with a collider at the screen's centre.
	T Button<T>() where T : MonoBehaviour, new()
	{
		GameObject go = new GameObject("Button");
		go.AddComponent<BoxCollider>();
		return go.AddComponent<T>();
	}

	// A tap at the screen's centre, or a press there released at x2.
	static void Tap(float x2 = -1)
	{
		// A negative x2, the default -1, gives a plain tap. Otherwise the press is a drag; for
		// example, Tap(560) plays "drag 512 384 560 384".
		Program.Play(x2 < 0 ? "tap 512 384" : "drag 512 384 " + x2 + " 384");
	}

	[Fact]
	public void scenes()
	{
		loadScene button = Button<loadScene>();
		button.GUI_CAM = cam;
		button.myScene = "Lane03";
		button.myDelay = 0.5f;
		button.myBlend = Make<sceneBlendScript>("Blend").gameObject;
		button.myBlend.GetComponent<sceneBlendScript>().blendSprites = new[] { new GameObject("BlendSprite") };
		// One frame first, so the button's Start has run before the tap.
		Player.Frame();
		Tap();
		// The blend sprite turns on at once. After the 0.5 s delay the loading scene comes up,
		// with Lane03 recorded as the next scene.
		Assert.True(GameObject.Find("BlendSprite").activeSelf);
		Player.Run(0.5f);
		Assert.Equal("loadlevelscene", Application.loadedLevelName);
		Assert.Equal("Lane03", publicVars.myNextScene);
	}

	[Fact]
	public void a_straight_button_loads_its_scene_and_ignores_taps_until_its_second()
	{
		loadScene button = Button<loadScene>();
		button.GUI_CAM = cam;
		button.myScene = "Lane06";
		button.gostraight = true;
		button.inactiveTillSecond = 1;
		// Start is sent by hand here, with no frame run before the first tap.
		button.SendMessage("Start");
		Tap();
		Player.Run(0.2f);
		// The empty level name shows that no scene has loaded, since the tap fell inside the first
		// second.
		Assert.Equal("", Application.loadedLevelName);
		Player.Run(1);
		Tap();
		Player.Frame();
		// A straight button skips loadlevelscene and loads Lane06 itself.
		Assert.Equal("Lane06", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(typeof(Load_Mainmenu_Scene), "Monster_Selection")]
	[InlineData(typeof(Load_Whack_Scene), "loadlevelscene")]
	[InlineData(typeof(Load_Clock_Scene), "Lane01")]
	public void the_load_buttons_load_scenes_0_1_and_2(System.Type type, string scene)
	{
		GameObject go = new GameObject("Button");
		go.AddComponent<BoxCollider>();
		// The button type arrives as a test argument, so GUI_CAM is set by reflection.
		type.GetField("GUI_CAM").SetValue(go.AddComponent(type), cam);
		// A press released at x 560 loads nothing; only a plain tap loads the scene named in the
		// test data.
		Tap(560);
		Assert.Equal("", Application.loadedLevelName);
		Tap();
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void a_timed_load_sends_its_message_then_loads()
	{
		startLoadlevelndScriptAfterTime timed = Make<startLoadlevelndScriptAfterTime>();
		timed.delayTimeInSeconds = 1;
		timed.delayAfterBlend = 0.5f;
		timed.myInterface = shop.gameObject;
		timed.functionCall = "coinsPressed";
		timed.myArgs = "small";
		timed.whichLevel = "Lane02";
		Player.Run(1.1f);
		// By 1.1 s the message with its "small" argument has reached the shop, but no scene has
		// loaded yet. The 0.5 s delayAfterBlend then brings Lane02.
		Assert.Equal(2000 + 25, publicVars.myCoins);
		Assert.Equal("", Application.loadedLevelName);
		Player.Run(0.5f);
		Assert.Equal("Lane02", Application.loadedLevelName);
	}

	[Fact]
	public void blend()
	{
		sceneBlendScript b = Make<sceneBlendScript>();
		GameObject sprite = new GameObject("Sprite"), child = new GameObject("Child");
		child.SetActive(false);
		UILabel inScript = Make<UILabel>(), outScript = Make<UILabel>();
		b.blendSprites = new[] { sprite };
		b.blendInScripts = new MonoBehaviour[] { inScript };
		b.blendOutScripts = new MonoBehaviour[] { outScript };
		b.blendChildren = new[] { child };
		b.myAnimObject = new GameObject("Anim");
		Animation a = b.myAnimObject.AddComponent<Animation>();
		b.blendInAnimation = new AnimationClip { name = "in" };
		b.blendOutAnimation = new AnimationClip { name = "out" };
		a.AddClip(b.blendInAnimation, "in");
		a.AddClip(b.blendOutAnimation, "out");
		b.myAudioSource = b.gameObject.AddComponent<AudioSource>();
		b.blendOutSound = new AudioClip { name = "whoosh" };
		// The first frame starts the blend out. It plays the "out" clip and the whoosh sound,
		// turns on the sprites, the children and the out scripts, and turns the in scripts off.
		Player.Frame();
		Assert.Equal("out", a.playing);
		Assert.True(sprite.activeSelf && child.activeSelf && outScript.enabled && !inScript.enabled);
		Assert.Equal(new[] { "whoosh" }, b.myAudioSource.played);
		Player.Run(1.5f);
		Assert.False(sprite.activeSelf);
		// blendIn turns the sprite and the in scripts on at once, while its clip shows as playing
		// only after a further 0.1 s of frames.
		b.SendMessage("blendIn");
		Assert.True(sprite.activeSelf && inScript.enabled && !outScript.enabled);
		Player.Run(0.1f);
		Assert.Equal("in", a.playing);
		// justShowMe leaves no clip playing.
		b.justShowMe();
		Assert.Null(a.playing);
		// With disableAfterFinish set, the object turns itself off once a blend out has finished.
		b.disableAfterFinish = true;
		b.SendMessage("blendOut");
		Player.Run(1.6f);
		Assert.False(b.gameObject.activeSelf);
	}

	[Fact]
	public void buttons()
	{
		punchBehaviour punch = Button<punchBehaviour>();
		punch.GUI_CAM = cam;
		punch.myInterface = shop.gameObject;
		punch.myAction = "activateMe";
		// A press released at x 560 does not activate the shop; the plain tap that follows does.
		Tap(560);
		Assert.False(shop.isActivated);
		Tap();
		Assert.True(shop.isActivated);
	}

	[Fact]
	public void a_held_swipe_fires_its_action_while_it_moves_over_the_button()
	{
		swipeInputActionButton swipe = Button<swipeInputActionButton>();
		swipe.GUI_CAM = cam;
		swipe.myInterface = shop.gameObject;
		swipe.myAction = "smallCoinsPressed";
		swipe.randomShooting = false;
		swipe.shootDelayMin = 0.09f;
		// Thirty frames of 1/30 s hold the press for one second, moving it between x 500 and 520
		// each frame. The test counts the actions fired as myCoins / 2000.
		for (int i = 0; i < 30; i++)
		{
			Player.SetMouse(new Vector3(500 + (i % 2) * 20, 384, 0), true);
			Player.Frame();
		}
		Player.SetMouse(new Vector3(500, 384, 0), false);
		Player.Frame();
		Assert.InRange(publicVars.myCoins / 2000, 8, 10);
	}

	[Fact]
	public void deactivate_enabler_and_pause_buttons()
	{
		DeactivateScript off = Button<DeactivateScript>();
		off.GUI_CAM = cam;
		off.myInterface = shop.gameObject;
		Tap();
		Assert.False(shop.gameObject.activeSelf);
		UILabel script = Make<UILabel>();
		script.enabled = false;
		scriptEnabler enabler = Make<scriptEnabler>();
		enabler.myScripts = new MonoBehaviour[] { script };
		enabler.SendMessage("enableMe");
		Assert.True(script.enabled);
		// Both buttons' colliders sit at the origin, so the deactivate button is turned off to let
		// the next tap reach only the pause button.
		off.gameObject.SetActive(false);
		pauseBtn pause = Button<pauseBtn>();
		pause.GUI_CAM = cam;
		pause.myTommy = Make<eggTimer>().gameObject;
		Tap();
		Assert.True(pause.myTommy.GetComponent<eggTimer>().isActive);
	}
}
