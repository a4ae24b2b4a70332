/*
 * Opens a Facebook feed dialog or a Twitter tweet page in the browser, built from inspector fields
 * and a static caption that other code sets through setNewCaption. Each share coroutine first
 * submits its share achievement, waits a quarter second, then builds and opens the URL.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class shareManager : MonoBehaviour {

	public string fb_messenger_id;
	public string fb_app_name;
	public string fb_app_link;
	public string fb_app_caption;
	public string fb_app_description;
	public string fb_app_picture_url;
	public string fb_redirect_url;

	public string tw_app_link;
	public string tw_status;
	public string tw_redirect_url;


	[System.NonSerialized()] public static string mycaption;
	 
	public virtual void Start () {

		// Keeps this object and its inspector-set share fields alive across scene loads.
		DontDestroyOnLoad(this.gameObject);


	}

	public virtual void Update () {
	}

	public virtual IEnumerator  shareFBPressed () {
		achievementManager.shareFBAchievement();


		yield return new WaitForSeconds (0.25f);		
		// The caption is read after the wait, so it must be set before the share coroutine reaches
		// this line.
		fb_app_caption = mycaption;

		Application.OpenURL("http://www.facebook.com/dialog/feed?app_id="+fb_messenger_id+"&picture="+WWW.EscapeURL(fb_app_picture_url)+"&name="+WWW.EscapeURL(fb_app_name)+"&link="+WWW.EscapeURL(fb_app_link)+"&caption="+WWW.EscapeURL(fb_app_caption)+"&description="+WWW.EscapeURL(fb_app_description)+"&redirect_uri="+WWW.EscapeURL(fb_redirect_url));
	}

	public virtual IEnumerator  shareTWPressed () {
		achievementManager.shareTWAchievement();


		yield return new WaitForSeconds (0.25f);
		// Overwrites any inspector-set status with the fixed prefix plus the caption.
		tw_status = "CRAZY MONSTER BOWLING: "+mycaption;


		
		Application.OpenURL("http://twitter.com/intent/tweet"+"?text="+WWW.EscapeURL(tw_status)+"&url="+WWW.EscapeURL(tw_app_link)+"&related="+WWW.EscapeURL(tw_redirect_url)+"&lang=en");

	}

	public static void  setNewCaption (string newCaption){
		mycaption = newCaption;
	}
}
