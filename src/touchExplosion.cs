/*
 * Acts as a one-shot bomb: the first collider with a rigidbody to enter the trigger gets
 * myBombVector as an impulse, the effect and sound play here, and this object deactivates.
 */
using UnityEngine;

public class touchExplosion : MonoBehaviour {

	public GameObject xplodeFX;
	public AudioClip myxplodeSound;
	public AudioSource myAudioSource;
	public Vector3 myBombVector;

	void Start () {
	
	}
	
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider coll){
		if(coll.rigidbody){
			coll.rigidbody.AddForce(myBombVector,ForceMode.Impulse);
			if(xplodeFX){
			Instantiate(xplodeFX,transform.position,transform.rotation);
			}
			if(publicVars.soundEnabled && myxplodeSound){
			AudioSource.PlayClipAtPoint(myxplodeSound,transform.position);
			}
			gameObject.SetActive(false);
		}
	}
}
