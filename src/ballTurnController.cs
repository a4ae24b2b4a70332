/*
 * Steers the ball sideways from arrow keys or a horizontal swipe and tilts a child object by a
 * damped turn amount. Until setRunning, the ball is held still and strafing nudges its position by
 * 10 units per second. After it, keys and swipes apply sideways impulses. Each frame it also rolls
 * the ball about X in proportion to forward travel. initMe restores the start position and loads
 * steering strength for the current player's monster.
 */
using UnityEngine;

	[System.Serializable]
	public class ballTurnController : MonoBehaviour {

		public float myTurnDamp=0.95f;
		private float myTurnAmount;
		public float myTurnSpeed=1;

		public float maxStrafeAmount=1;
		public float myStrafeDamp= 0.95f;
		private float myStrafeAmount;
		public float myStrafeSpeed=1;

		public Vector3 myRotAmplifier = new Vector3(1.2f,1f,1f);
		private Vector3 oldRot;
		private Vector3 lastRot;
		public Vector3 maxRotation;

		public GameObject myGameObject;
		public GameObject myTurnObject;
		private bool keyDown=false;
		private bool mouseDown=false;
		private float oldMousePos;
		public bool isEnabled;

		private Vector3 oldPos;
		public GameObject myFollower;

		private Vector3 startPos;
		private bool wasShot=false;
		private Vector3 myDiff;

		private Vector2 mouseDownPos;
		public Camera GUI_CAM;
		private object ray;
		private RaycastHit hit;
		private float lastTurn;
		private float startVal;


		public void Start () {
			if (!myGameObject) myGameObject=gameObject;
			isEnabled=true;
			oldRot=transform.localEulerAngles;
			oldPos=transform.position;
			startPos=transform.position;
		}

		public void Update () {
			if (!isEnabled) return;
			if (publicVars.isPaused) return;
			// Before the shot, clears any velocity each frame so that only strafing moves the
			// ball.
			if (!wasShot && !GetComponent<Rigidbody>().isKinematic) {
				GetComponent<Rigidbody>().velocity=Vector3.zero;
				GetComponent<Rigidbody>().angularVelocity=Vector3.zero;

			}

			if(Input.GetMouseButton(0)){
				// Swipes are ignored until the shot, and mouseDownPos keeps the press point for
				// the release.
				if (!wasShot) return;
				if(!mouseDown) {
					keyDown=true;
					mouseDown=true;
					mouseDownPos=Input.mousePosition;
				}
			} else if (keyDown ) {
				keyDown=false;
				// A swipe applies its horizontal distance once, on release; an arrow key leaves no swipe.
				if (mouseDown) strafe(Input.mousePosition.x-mouseDownPos.x);
				mouseDown=false;
			}

			if (Input.GetKey(KeyCode.LeftArrow)) leftPressed ();
			else if (Input.GetKey(KeyCode.RightArrow)) rightPressed ();

			oldMousePos=Input.mousePosition.x;

			if (!keyDown) {
			// The turn amount decays while not steering: with damp 0.95 it halves in about 14
			// frames.
			myTurnAmount*=myTurnDamp;
			}
			
			// A maxRotation component of −1 leaves that axis alone; otherwise the angle is turn
			// amount times max, clamped to ±max.
			if (maxRotation.x!=-1) myTurnObject.transform.localEulerAngles=new Vector3(Mathf.Clamp(myTurnAmount*maxRotation.x,-maxRotation.x,maxRotation.x),myTurnObject.transform.localEulerAngles.y,myTurnObject.transform.localEulerAngles.z);
			
			if (maxRotation.y!=-1) myTurnObject.transform.localEulerAngles=new Vector3(myTurnObject.transform.localEulerAngles.x,Mathf.Clamp(myTurnAmount*maxRotation.y,-maxRotation.y,maxRotation.y),myTurnObject.transform.localEulerAngles.z);
			if (maxRotation.z!=-1) myTurnObject.transform.localEulerAngles=new Vector3(myTurnObject.transform.localEulerAngles.x,myTurnObject.transform.localEulerAngles.y,Mathf.Clamp(myTurnAmount*maxRotation.z,-maxRotation.z,maxRotation.z));
			
			if (wasShot)
			transform.Rotate(new Vector3(myRotAmplifier.x*(transform.position.z-oldPos.z)*25,0,0));

			oldPos=transform.position;

		}

		public void leftPressed () {
			keyDown=true;
			turnAround(-myTurnSpeed);
			strafe(-myStrafeSpeed);
		}

		public void rightPressed () {
			keyDown=true;
			turnAround(myTurnSpeed);
			strafe(myStrafeSpeed);
		}

		public void turnAround (float howMuch) {
			// Accumulates speed times frame time, kept within −1..1.
			myTurnAmount=Mathf.Clamp(myTurnAmount+howMuch*Time.deltaTime,-1,1);
		}

		public void strafe (float howMuch) {
		  if (!wasShot) {
		  if (howMuch>0) GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position+new Vector3(10*Time.deltaTime,0,0));
		  else GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position+new Vector3(-10*Time.deltaTime,0,0));
		  } else {
			
			// Maps the input onto −100..100 across half the screen width: a 200 px swipe on an 800
			// px screen gives 50.
			howMuch=100*Mathf.Clamp(howMuch/(0.5f*Screen.width),-1,1);
			lastTurn=myTimeScript.myRealTime;
		  
			myGameObject.rigidbody.AddForce(new Vector3(howMuch,0,0),ForceMode.Impulse);
			
		  }

		}

		public void setRunning () {
		wasShot=true;
		}

		public void initMe () {
		lastRot=transform.eulerAngles;
		myStrafeSpeed=publicVars.ballSteering[PlayerPrefs.GetInt(publicVars.lastPlayer+"MonsterID",0)];
		// Arrow keys pass this scaled value to strafe every frame they are held.
		myStrafeSpeed*=25;
		transform.position=startPos;
		oldPos=startPos;
		isEnabled=true;
		wasShot=false;

		}

		public void disableTurn () {
		isEnabled=false;
		}


}
