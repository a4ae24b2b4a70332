using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The game's scenes, built as the engine would load them from the scene files, with what the scripts
// on each path use. Registered in build order.
public static class Scenes
{
	// Where the advert servers of the scenes point: the ad server stand-in on this machine.
	public static string adServerURL = "http://127.0.0.1:1/";

	public static void Register()
	{
		Player.AddScene("Monster_Selection", MonsterSelection);
		Player.AddScene("loadlevelscene", LoadLevelScene);
		foreach (string lane in publicVars.laneNames) Player.AddScene(lane, Lane);
		Player.AddScene("Bowling_Final_Ceremony", Ceremony);
	}

	// The first scene: the game modes, the monster carousel with its camera rig, the details and the shop.
	public static void MonsterSelection()
	{
		Add<startScript>(Obj("Start"));
		Add<myTimeScript>(Obj("Time"));
		GameObject music = Obj("Music");
		Add<Music>(music, m => { m.myAudioSource = Add<AudioSource>(music); m.mySongs = Enumerable.Range(0, 5).Select(i => Sound("song" + i)).ToArray(); m.myAudioSource.clip = m.mySongs[0]; });
		GameObject sound = Obj("SoundSwitch");
		Add<soundSwitch>(sound, s => { s.myOnSymbol = Obj("SoundOn", sound); s.myOffSymbol = Obj("SoundOff", sound); });
		GameObject musicSwitch = Obj("MusicSwitch");
		Add<musicSwitch>(musicSwitch, s => { s.myOnSymbol = Obj("MusicOn", musicSwitch); s.myOffSymbol = Obj("MusicOff", musicSwitch); });
		sceneBlendScript blend = Blend("Blend");

		GameObject camX = Obj("CamX", null, 8, 0, -10);
		GameObject camY = Obj("CamY", camX);
		GameObject camObject = Obj("Camera", camY);
		Camera cam = Add<Camera>(camObject);
		GameObject camCollider = Obj("CamCollider", camY, 100, 0, 11);
		Add<Rigidbody>(camCollider, r => { r.isKinematic = true; r.useGravity = false; });
		Box(camCollider, 14, 6, 2, true);

		GameObject ui = Obj("UI");
		UILabel chooseSign = Label("ChooseSign", "", ui);
		GameObject[] signs = Enumerable.Range(1, 4).Select(i => Off(Obj("Player" + i + "Sign", ui))).ToArray();
		GameObject modes = Obj("GameModes", ui);
		Add<playmodeManager>(modes, m =>
		{
			m.myBlender = blend.gameObject;
			m.chooseCharSign = chooseSign;
			m.player1Sign = signs[0]; m.player2Sign = signs[1]; m.player3Sign = signs[2]; m.player4Sign = signs[3];
			m.playerBtns = Enumerable.Range(2, 3).Select(i => Obj(i + "PlayersBtn", modes)).ToArray();
			m.playerGrey = Enumerable.Range(2, 3).Select(i => Obj(i + "PlayersGrey", modes)).ToArray();
			m.myCameraX = camX;
			m.smallTooltip = Label("SmallTooltip", "", modes);
		});

		GameObject shop = Obj("CoinsShop", ui);
		sceneBlendScript shopBG = Blend("ShopBG", false);
		Add<sceneBlendScript>(shop, b => { b.blendSprites = new[] { Off(Obj("ShopPanel", shop)) }; b.autoBlendOut = false; });
		Add<moreCoinsManager>(shop, m => { m.myBG = shopBG.gameObject; m.myPlaymodeManager = modes; });

		GameObject description = Obj("Description", ui);
		sceneBlendScript descriptionBG = Blend("DescriptionBG", false);
		GameObject tip = Obj("CantAffordTooltip", description);
		Add<tooltip>(tip, t => { t.tooltipName = "cantAfford"; t.myBackground = Off(Obj("TooltipBG", description)); });
		Off(tip);
		Add<monsterDescriptionManager>(description, d =>
		{
			d.myAcceptButton = Off(Obj("AcceptBtn", description));
			d.myBuyButton = Off(Obj("BuyBtn", description));
			d.myNameLabel = Label("MonsterName", "CRAZY MONSTER", description);
			d.myPriceLabel = Label("Price", "", description);
			Off(d.myPriceLabel.gameObject);
			d.myCancelButton = Off(Obj("CancelBtn", description));
			d.myNameObject = Off(Obj("NameInput", description));
			d.myEnterNameText = Off(Obj("EnterName", description));
			d.standardName = Off(Obj("StandardName", description));
			d.myMoreCoinsMenu = shop;
			d.myBackGround = descriptionBG.gameObject;
			d.blendPanel = blend.gameObject;
			d.myPurchaseDoneImage = Off(Obj("PurchaseDone", description));
			d.myAttributes = Off(Obj("Attributes", description));
			d.player1Sign = signs[0]; d.player2Sign = signs[1]; d.player3Sign = signs[2]; d.player4Sign = signs[3];
			d.cantAffordTT = tip;
			d.chooseCharSign = chooseSign;
			d.myCam = camObject;
			d.myCamX = camX;
		});

		Add<selectionCamXScript>(camX, x => { x.myZCam = camObject; x.minSlideX = -63.7f; x.maxSlideX = 8; x.mainMenuPos = 0; x.gameModeManager = modes; });
		Add<selectionCamYScript>(camY, y => { y.upperPos = 0.6f; y.lowerPos = -0.6f; });
		Add<selectionCamZScript>(camObject, z => { z.myStartZ = -10; z.myEndZ = -7; z.myUI = description; });

		GameObject prefab = Obj("Monster");
		Box(prefab, 1, 1.2f, 1);
		AnimationClip idle = Clip("idle");
		AnimationClip[] clips = { Clip("select"), Clip("accept"), Clip("purchase"), Clip("cancel"), Clip("notPossible"), Clip("special") };
		GameObject model = Animated("Model", prefab, clips.Prepend(idle).ToArray());
		Add<Renderer>(model);
		Add<textureManager>(prefab, t => t.theTextureObject = model);
		Add<monsterSelectScript>(prefab, m =>
		{
			m.myAction = "startZDrive";
			m.myAvailableGO = Obj("Available", prefab);
			m.myAnimObject = model;
			m.idleAnim = idle;
			m.selectAnim = new[] { clips[0] }; m.acceptAnim = new[] { clips[1] }; m.purchaseAnim = new[] { clips[2] };
			m.cancelAnim = new[] { clips[3] }; m.notPossibleAnim = new[] { clips[4] }; m.specialIdleAnims = new[] { clips[5] };
			m.selectSound = new[] { Sound("select") }; m.notPossibleSound = new[] { Sound("notPossible") };
			m.acceptSound = new[] { Sound("accept") }; m.purchaseSound = new[] { Sound("purchase") };
			m.dumAud = Add<AudioSource>(prefab);
			m.myShowObjects = new[] { model };
		});
		Add<monsterDisappearManager>(prefab, d => d.myRenderer = new[] { prefab });
		Player.MakePrefab(prefab);
		Add<selectionLoadManager>(Obj("Monsters"), l => { l.myCopyObject = prefab; l.myCameraCollider = camCollider; l.myCamera = cam; l.myMonsterDescription = description; });
	}

	// Between scenes: asks the ad server which advert to show, shows it, then activates publicVars.myNextScene.
	public static void LoadLevelScene()
	{
		Add<myTimeScript>(Obj("Time"));
		Camera cam = MainCamera(0, 0, -10);
		sceneBlendScript blend = Blend("Blend");
		advertisementManager.myAdvertServerURL = adServerURL + "advertHandler.php";
		advertisementManager.myAdvertServerURLAlt = adServerURL + "advert/advertHandler.php";
		GameObject advert = Obj("Advert");
		GameObject content = Obj("AdvertContent", advert);
		Add<Renderer>(content);
		Box(content, 8, 6, 1);
		AnimationClip open = Clip("open"), close = Clip("close");
		Add<Animation>(content, a => { a.AddClip(open, "open"); a.AddClip(close, "close"); });
		Add<actionURL>(content, a => a.GUI_CAM = cam);
		Add<loadNextAd>(content, l => { l.myAdObject = advert; l.myOpenAnim = open; l.myCloseAnim = close; });
		GameObject fallback = Obj("AdvertFallback", advert);
		Add<advertisementManager>(advert, a => { a.myCamera = cam; a.myContentGO = content; a.myFallbackGO = fallback; a.loadOnStart = false; });
		GameObject loader = Obj("Loader");
		Add<sceneLoadBehaviour>(loader, l =>
		{
			l.myServerURL = adServerURL + "whichAdReturn.php";
			l.myFallbackServerURL = adServerURL + "advert/whichAdReturn.php";
			l.myBlend = blend.gameObject;
			l.myAdvertObject = advert;
			l.myFirstProgress = Obj("Progress", loader);
			l.myMirrorProgress = Obj("MirrorProgress", loader);
		});
	}

	// After the fifth round: the players ranked, the camera's clip, sharing, and the way to the next lane.
	public static void Ceremony()
	{
		Add<myTimeScript>(Obj("Time"));
		sceneBlendScript blend = Blend("Blend");
		AnimationClip few = Clip("camFew"), four = Clip("camFour");
		GameObject cam = Animated("Camera", null, few, four);
		Add<Camera>(cam);
		Add<shareManager>(Obj("Share"), s => { s.fb_app_link = "http://127.0.0.1/app"; s.tw_app_link = "http://127.0.0.1/app"; });
		GameObject panel = Obj("Ceremony");
		Add<bowlingCeremonyPanel>(panel, c =>
		{
			c.sceneBlender = blend.gameObject;
			c.monsterObject = Enumerable.Range(1, 4).Select(i =>
			{
				GameObject m = Obj("Monster" + i, panel);
				Add<Renderer>(m);
				Add<textureManager>(m, t => t.theTextureObject = m);
				return m;
			}).ToArray();
			c.monsterNameLabel = Enumerable.Range(1, 4).Select(i => Label("Name" + i, "", panel)).ToArray();
			c.monsterNamePoints = Enumerable.Range(1, 4).Select(i => Label("Points" + i, "", panel)).ToArray();
			c.camAnim1_2_3 = few;
			c.camAnim4 = four;
			c.myCam = cam;
		});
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
		Add<pauseObjectController>(ground);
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
