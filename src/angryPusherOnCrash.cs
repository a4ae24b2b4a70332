/*
 * When an object named Sphere hits, sets a random pitch between 0.75 and 1.5 and, if sound is
 * enabled and clips exist, plays one random angry clip.
 */
using UnityEngine;

[System.Serializable]
public class angryPusherOnCrash : MonoBehaviour {

	public AudioSource myAudioSource;
	public AudioClip[] myAngrySound;

	public void Start () {

	}

	public void Update () {

	}

	public void OnCollisionEnter (Collision coll) {
		if (coll.gameObject.name=="Sphere" && myAudioSource) {
			myAudioSource.pitch=Random.Range(0.75f,1.5f);
			if (publicVars.soundEnabled && myAngrySound.Length>0)
			myAudioSource.PlayOneShot(myAngrySound[Random.Range(0,myAngrySound.Length)]);
		}
	}

}
