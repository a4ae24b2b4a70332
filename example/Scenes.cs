using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The game's scenes, built as the engine would load them from the scene files, with what the scripts
// on each path use. Registered in build order.
public static class Scenes
{
	public static void Register()
	{
		foreach (string lane in publicVars.laneNames) Player.AddScene(lane, Lane);
	}

	// Helpers for building a scene.
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Add<T>(GameObject go, Action<T> wire = null) where T : Component, new()
	{
		T c = go.AddComponent<T>();
		wire?.Invoke(c);
		return c;
	}

	static UILabel Label(string name, string text, GameObject parent)
	{
		return Add<UILabel>(Obj(name, parent), l => l.text = text);
	}

	static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger = false)
	{
		return Add<BoxCollider>(go, b => { b.size = new Vector3(sx, sy, sz); b.isTrigger = trigger; });
	}

	static AnimationClip Clip(string name) { return new AnimationClip { name = name }; }
	static AudioClip Sound(string name) { return new AudioClip { name = name }; }

	// An object holding an Animation with blank clips under these names.
	static GameObject Animated(string name, GameObject parent, params AnimationClip[] clips)
	{
		GameObject go = Obj(name, parent);
		Animation a = Add<Animation>(go);
		foreach (AnimationClip c in clips) a.AddClip(c, c.name);
		return go;
	}

	static GameObject Off(GameObject go) { go.SetActive(false); return go; }

	static Camera MainCamera(float x, float y, float z)
	{
		return Add<Camera>(Obj("Main Camera", null, x, y, z));
	}

	static sceneBlendScript Blend(string name, bool autoBlendOut = true)
	{
		GameObject go = Obj(name);
		return Add<sceneBlendScript>(go, b =>
		{
			b.blendSprites = new[] { Off(Obj(name + "Sprite", go)) };
			b.autoBlendOut = autoBlendOut;
		});
	}

	// One lane: the lane select screen, the playground with ball, pins and stars, and the results screen.
	public static void Lane()
	{
		Add<myTimeScript>(Obj("Time"));
		Camera cam = MainCamera(0, 5, -10);
		Obj("VisualTapSDK_MANAGER");
		sceneBlendScript blend = Blend("Blend");
		moreCoinsManager shop = Add<moreCoinsManager>(Obj("CoinsShop"));
		UILabel points = Label("Points", "0", Obj("HUD"));
		Add<pointLookup>(points.gameObject, p => p.myLabel = points);

		GameObject ground = Obj("Playground");
		playgroundManager playground = Add<playgroundManager>(ground);
		Box(Obj("Floor", ground, 0, -0.5f, 30), 20, 1, 100);
		Box(Obj("BackWall", ground, 0, 2, 50), 20, 4, 1);

		GameObject ball = Obj("Sphere", ground, 0, 0.5f, 0);
		Add<Rigidbody>(ball, r => { r.mass = 5; r.drag = 1; });
		Box(ball, 1, 1, 1);
		AudioSource ballAudio = Add<AudioSource>(ball);
		AnimationClip idle = Clip("idle"), shot = Clip("roll"), fly = Clip("fly"), prejump = Clip("prejump"), jump = Clip("jump");
		GameObject monster = Animated("Monster", ball, idle, shot, fly, prejump, jump);
		Add<ballShootController>(ball, s =>
		{
			s.myRigidbody = ball.rigidbody; s.GUI_CAM = cam; s.myAudioSource = ballAudio; s.myAnimObject = monster;
			s.myIdleAnim = idle; s.myShotAnim = shot; s.myFlyAnim = fly; s.myPrejumpAnim = prejump; s.myJumpAnim = jump;
			s.myJumpSound = Sound("jump");
		});
		Add<ballTurnController>(ball, t =>
		{
			t.myGameObject = ball; t.myTurnObject = monster; t.GUI_CAM = cam; t.maxRotation = new Vector3(-1, -1, 20);
		});
		Add<ballStopCondition_Torque>(ball, s => s.myPlayground = ground);

		var pins = new List<GameObject>();
		float[][] rows = { new[] { 0f }, new[] { -0.6f, 0.6f }, new[] { -1.2f, 0, 1.2f }, new[] { -1.8f, -0.6f, 0.6f, 1.8f } };
		for (int row = 0; row < rows.Length; row++)
			foreach (float x in rows[row])
			{
				GameObject pin = Obj("Pin" + (pins.Count + 1), ground, x, 0.75f, 20 + 1.2f * row);
				Add<Renderer>(pin);
				Add<Animation>(pin);
				Add<Rigidbody>(pin);
				Box(pin, 0.6f, 1.5f, 0.6f);
				Add<textureManager>(pin, t => t.theTextureObject = pin);
				Add<pinBehaviour>(pin);
				pins.Add(pin);
			}

		float[][] stars = { new[] { 3f, 10 }, new[] { -3f, 10 }, new[] { 3f, 25 } };
		foreach (float[] at in stars)
		{
			GameObject star = Obj("Star", ground, at[0], 0.5f, at[1]);
			Obj("StarModel", star);
			Box(star, 1, 1, 1, true);
			Add<starCoinScript>(star, s => { s.myActivator = ball; s.myPlayGround = ground; });
		}

		GameObject results = Obj("ResultScreen");
		var roundLabels = Enumerable.Range(1, 5).Select(i => Label("Round" + i, "0", results)).ToArray();
		foreach (UILabel l in roundLabels) l.gameObject.AddComponent<singleScoreLookup>().myLabel = l;
		UILabel highscore = Label("Highscore", "0", results);
		Add<sumScoreLookup>(highscore.gameObject, s => { s.myLabel = highscore; s.myLabels = roundLabels; });
		var starIcons = Enumerable.Range(1, 3).Select(i =>
		{
			GameObject icon = Obj("StarIcon" + i, results);
			return Add<starScript>(icon, s => { s.myGreyIcon = Obj("Grey", icon); s.myStarIcon = Off(Obj("Gold", icon)); }).gameObject;
		}).ToArray();
		Add<bowlingPauseScreen>(results, p =>
		{
			p.playground = ground;
			p.myRoundLabel = Label("RoundLabel", "", results);
			p.continueButton = new[] { Obj("ContinueBtn", results) };
			p.replayButton = Obj("ReplayBtn", results);
			p.replayCoinBtn = Obj("ReplayCoinBtn", results);
			p.replayPriceLabel = Label("ReplayPrice", "10", results);
			p.myBlend = blend.gameObject;
			p.myPurchaseScreen = shop.gameObject;
			p.rdObjects = roundLabels.Select(l => l.gameObject).ToArray();
			p.rdActivIcon = Enumerable.Range(1, 5).Select(i => Obj("RoundActive" + i, results)).ToArray();
			p.myHighscoreObject = highscore.gameObject;
			p.starsIcons = starIcons;
			p.myAudioSource = Add<AudioSource>(results);
			p.isStrikeSound = Sound("strike");
			p.myName = Enumerable.Range(1, 4).Select(i => Off(Obj("Name" + i, results))).ToArray();
			p.myPlusLabel = Label("PlusCoins", "", results);
			p.myPlusCoin = Obj("PlusCoin", results);
		});
		Off(results);
		playground.myBall = ball;
		playground.myPins = pins.ToArray();
		playground.myResultScreen = results;

		GameObject select = Obj("LaneSelect");
		Add<bowlingLaneSelectScreen>(select, s =>
		{
			s.myPlayBtn = Obj("PlayBtn", select);
			s.myPlayBtnCoin = Obj("BuyBtn", select);
			s.myLanePrice = Label("LanePrice", "", select);
			s.myLaneName = Label("LaneName", "", select);
			s.myHighScoreLabel = Label("LaneHighscore", "0", select);
			s.myPlayGround = ground;
			s.myPurchaseScreen = shop.gameObject;
			s.buyDoneImage = Off(Obj("BuyDone", select));
			s.sceneBlender = blend.gameObject;
			s.myLockContent = new[] { s.myPlayBtnCoin, s.myLanePrice.gameObject };
			s.myUnlockContent = new[] { s.myPlayBtn };
			s.myNameGO = Off(Obj("PlayerName", select));
		});
		results.GetComponent<bowlingPauseScreen>().myStartPanel = select;
	}
}
