/*
 * Tests adverts against a local AdServer. AdvertTests builds an advertisementManager with a
 * camera, a tappable content object and a fallback object, then checks which of the two is shown,
 * which texture and URL the content gets, and what taps do. LoadingTests goes through the
 * registered loadlevelscene on its way to Lane01 and checks when that scene arrives for each
 * advert type. Both classes stop their server in Dispose before the base fixture is disposed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AdvertTests : Game
{
	readonly AdServer server = new AdServer(Program.FreePort());
	/// <summary>
	/// No server is started on this second free port, so requests to it fail, as the tests with a
	/// down server need.
	/// </summary>
	readonly string closed = "http://127.0.0.1:" + Program.FreePort() + "/";
	GameObject content, fallback;

	public override void Dispose() { server.Dispose(); base.Dispose(); }

	advertisementManager Advert(string first, string second, bool loadOnStart = true)
	{
		advertisementManager.myAdvertServerURL = first + "advertHandler.php";
		advertisementManager.myAdvertServerURLAlt = second + "advertHandler.php";
		Camera cam = Make<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);
		content = new GameObject("Content");
		content.AddComponent<Renderer>();
		content.AddComponent<BoxCollider>().size = new Vector3(8, 6, 1);
		content.AddComponent<actionURL>().GUI_CAM = cam;
		fallback = new GameObject("Fallback");
		advertisementManager ad = Make<advertisementManager>();
		ad.myContentGO = content;
		ad.myFallbackGO = fallback;
		ad.loadOnStart = loadOnStart;
		Player.Run(0.2f);
		return ad;
	}

	/// <summary>
	/// Counts the requests the server logged as a GET of /advert.png.
	/// </summary>
	int ImageGets() { return server.Received().Count(r => r["GET"] == "/advert.png"); }

	[Fact]
	public void advert()
	{
		Advert(server.baseURL, closed);
		Assert.True(content.activeSelf && fallback.activeSelf);
		Texture2D shown = (Texture2D)content.renderer.material.mainTexture;
		// The content's texture holds exactly the image bytes the server sent.
		Assert.Equal(AdServer.image, shown.data);
		Assert.Equal(server.bundleIdentifier, content.GetComponent<actionURL>().myURLBundleID);
		Assert.Equal(server.appURL, content.GetComponent<actionURL>().myURL);
		// At 0.2 s the fallback is still on; 0.5 s later it has turned off.
		Player.Run(0.5f);
		Assert.False(fallback.activeSelf);
	}

	[Fact]
	public void a_second_load_of_the_same_advert_uses_the_cached_texture()
	{
		advertisementManager ad = Advert(server.baseURL, closed);
		Texture first = content.renderer.material.mainTexture;
		// A second loadAdvert sent by message fetches no new image and keeps the very same texture
		// object.
		ad.SendMessage("loadAdvert");
		Assert.Equal(1, ImageGets());
		Assert.Same(first, content.renderer.material.mainTexture);
	}

	[Fact]
	public void a_reply_with_a_seventh_field_still_shows_its_advert()
	{
		// The app URL the server sends carries an extra part after the app address. The advert
		// still shows, its URL is cut back to the part before that, and no error is logged.
		server.appURL = "http://127.0.0.1/app_AND_campaign_IS_7";
		Advert(server.baseURL, closed);
		Assert.True(content.activeSelf);
		Assert.Equal("http://127.0.0.1/app", content.GetComponent<actionURL>().myURL);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void the_second_server_serves_when_the_first_is_down()
	{
		Advert(closed, server.baseURL);
		// Only the second URL answers, so activeServer ends at 1.
		Assert.Equal(1, advertisementManager.activeServer);
		Assert.True(content.activeSelf);
		Assert.Equal(server.appURL, content.GetComponent<actionURL>().myURL);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void the_fallback_stays_when_both_servers_are_down()
	{
		Advert(closed, closed);
		// Even a further second of frames leaves the fallback on and the content off.
		Player.Run(1);
		Assert.True(fallback.activeSelf);
		Assert.False(content.activeSelf);
	}

	[Fact]
	public void with_ads_off_the_advert_object_turns_off()
	{
		// With adsEnabled at 0, the advert object turns itself off and the server receives no
		// request at all.
		PlayerPrefs.SetInt("adsEnabled", 0);
		advertisementManager ad = Advert(server.baseURL, closed);
		Assert.False(ad.gameObject.activeSelf);
		Assert.Empty(server.Received());
	}

	[Fact]
	public void a_tap_on_the_advert_opens_its_url_and_posts_a_stat()
	{
		Advert(server.baseURL, closed);
		// One tap at the screen centre opens the app URL once and posts exactly one stat, which
		// carries isStat true and the bundle identifier.
		Program.Play("tap 512 384");
		Assert.Equal(new[] { server.appURL }, Application.openedURLs);
		Assert.Equal(1, server.stats);
		Assert.Contains(server.Received(), r => r["isStat"] == "true" && r["myIdentifier"] == server.bundleIdentifier);
		// Pressed on the advert and released off it, then pressed off it and released on it: no click.
		content.GetComponent<actionURL>().checkForDownFirst = true;
		Program.Play("drag 805 384 830 384");
		Program.Play("drag 830 384 805 384");
		// The one URL left is the one from the earlier tap.
		Assert.Single(Application.openedURLs);
	}
}

/// <summary>
/// Checks how long loadlevelscene holds before it moves on to Lane01, for each advert type and for
/// both servers down.
/// </summary>
public class LoadingTests : Game
{
	readonly AdServer server = new AdServer(Program.FreePort());

	public override void Dispose() { server.Dispose(); base.Dispose(); }

	/// <summary>
	/// A null serverURL means the local server. The one Frame runs the scene load that
	/// Application.LoadLevel leaves pending, since the Player carries out a pending scene at the
	/// end of a frame.
	/// </summary>
	void Load(string serverURL = null)
	{
		Scenes.adServerURL = serverURL ?? server.baseURL;
		Scenes.Register();
		publicVars.myNextScene = "Lane01";
		Application.LoadLevel("loadlevelscene");
		Player.Frame();
		Player.Run(0.2f);
	}

	[Fact]
	public void loading()
	{
		server.advertType = "3D";
		Load();
		Assert.True(GameObject.Find("AdvertContent").activeSelf);
		// With a 3D advert, loadlevelscene is still shown 3.7 s in, and Lane01 has arrived by 5.7
		// s.
		Player.Run(3.5f);
		Assert.Equal("loadlevelscene", Application.loadedLevelName);
		Player.Run(2);
		Assert.Equal("Lane01", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("chartboost")]
	[InlineData("revmob")]
	public void a_full_screen_advert_lets_the_scene_load_at_once(string type)
	{
		server.advertType = type;
		Load();
		// Each full-screen type is shown once, and Lane01 follows within a further 0.2 s.
		Assert.Equal(1, type == "chartboost" ? chartBoostManager.shown : revmobStatic.shown);
		Player.Run(0.2f);
		Assert.Equal("Lane01", Application.loadedLevelName);
	}

	[Fact]
	public void both_servers_down_show_the_fallback_and_still_load()
	{
		// No server runs on this fresh port, so the fallback shows, and Lane01 still loads within
		// 6 s.
		Load("http://127.0.0.1:" + Program.FreePort() + "/");
		Assert.True(GameObject.Find("AdvertFallback").activeSelf);
		Player.Run(6);
		Assert.Equal("Lane01", Application.loadedLevelName);
	}

	[Fact]
	public void with_ads_off_the_scene_loads_at_once()
	{
		// With ads off, Lane01 loads within a second and the server receives no request.
		PlayerPrefs.SetInt("adsEnabled", 0);
		Load();
		Player.Run(1);
		Assert.Equal("Lane01", Application.loadedLevelName);
		Assert.Empty(server.Received());
	}
}
