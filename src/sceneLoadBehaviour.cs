/*
 * Loading screen that loads publicVars.myNextScene asynchronously with activation held back, may
 * first ask a server which advert to show, and releases the scene once lockuntil has passed. Start
 * decides whether to request an advert. loadAdverts posts to myServerURL and hands over to
 * loadAdvertsAlt on error, and both act on the returned string and then start loadScene. Update
 * pushes progress every refreshRate seconds and, once the lock time passes, starts doNext to allow
 * activation. myTolerateTime is a real-time deadline after which loading starts even if no advert
 * answer has come back.
 */
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using System;
using Object = UnityEngine.Object;

[Serializable]
public class sceneLoadBehaviour : MonoBehaviour
{
	/// <summary>
	/// Seconds between progress pushes; measured in real time, so it does not depend on timeScale.
	/// </summary>
	public float refreshRate = 0.1f;
    
	private float nextRefresh;
	public AsyncOperation myAsync;
    
	private bool startedLoading = false;
    
	/// <summary>
	/// Extra seconds the loaded scene is held while a 3D advert shows; Start also adds it to a 10 s
	/// allowance.
	/// </summary>
	public float sceneLockOnAdverts = 4f;
    
	/// <summary>
	/// Real-time point before which Update will not release scene activation.
	/// </summary>
	public float lockuntil = 1f;
    
	public bool sceneReady = false;
    
	public GameObject myAdvertObject;
    
	public string myServerURL = "https://ads.example/server/whichAdReturn.php";
    
	public string myFallbackServerURL = "https://ads-fallback.example/advert/whichAdReturn.php";
    
	private string formText;
    
	private bool isEditor = false;
    
	public GameObject myBlend;
    
	/// <summary>
	/// Set once loadScene has been started, whether from Start, the advert coroutines or the
	/// timeout in Update; it prevents a second load.
	/// </summary>
	private bool loadStarted = false;
    
	/// <summary>
	/// Makes the lock-time path in Update start doNext only once.
	/// </summary>
	private bool loadInited = false;
    
	/// <summary>
	/// True when a 3D advert or the fallback is on screen; doNext then blends back in before
	/// switching.
	/// </summary>
	private bool active3D = false;
    
	public GameObject myFirstProgress;
    
	public GameObject myMirrorProgress;
	/// <summary>
	/// Update releases the scene only when this is true, meaning the advert step is done or was
	/// skipped.
	/// </summary>
	public bool advertReturn = false;
    
	public GameObject myPushObject;
    
	public GameObject myCameraObject;
    
	private float myTolerateTime = 20f;
    
	public virtual void  Start()
	{
		publicVars.gameDisabled = true;
		nextRefresh = Time.realtimeSinceStartup + this.refreshRate;
		myTolerateTime = Time.realtimeSinceStartup + 20;
		// Adverts are considered only when heading to the selection scene or one of Lane01 to
		// Lane08, or when coming from the selection or final ceremony scene.
		if (publicVars.myNextScene == "Monster_Selection" || publicVars.myNextScene == "Lane01" || publicVars.myNextScene == "Lane02" || publicVars.myNextScene == "Lane03" || publicVars.myNextScene == "Lane04" || publicVars.myNextScene == "Lane05" || publicVars.myNextScene == "Lane06" || publicVars.myNextScene == "Lane07" || publicVars.myNextScene == "Lane08" || publicVars.previousScene == "Monster_Selection" || publicVars.previousScene == "Bowling_Final_Ceremony")
		{
			// The preference defaults to 1, so adverts stay on unless the key holds some other
			// value.
			if (PlayerPrefs.GetInt("adsEnabled", 1) == 1)
			{
				StartCoroutine_Auto(loadAdverts(this.myServerURL));
				// Example: at 3 s real time with sceneLockOnAdverts 4, lockuntil becomes 17; an
				// advert response later overwrites it.
				lockuntil = Time.realtimeSinceStartup + 10f + this.sceneLockOnAdverts;
				// Returning here skips loadScene; loading begins once the advert request finishes
				// or myTolerateTime, 20 s from now, passes.
				return;
			}
		}
		StartCoroutine_Auto(loadScene());
		loadStarted = true;
		advertReturn = true;
	}
    
	public virtual void  Update()
	{
		// Timeout: if nothing has started loading by the deadline, loading is forced, the lock is
		// cleared and the first progress bar is shown.
		if (Time.realtimeSinceStartup > myTolerateTime && !loadStarted)
		{
			loadStarted = true;
			advertReturn = true;
			lockuntil = Time.realtimeSinceStartup;
            
			if (this.myFirstProgress)
			{
				this.myFirstProgress.SetActive(true);
			}
			StartCoroutine_Auto(loadScene());
		}
        
		if (myAsync == null)
		{
			return;
		}
		// externSet receives the raw progress; with allowSceneActivation false, Unity holds this
		// value at 0.9 until activation is allowed.
		if (Time.realtimeSinceStartup > nextRefresh && this.startedLoading)
		{
			if (this.myFirstProgress)
			{
				this.myFirstProgress.SendMessage("externSet", this.myAsync.progress, SendMessageOptions.DontRequireReceiver);
			}
			if (this.myMirrorProgress)
			{
				this.myMirrorProgress.SendMessage("externSet", this.myAsync.progress, SendMessageOptions.DontRequireReceiver);
			}
			nextRefresh = Time.realtimeSinceStartup + this.refreshRate;
		}
		if (!this.isEditor)
		{
			// Release when the lock has passed, activation is still held, loading has started and
			// doNext has not yet run; or, when no 3D advert is showing, as soon as the operation
			// reports done.
			if ((((Time.realtimeSinceStartup > lockuntil && !this.myAsync.allowSceneActivation)
			&& this.loadStarted)
			&& !this.loadInited) || (!this.active3D && this.myAsync.isDone))
			{
				if (this.advertReturn)
				{
					this.loadInited = true;
					publicVars.gameDisabled = false;
					StartCoroutine_Auto(doNext());
				}
			}
		}
	}
    
	public virtual IEnumerator loadScene()
	{
		this.myAsync = Application.LoadLevelAsync(publicVars.myNextScene);
		// Holding activation keeps the loaded scene from replacing this one until doNext allows
		// it.
		this.myAsync.allowSceneActivation = false;
		this.startedLoading = true;
		yield return this.myAsync;
	}
    
	public virtual IEnumerator doNext()
	{
		// For a 3D advert, blendIn on myBlend reverses the blendOut sent when the advert appeared,
		// and the one-second wait lets it play before the switch.
		if (this.active3D)
		{
			this.myBlend.SendMessage("blendIn", null, SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(1f);
		}
		this.myAsync.allowSceneActivation = true;
	}
    
	public virtual IEnumerator loadAdverts(string serverURL)
	{
		WWWForm form = new WWWForm();
		form.AddField("myIdentifier", advertisementManager.myBundleIdentifier);
		form.AddField("myType", advertisementManager.myType);
		form.AddField("myVersion", advertisementManager.adVersionNo);
		WWW w = new WWW(serverURL, form);
		yield return w;
		// On any request error the fallback server is tried; that coroutine starts the scene load
		// itself.
		if (w.error != null)
		{
			print(w.error);
			w.Dispose();
			StartCoroutine_Auto(loadAdvertsAlt(this.myFallbackServerURL));
		}
		else
		{
			formText = w.text;
			if (this.myFirstProgress)
			{
				this.myFirstProgress.SetActive(false);
			}
			if (this.myMirrorProgress)
			{
				this.myMirrorProgress.SetActive(false);
			}
			// The response body is compared as an exact string; any other text shows no advert but
			// still starts the load below.
			string adType = this.formText;
			if (adType == "chartboost")
			{
				// The two full-screen advert types show through static managers, restore the first
				// progress bar and set the lock to now, so Update can release the scene on its
				// next check.
				chartBoostManager.showChartboostFullscreen();
				if (this.myFirstProgress)
				{
					this.myFirstProgress.SetActive(true);
				}
				lockuntil = Time.realtimeSinceStartup;
			}
			else if (adType == "revmob")
			{
				revmobStatic.showFullScreen();
				if (this.myFirstProgress)
				{
					this.myFirstProgress.SetActive(true);
				}
				lockuntil = Time.realtimeSinceStartup;
			}
			else if (adType == "3D")
			{
				if (this.myMirrorProgress)
				{
					this.myMirrorProgress.SetActive(true);
				}
				this.active3D = true;
				// 3D advert: the current view blends out, the advert object loads, the lock is
				// pushed out by sceneLockOnAdverts, and the camera drive starts after a short
				// delay.
				this.myBlend.SendMessage("blendOut", null, SendMessageOptions.DontRequireReceiver);
				this.myAdvertObject.SendMessage("loadAdvert", null, SendMessageOptions.DontRequireReceiver);
				lockuntil = Time.realtimeSinceStartup + this.sceneLockOnAdverts;
				publicVars.gameDisabled = false;
				StartCoroutine_Auto(delayCamDrive());
			}
			advertReturn = true;
			w.Dispose();
			// Skipped when the timeout in Update has already started the load.
			if (!loadStarted)
			{
				StartCoroutine_Auto(loadScene());
			}
			loadStarted = true;
			myTolerateTime = Time.realtimeSinceStartup + 30;
		}
	}
    
	public virtual IEnumerator delayCamDrive()
	{
		// After 0.5 s, plays the default clip on the push and camera objects when each has an
		// Animation component.
		yield return new WaitForSeconds(0.5f);
		if (this.myPushObject && this.myPushObject.animation)
		{
			this.myPushObject.animation.Play();
		}
		if (this.myCameraObject && this.myCameraObject.animation)
		{
			this.myCameraObject.animation.Play();
		}
	}
    
	/// <summary>
	/// Same as loadAdverts against the fallback server, except that a second error shows the advert
	/// object's fallback in 3D mode instead of giving up.
	/// </summary>
	public virtual IEnumerator loadAdvertsAlt(string serverURL)
	{
		WWWForm form = new WWWForm();
		form.AddField("myIdentifier", advertisementManager.myBundleIdentifier);
		form.AddField("myType", advertisementManager.myType);
		form.AddField("myVersion", advertisementManager.adVersionNo);
		WWW w = new WWW(serverURL, form);
		yield return w;
		if (w.error != null)
		{
			print(w.error);
			w.Dispose();
			if (this.myMirrorProgress)
			{
				this.myMirrorProgress.SetActive(true);
			}
			this.active3D = true;
			this.myBlend.SendMessage("blendOut", null, SendMessageOptions.DontRequireReceiver);
			this.myAdvertObject.SendMessage("showFallback", null, SendMessageOptions.DontRequireReceiver);
			advertReturn = true;
			lockuntil = Time.realtimeSinceStartup + this.sceneLockOnAdverts;
			StartCoroutine_Auto(delayCamDrive());
		}
		else
		{
			formText = w.text;
			if (this.myFirstProgress)
			{
				this.myFirstProgress.SetActive(false);
			}
			if (this.myMirrorProgress)
			{
				this.myMirrorProgress.SetActive(false);
			}
			string adType = this.formText;
			if (adType == "chartboost")
			{
				chartBoostManager.showChartboostFullscreen();
				if (this.myFirstProgress)
				{
					this.myFirstProgress.SetActive(true);
				}
				lockuntil = Time.realtimeSinceStartup;
			}
			else if (adType == "revmob")
			{
				revmobStatic.showFullScreen();
				if (this.myFirstProgress)
				{
					this.myFirstProgress.SetActive(true);
				}
				lockuntil = Time.realtimeSinceStartup;
			}
			else if (adType == "3D")
			{
				this.active3D = true;
				if (this.myMirrorProgress)
				{
					this.myMirrorProgress.SetActive(true);
				}
				this.myBlend.SendMessage("blendOut", null, SendMessageOptions.DontRequireReceiver);
				this.myAdvertObject.SendMessage("loadAdvertAlt", null, SendMessageOptions.DontRequireReceiver);
				lockuntil = Time.realtimeSinceStartup + this.sceneLockOnAdverts;
				publicVars.gameDisabled = false;
				StartCoroutine_Auto(delayCamDrive());
			}
			advertReturn = true;
			w.Dispose();
			myTolerateTime = Time.realtimeSinceStartup + 30;
		}
		// Runs after both outcomes, so the scene always starts loading once this request ends.
		if (!loadStarted)
		{
			StartCoroutine_Auto(loadScene());
		}
		loadStarted = true;
	}
    
	public virtual void  Main()
	{
	}
}
