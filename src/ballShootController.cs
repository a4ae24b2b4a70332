/*
 * Turns a mouse drag into an impulse on the ball and drives its idle, jump, fly and roll
 * animations and sounds. Update clamps velocity and tracks ground contact through the
 * lastCollision deadline, which OnCollisionStay keeps pushing ahead. On release of a long enough
 * drag it calls shootNow. The first launch sends setRunning to the same object, and later drags
 * add a vertical and forward kick. initMe reloads forces for the current player's monster and
 * resets state for a new throw.
 */
using UnityEngine;

	[System.Serializable]
	public class ballShootController : MonoBehaviour {

	public Vector3 minForce;
	public Vector3 maxForce;
	private  bool mouseDown = false;
	private Vector2 startMousePos;
	public float maxForceAtDistance = 100;
	public float forceNullAtSecond = 1.0f;

	public float startMouseDownTime;
	public AudioClip myPlaySound ;

	public bool isEnabled;
	public object ray;
	public RaycastHit hit;

	public Rigidbody myRigidbody;
	public Camera GUI_CAM;
	public GameObject mySubSphere;

	public bool isSelected;
	public bool isCollision;

	private float lastCollision;

	private bool wasShot=false;

	public GameObject myDirectionIndicator;

	public AnimationClip myIdleAnim;
	public AnimationClip myShotAnim;
	public AnimationClip myFlyAnim;
	public GameObject myAnimObject;
	public AnimationClip myPrejumpAnim;
	public AnimationClip myJumpAnim;
	public string myAnim="idle";
	public AudioClip myJumpSound;
	public AudioClip[] myFlySound;
	public AudioSource myAudioSource;
		

		public void Start () {
		isEnabled=true;
		wasShot=false;
			
		// The drag length for full force scales with screen height, so 1000 px tall gives 300 px
		// and the inspector value is replaced.
		maxForceAtDistance=Screen.height*0.3f;
		}

		public void Update () {
			// Caps forward speed at 40 and sideways speed at ±15 every frame, even while disabled
			// or paused.
			if (myRigidbody.velocity.z>40) myRigidbody.velocity=new Vector3(myRigidbody.velocity.x,myRigidbody.velocity.y,40);
			if (myRigidbody.velocity.x>15) myRigidbody.velocity=new Vector3(15,myRigidbody.velocity.y,myRigidbody.velocity.z);
			if (myRigidbody.velocity.x<-15) myRigidbody.velocity=new Vector3(-15,myRigidbody.velocity.y,myRigidbody.velocity.z);
			if (!isEnabled) return;
			if (publicVars.isPaused) {
			mouseDown=false;
			return;
			}

			// Contact counts as lost only once the real-time deadline set in OnCollisionStay
			// passes, so short gaps in contact don't switch the animation.
			if (myTimeScript.myRealTime>lastCollision && isCollision) isCollision=false;
			// After the shot the animation follows contact: airborne plays fly with a random fly
			// sound, and touching plays the shot clip as a roll. myAnim stops the crossfade from
			// restarting every frame.
			if (!isCollision && wasShot && myAnim!="fly") {
				myAnim="fly";
				if (myFlySound.Length>0){
				myAudioSource.pitch=Random.Range(1.2f,1.8f);
				if (publicVars.soundEnabled)
				myAudioSource.PlayOneShot(myFlySound[Random.Range(0,myFlySound.Length)]);
				}
				
				myAnimObject.animation.CrossFade(myFlyAnim.name,0.25f);
			}
			if (isCollision && wasShot && myAnim!="roll") {
				myAnim="roll";
				myAnimObject.animation.CrossFade(myShotAnim.name,0.25f);
			}

		if (Input.GetMouseButton(0))
		{
			  // On the first frame of a press, records start position and real time, and before
			  // the first shot plays the pre-jump clip at half speed.
			  if(mouseDown == false  )
			  {
				
				if (!wasShot) {
				myAnimObject.animation[myPrejumpAnim.name].speed=0.5f;
				myAnimObject.animation.Play(myPrejumpAnim.name);
				}
				
				
				isSelected= true;
				startMousePos= Input.mousePosition;
				startMouseDownTime = myTimeScript.myRealTime;
				
				
			  }
			  
			  mouseDown = true;
			  
		  
		}
		else
		{
			// On release, acts only if a press was tracked, and treats drags under 30 px as taps.
			if (mouseDown==false)  return;
			
			  mouseDown = false;
			 
			  if (Vector2.Distance(startMousePos,Input.mousePosition)<30) return;
				  ray = GUI_CAM.ScreenPointToRay(Input.mousePosition);
				  if (isSelected) shootNow();
		}
		}

		public void shootNow () {
		isSelected=false;
		
		myRigidbody.useGravity=true;
		Vector2 currDir = new Vector2(Input.mousePosition.x - startMousePos.x, 
									  Input.mousePosition.y - startMousePos.y).normalized;

		// The force fraction is the drag length minus the 30 px dead zone, clamped and normalised:
		// a 180 px drag with maxForceAtDistance 300 gives 150/300 = 0.5.
		float appliedForce =  Mathf.Clamp(Vector2.Distance(startMousePos,Input.mousePosition)-30,0,maxForceAtDistance)/maxForceAtDistance;
		
		
		if (!wasShot) {
			// A launch happens only when the drag points up the screen; otherwise wasShot stays
			// false, so the next drag can try again.
			if (currDir.y>=0) {
			GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			// Per axis, dir·fraction·min + dir·fraction·(max−min) reduces to dir·fraction·max, and
			// the vertical impulse is fixed at 20.
			myRigidbody.AddForce(new Vector3(currDir.x*appliedForce*minForce.x+currDir.x*appliedForce*(maxForce.x-minForce.x),20,currDir.y*appliedForce*(minForce.z)+currDir.y*appliedForce*(maxForce.z-minForce.z)),ForceMode.Impulse);
			
			gameObject.SendMessage("setRunning",null,SendMessageOptions.DontRequireReceiver);
			myAnim="fly";
				myAnimObject.animation.CrossFade(myJumpAnim.name,0.25f);
				isCollision=false;
				// Holds OnCollisionStay off for about 0.45 s, so ground contact at launch doesn't
				// switch straight to the roll animation.
				lastCollision=myTimeScript.myRealTime+0.5f;
				myAudioSource.pitch=Random.Range(0.75f,1.5f);
				if (publicVars.soundEnabled)
				myAudioSource.PlayOneShot(myJumpSound);
				
				if (myFlySound.Length>0){
				myAudioSource.pitch=Random.Range(1.2f,1.8f);
				if (publicVars.soundEnabled)
				myAudioSource.PlayOneShot(myFlySound[Random.Range(0,myFlySound.Length)]);
				}
				
				wasShot=true;
			}
		} else {

		// On later drags the forward part is cut to a fifth, and the vertical impulse is
		// maxForce.y whatever the drag length.
		currDir.y*=0.2f;
		myRigidbody.AddForce(new Vector3(0,maxForce.y,currDir.y*appliedForce*(minForce.z)+currDir.y*appliedForce*(maxForce.z-minForce.z)),ForceMode.Impulse);
		}
		
		if (myDirectionIndicator) {
			GameObject myNewDirection ;
			myNewDirection=(GameObject)Instantiate(myDirectionIndicator,transform.position,myDirectionIndicator.transform.rotation);
			// Yaws the indicator to match the drag: a straight-up drag (0,1) gives Atan2(0,−1) =
			// 180°, so it is rotated by −180°.
			myNewDirection.transform.Rotate(0,-(Mathf.Atan2(currDir.x,-currDir.y)/Mathf.PI)*180,0);
			myNewDirection.SendMessage("setNewTarget",gameObject,SendMessageOptions.DontRequireReceiver);
			myNewDirection.SendMessage("restartMe",null,SendMessageOptions.DontRequireReceiver);
		}

		if (publicVars.soundEnabled && myPlaySound) AudioSource.PlayClipAtPoint(myPlaySound,gameObject.transform.position);
	}

	public void OnCollisionStay (Collision coll) {
		// Contact is re-registered at most about every 0.7 s, and each time the deadline moves
		// 0.75 s ahead.
		if (myTimeScript.myRealTime>(lastCollision-0.05f) ) {
		lastCollision=myTimeScript.myRealTime+0.75f;
		isCollision=true;
		}
		
	}

	public void initMe () {
		// The monster id comes from PlayerPrefs keyed by lastPlayer, defaults to 0 and indexes the
		// per-monster force tables.
		minForce = publicVars.minSpeed[PlayerPrefs.GetInt(publicVars.lastPlayer+"MonsterID",0)];
		maxForce = publicVars.maxSpeed[PlayerPrefs.GetInt(publicVars.lastPlayer+"MonsterID",0)];
	
		wasShot=false;
		if (myRigidbody)
		{
		myRigidbody.useGravity=true;
		// Freezes vertical and forward position and all rotation until launch, when shootNow
		// replaces these with Y and Z rotation locks only.
		myRigidbody.constraints=RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		}
		myAnim="idle";
		myAnimObject.animation.CrossFade(myIdleAnim.name,0.25f);
		isEnabled=true;
	}
}
