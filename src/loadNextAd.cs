/*
 * Animation hooks for the ad content object: openMe plays the open clip, closeMe waits briefly,
 * asks myAdObject to enableFallback and plays the close clip, and disableMe asks myAdObject to
 * load a new ad before switching itself off.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class loadNextAd : MonoBehaviour 
{
	public GameObject myAdObject;
	public AnimationClip myOpenAnim;
	public AnimationClip myCloseAnim;
	// Use this for initialization
	public void Start () 
	{
	
	}
	
	// Update is called once per frame
	public void Update () 
	{
	
	}
	
	public IEnumerator closeMe()
	{
		yield return new WaitForSeconds(0.01f);
		myAdObject.SendMessage("enableFallback", null, SendMessageOptions.DontRequireReceiver);
		gameObject.animation.Play(myCloseAnim.name);
	}
	
	public void openMe()
	{
		gameObject.animation.Play(myOpenAnim.name);
	}
	
	public void disableMe()
	{
		myAdObject.SendMessage("loadAdvert", null, SendMessageOptions.DontRequireReceiver);
		gameObject.SetActive(false);
	}
}
