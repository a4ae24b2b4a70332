/*
 * Drives an animated camera rig at real-time speed, and startPlay attaches the camera and starts
 * the animation.
 */
using UnityEngine;

	[System.Serializable]
	public class actionCamBehavior : MonoBehaviour {

	public GameObject myCam;
	public GameObject myCamLink;
	public float targetCamAnimSpeed=4;
	private float oldTimeScale=-1;

	public void Start () {

	}

	public void Update () {
		if (Time.timeScale!=oldTimeScale){
		// Dividing by timeScale cancels slow motion: a target of 4 at timeScale 0.5 gives speed 8.
		foreach (AnimationState anim in GetComponent<Animation>()) anim.speed=targetCamAnimSpeed/Time.timeScale;
		oldTimeScale=Time.timeScale;
		}
	}

	public void startPlay () { 
	myCam.transform.parent=myCamLink.transform;
	GetComponent<Animation>().Play();
	}
}
