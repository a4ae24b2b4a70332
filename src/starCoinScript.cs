/*
 * A collectible star: when myActivator enters its trigger, it adds one to publicVars.stars, spawns
 * the particles, plays the pickup sound, hides its children and messages myPlayGround. A later
 * drop in the global star count shows the star again and lets it be collected again.
 */
using UnityEngine;

public class starCoinScript : MonoBehaviour {
	
	public GameObject myPlayGround;
	public GameObject myActivator;

	private float publicStars = 0;

	public GameObject[] myDisableParticle;

	public AudioSource myAudioSource;
	public AudioClip myPickupSound;
	private bool isEnabled = true;
	
	void Start () {
	
	}
	
	void Update () {
		// publicStars is 1 after a pickup, so a reset of stars to 0 re-arms the star.
		if(publicVars.stars < publicStars){
			foreach(Transform child in transform){
				child.gameObject.SetActive(true);
			}
			isEnabled = true;
			publicStars = 0;
		}
	}
	
	void OnTriggerEnter(Collider colGO){
		if(!isEnabled){return;}
		if(colGO.gameObject != myActivator){return;}

		publicVars.stars +=1;
		
		foreach(GameObject child in myDisableParticle){
			Instantiate(child,transform.position,
			            child.transform.rotation);
		}
		
		if(publicVars.soundEnabled && myPickupSound){
			myAudioSource.PlayOneShot(myPickupSound,1);
		}
		
		foreach(Transform child in transform){
			child.gameObject.SetActive(false);
		}
		publicStars = 1;
		
		myPlayGround.SendMessage("starCollected",SendMessageOptions.DontRequireReceiver);
		isEnabled = false;
	}
}
