/*
 * Fetches the current ad's description from a server, shows its image on the content object, and
 * keeps a fallback object visible until the ad is ready. Start checks the adsEnabled preference,
 * hands the camera down, hides the content and starts loadAdvert. That tries the primary server
 * and, on an error, empty reply or unsuccessful status, hands over to loadAdvertAlt, which stops
 * on failure. Images are cached in static dictionaries keyed by adID, shared by every instance,
 * and activeServer tells actionURL where to send click stats.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class advertisementManager : MonoBehaviour 
{
	public Camera myCamera;
	/// <summary>
	/// 0 while the primary server was last asked, 1 after falling back to the alternate.
	/// </summary>
	[System.NonSerialized]
	public static int activeServer = 0;
	
	public GameObject myFallbackGO;
	
	public GameObject myContentGO;
	
	private string formText = string.Empty;
	
	public System.Collections.Generic.Dictionary<string, string> myDictString = new System.Collections.Generic.Dictionary<string, string>();

	[System.NonSerialized]
	public static string adVersionNo = "1.0";

	[System.NonSerialized]
	public static string myAdvertServerURL = "https://ads.example/server/advertHandler.php";
	
	[System.NonSerialized]
	public static string myAdvertServerURLAlt = "https://ads-alt.example/advert/advertHandler.php";
	
	[System.NonSerialized]
	public static string myBundleIdentifier = "com.examplestudio.CrazyMonsterBowling";
	
	[System.NonSerialized]
	public static string myType = "IOS";
	
	/// <summary>
	/// Downloaded ad images by adID, reused while the reply's MD5 value for that ID is unchanged.
	/// </summary>
	[System.NonSerialized]
	public static System.Collections.Generic.Dictionary<string, Texture2D> myTextures = new System.Collections.Generic.Dictionary<string, Texture2D>();
	
	[System.NonSerialized]
	public static System.Collections.Generic.Dictionary<string, string> myTextureHashed = new System.Collections.Generic.Dictionary<string, string>();
	
	public bool loadOnStart = true;
	
	// Use this for initialization
	public void Start ()
	{
		// Ads are on unless the preference is stored as something other than 1; otherwise the
		// whole object is switched off.
		if(PlayerPrefs.GetInt("adsEnabled", 1) == 1)
		{
			if(myCamera)
				setCamera(myCamera);
			
			if(myContentGO)
				myContentGO.SetActive(false);
			
			if(myFallbackGO)
				myFallbackGO.SetActive(true);
			
			if(loadOnStart)
				StartCoroutine(loadAdvert());
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	public void Update () 
	{
		
	}
	
	public void setCamera(Camera newCam)
	{
		myCamera = newCam;
		// An inactive object is switched on just for the message and off again, so it ends in its
		// prior state.
		if(myContentGO.activeSelf)
		{
			myContentGO.SendMessage("setCamera", myCamera, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			myContentGO.SetActive(true);
			myContentGO.SendMessage("setCamera", myCamera, SendMessageOptions.DontRequireReceiver);
			myContentGO.SetActive(false);
		}
		
		if(myFallbackGO.activeSelf)
		{
			myFallbackGO.SendMessage("setCamera", myCamera, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			myFallbackGO.SetActive(true);
			myFallbackGO.SendMessage("setCamera", myCamera, SendMessageOptions.DontRequireReceiver);
			myFallbackGO.SetActive(false);
		}
	}
	
	public IEnumerator loadAdvert()
	{
		if(myFallbackGO)
			myFallbackGO.SetActive(true);
		
		activeServer = 0;
		
	    WWWForm form = new WWWForm();
	    form.AddField("myIdentifier", myBundleIdentifier);
		form.AddField("myType", myType);
	    form.AddField("isLoad", "true");
		form.AddField("myVersion", adVersionNo);
		
		// Resets the status so a success from an earlier load cannot leak into this one; other
		// keys keep their earlier values until overwritten.
		myDictString["success"] = "ERROR";
	    
		WWW w = new WWW (myAdvertServerURL,form);
		yield return w;
		// An empty reply counts as a failure, same as a network error.
		if (w.error != null || w.text.Length <= 0)
		{
			if(w.error != null)
				print (w.error);
			w.Dispose();
					
			StartCoroutine(loadAdvertAlt());
		}
		else
		{
			formText = w.text;
			System.Collections.Generic.List<string> replyFields = new System.Collections.Generic.List<string>();
			int i = 0;
			int si = 0;
			// Splits the reply on _AND_, e.g. success_IS_yes_AND_adID_IS_7 gives success_IS_yes
			// (delimiter at 14) and, after the loop, adID_IS_7.
			for(i = 0; i < (formText.Length - 5); i++)
			{
				if(formText.Substring(i, 5).Contains("_AND_"))
				{
					replyFields.Add(formText.Substring(si, i - si));
					i += 5;
					si = i;
				}
			}
			replyFields.Add(formText.Substring(si, formText.Length - si));
			si = 0;
			
			foreach(string x in replyFields)
			{
				// Splits each field at its first _IS_: adID_IS_7 gives key adID (the four
				// characters before index 4) and value 7; later _IS_ stay in the value and fields
				// without one are skipped.
				for(i = 0; i < (x.Length - 4); i++)
				{
					if(x.Substring(i, 4).Contains("_IS_"))
					{
						myDictString[x.Substring(si, i)] = x.Substring(i + 4);
						i = x.Length;
					}
				}
			}
			
			w.Dispose();
			
			if(myDictString["success"] == "yes")
			{
				try
				{
					// A cache hit needs a live texture and a stored MD5 equal to the reply's; an
					// adID not yet cached throws KeyNotFoundException, which the catch turns into
					// a download.
					if(myTextures[myDictString["adID"]] && 
						(myTextureHashed[myDictString["adID"]] == myDictString["MD5"] ))
					{
						myContentGO.renderer.material.mainTexture = myTextures[myDictString["adID"]];
						
						if(myContentGO)
							myContentGO.SetActive(true);
						myContentGO.SendMessage("openMe", null, SendMessageOptions.DontRequireReceiver);
						myContentGO.SendMessage("setBundleID", myDictString["IDENTIFIER"], SendMessageOptions.DontRequireReceiver);
						myContentGO.SendMessage("setClickURL", myDictString["appURL"], SendMessageOptions.DontRequireReceiver);
						
						// Keeps the fallback up for the same 0.5 s as the download path before
						// hiding it.
						StartCoroutine(finishAdvertLoading());
					
						yield break;
					}
				}
				catch(System.Exception)
				{
					//nothing because of error as it should create a new dictionary entry then :) 
				}
				
				
				
				string _textureURL = myDictString["imgURL"];
				
				WWW _www = new WWW(_textureURL);
				yield return _www;
				
				// On a failed image download the content stays hidden and the fallback stays
				// shown.
				if(_www.error != null)
				{
					print(_www.error);
					_www.Dispose();
				}
				else
				{
					// Destroys the older texture for this adID before replacing it, as Texture2D
					// objects are not freed by dropping the reference.
					if(myTextures.ContainsKey(myDictString["adID"]))
						Destroy(myTextures[myDictString["adID"]]);
					// 1x1 placeholder; LoadImageIntoTexture resizes it to the downloaded image.
					myTextures[myDictString["adID"]] = new Texture2D(1, 1, TextureFormat.ARGB32, false);
				
					if(myContentGO)
						myContentGO.SetActive(true);
					_www.LoadImageIntoTexture(myTextures[myDictString["adID"]]);
					
					myContentGO.renderer.material.mainTexture = myTextures[myDictString["adID"]];
					
					myContentGO.SendMessage("openMe", null, SendMessageOptions.DontRequireReceiver);
					myContentGO.SendMessage("setBundleID", myDictString["IDENTIFIER"], SendMessageOptions.DontRequireReceiver);
					myContentGO.SendMessage("setClickURL", myDictString["appURL"], SendMessageOptions.DontRequireReceiver);
					// Records the MD5 from the reply, not one computed from the image, for the
					// next cache check.
					myTextureHashed[myDictString["adID"]] = myDictString["MD5"];
					_www.Dispose();
					
					yield return new WaitForSeconds(0.5f);
					
					if(myFallbackGO)
						myFallbackGO.SetActive(false);
				}
			}
			else
			{
				// Server answered but without success yes, so the alternate server is tried.
				StartCoroutine(loadAdvertAlt());	
			}
		}
	}
	/// <summary>
	/// Hides the fallback half a second after a cached ad is shown.
	/// </summary>
	public IEnumerator finishAdvertLoading()
	{
		yield return new WaitForSeconds(0.5f);
		if(myFallbackGO)
			myFallbackGO.SetActive(false);
	}
	/// <summary>
	/// Same request and parsing as loadAdvert against the alternate URL, with activeServer set to
	/// 1; any failure here leaves the fallback showing.
	/// </summary>
	public IEnumerator loadAdvertAlt()
	{
		if(myFallbackGO)
			myFallbackGO.SetActive(true);
		
		activeServer = 1;
		
	    WWWForm form = new WWWForm();
	    form.AddField("myIdentifier", myBundleIdentifier);
		form.AddField("myType", myType);
	    form.AddField("isLoad", "true");
		form.AddField("myVersion", adVersionNo);
		
		myDictString["success"] = "ERROR";
	    
		WWW w = new WWW (myAdvertServerURLAlt,form);
		yield return w;
		if (w.error != null || w.text.Length <= 0)
		{
			if(w.error != null)
				print (w.error);	
			w.Dispose();
			//nothing to prevent infinite loop
		}
		else
		{
			formText = w.text;
			System.Collections.Generic.List<string> replyFields = new System.Collections.Generic.List<string>();
			int i = 0;
			int si = 0;
			for(i = 0; i < (formText.Length - 5); i++)
			{
				if(formText.Substring(i, 5).Contains("_AND_"))
				{
					replyFields.Add(formText.Substring(si, i - si));
					i += 5;
					si = i;
				}
			}
			replyFields.Add(formText.Substring(si, formText.Length - si));
			si = 0;
			
			foreach(string x in replyFields)
			{
				for(i = 0; i < (x.Length - 4); i++)
				{
					if(x.Substring(i, 4).Contains("_IS_"))
					{
						myDictString[x.Substring(si, i)] = x.Substring(i + 4);
						i = x.Length;
					}
				}
			}
			
			w.Dispose();
			
			if(myDictString["success"] == "yes")
			{
				try
				{
					if(myTextures[myDictString["adID"]] && 
						(myTextureHashed[myDictString["adID"]] == myDictString["MD5"] ))
					{
						myContentGO.renderer.material.mainTexture = myTextures[myDictString["adID"]];
						
						if(myContentGO)
							myContentGO.SetActive(true);
						myContentGO.SendMessage("openMe", null, SendMessageOptions.DontRequireReceiver);
						myContentGO.SendMessage("setBundleID", myDictString["IDENTIFIER"], SendMessageOptions.DontRequireReceiver);
						myContentGO.SendMessage("setClickURL", myDictString["appURL"], SendMessageOptions.DontRequireReceiver);
						
						StartCoroutine(finishAdvertLoading());
					
						yield break;
					}
				}
				catch(System.Exception)
				{
					//nothing because of error as it should create a new dictionary entry then :) 
				}
				
				string _textureURL = myDictString["imgURL"];
				
				WWW _www = new WWW(_textureURL);
				yield return _www;
				
				if(_www.error != null)
				{
					print(_www.error);
					_www.Dispose();
				}
				else
				{
					if(myTextures.ContainsKey(myDictString["adID"]))
						Destroy(myTextures[myDictString["adID"]]);
					myTextures[myDictString["adID"]] = new Texture2D(1, 1, TextureFormat.ARGB32, false);
				
					if(myContentGO)
						myContentGO.SetActive(true);
					_www.LoadImageIntoTexture(myTextures[myDictString["adID"]]);
					
					myContentGO.renderer.material.mainTexture = myTextures[myDictString["adID"]];
					
					myContentGO.SendMessage("openMe", null, SendMessageOptions.DontRequireReceiver);
					myContentGO.SendMessage("setBundleID", myDictString["IDENTIFIER"], SendMessageOptions.DontRequireReceiver);
					myContentGO.SendMessage("setClickURL", myDictString["appURL"], SendMessageOptions.DontRequireReceiver);
					myTextureHashed[myDictString["adID"]] = myDictString["MD5"];
					_www.Dispose();
					
					yield return new WaitForSeconds(0.5f);
					
					if(myFallbackGO)
						myFallbackGO.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Shows only the fallback and hides the ad content; enableFallback below leaves the content as
	/// it is.
	/// </summary>
	public void showFallback()
	{
		//enable fallback only !
		myFallbackGO.SetActive(true);
		myContentGO.SetActive(false);
	}
	
	public void enableFallback()
	{
		myFallbackGO.SetActive(true);
	}
	
	/// <summary>
	/// Checks that duration characters of input from startPos equal those of substring, e.g.
	/// ("a_IS_b", 1, 4, "_IS_") is true; a span past the end returns false.
	/// </summary>
	public bool isMyString(string input, int startPos, int duration, string substring)
	{
		if(startPos+duration > input.Length)
			return false;
		
		for(int i = 0; i < duration; i++)
		{
			if(input[startPos+i] != substring[i])
			{
				return false;
			}
		}
		
		return true;
	}
}
