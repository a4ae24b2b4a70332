/*
 * Drives one pin. It panics when the ball comes within a randomized distance, and after a random
 * time it returns to idle. Once it has moved away from its start pose, it counts as knocked down:
 * it shows hit effects, awards points and coins for myID through publicVars, and plays a laying
 * animation two seconds later. initMe resets it for the next throw.
 */
using UnityEngine;
using System.Collections;

public class pinBehaviour : MonoBehaviour {

	public GameObject myBall;

	public AnimationClip myIdleAnim;
	public AnimationClip[] myPanicAnim;
	public AnimationClip[] myHitAnim;
	public AnimationClip[] myLayingAnim;

	public GameObject[] myHitParticles;

	public AudioClip[] myHitSound;
	public AudioClip[] myPanicSound;
	public float myPanicDistance = 100;
	public float myPanicVariance = .5f;

	/// <summary>
	/// Drawn in initMe between myPanicDistance*(1-myPanicVariance) and myPanicDistance; with 100
	/// and .5 that is 50 to 100 units.
	/// </summary>
	private float myRealPanicDistance = 100;

	private bool isPanicking = false;
	private Vector3 startAngles;
	private bool started = false;

	private Vector3 myStartPos;
	private Quaternion myStartAngles;
	private int myID = 0;
	private float fallStartTime = 0;
	
	public AudioSource dumAud;
	private int dumInt;
	private bool lastAnim;

	private float stopPanickingAfter = 3;
	private float stopPanicTime = 0;

	void Start () {
		startAngles = transform.localEulerAngles;
		myStartPos = transform.position;
		myStartAngles = transform.rotation;
	}
	
	void Update () {
		// Nothing happens until setBall supplies a ball, nor while the game is paused.
		if(!myBall){return;}
		if(publicVars.isPaused){return;}

		if(Vector3.Distance(transform.position,myBall.transform.position)<myRealPanicDistance &&
		   !isPanicking)
		{
			isPanicking = true;

			if(myPanicAnim.Length>0){
			animation.CrossFadeQueued(myPanicAnim[Random.Range(0,myPanicAnim.Length)].name,.3f,QueueMode.PlayNow);
			}
			// About 30 percent of panics try a sound; of those, one in ten gets a pitch from .5 to
			// 2 and the rest get 1.1 to 2.
			if(Random.Range(0,100)<30){
				if(myPanicSound.Length>0){
					if(Random.Range((float)0,(float)1)<.1f){
						dumAud.pitch = Random.Range(.5f,2);
					}else{
						dumAud.pitch = Random.Range(1.1f,2);
					}
					dumAud.loop = false;
					dumAud.clip = myPanicSound[Random.Range(0,myPanicSound.Length)];
					if(publicVars.soundEnabled){
					dumAud.Play();
					}
				}
			}
			// Every panic sets a new stop time, so a stop time from an earlier throw never cuts it short.
			stopPanicTime = myTimeScript.myTime + Random.Range((float)0,stopPanickingAfter);
		}
		
		// Idle is only restored once publicVars.pins is above zero or the game is finished.
		if(publicVars.pins>0 || publicVars.isFinished){
		if(isPanicking && myTimeScript.myTime>stopPanicTime){
			if(myIdleAnim){
				animation.CrossFadeQueued(myIdleAnim.name,.3f,QueueMode.PlayNow);
				}
			// isPanicking stays true, so the stop time is pushed 5 seconds later to keep the idle
			// crossfade from being queued again on every frame.
			stopPanicTime +=5;
		}
		}

		// When the game finishes, a pin that is still standing is frozen in place.
		if(publicVars.isFinished && started && !gameObject.rigidbody.isKinematic){
			gameObject.rigidbody.isKinematic = true;
		}
		
		// Moving more than .1 units from the start position counts as knocked over; clearing
		// started below makes each pin score only once per initMe.
		if(Mathf.Abs(Vector3.Distance(transform.position,myStartPos))>.1f && started && !publicVars.isFinished)
		{
			if(myHitParticles.Length>0){
				dumInt = Random.Range(0,myHitParticles.Length);
				Instantiate(myHitParticles[dumInt],transform.position,myHitParticles[dumInt].transform.rotation);
			
				// The hit animation and sound sit inside the particle check, so they are only
				// tried when particles exist.
				if(myHitAnim.Length>0){
				animation.CrossFadeQueued(myHitAnim[Random.Range(0,myHitAnim.Length)].name,.3f,QueueMode.PlayNow);
				}
				if(myHitSound.Length>0 && Random.Range(0,100)<70){
					dumAud.loop = false;
					dumAud.clip = myHitSound[Random.Range(0,myHitSound.Length)];
					if(publicVars.soundEnabled){
					dumAud.Play();
					}
				}
			}

			fallStartTime = myTimeScript.myTime + 2;

			publicVars.addWhackPoints(myID);
			publicVars.addWhackCoins(myID);
			publicVars.pins+=1;
			started = false;
		}

		// lastAnim limits the laying animation to one play until initMe clears it.
		if(!started && myTimeScript.myTime>fallStartTime &&
		   !lastAnim){
			lastAnim = true;
			if(myLayingAnim.Length>0){
			animation.CrossFadeQueued(myLayingAnim[Random.Range(0,myLayingAnim.Length)].name,.3f,QueueMode.PlayNow);
			}
		}
	}

	/// <summary>
	/// This is an iterator, so it must run as a coroutine; called as a plain method, none of its
	/// body would execute. It resets the texture, pose, velocities, panic distance and animation,
	/// then keeps the rigidbody kinematic for .05 seconds.
	/// </summary>
	IEnumerator initMe(int newID){
		myID = newID;
		gameObject.SendMessage("changeTexture",myID,SendMessageOptions.DontRequireReceiver);
		transform.position = myStartPos;
		transform.rotation = myStartAngles;
		
		if(!transform.rigidbody.isKinematic){
			transform.rigidbody.angularVelocity = Vector3.zero;
			transform.rigidbody.velocity = Vector3.zero;
		}
		
		startAngles = transform.localEulerAngles;
		myRealPanicDistance = Random.Range(myPanicDistance*(1-myPanicVariance),myPanicDistance);

		isPanicking = false;
		lastAnim = false;
		if(myIdleAnim){
			animation.CrossFadeQueued(myIdleAnim.name,.3f,QueueMode.PlayNow);
		}
		started = true;

		if(rigidbody){
			rigidbody.isKinematic = true;
			yield return new WaitForSeconds(.05f);
			rigidbody.isKinematic = false;
		}
	}
	
	void setBall(GameObject newBall){
		myBall = newBall;
	}
}
