/*
 * Ends a throw by sampling the ball's forward speed every refreshRate real seconds once setRunning
 * has been called. After the ignore window, a drop below 20% of the previous sample reports a
 * crash. Otherwise a speed under 2 reports a check. Either result goes to the playground as
 * endGame.
 */
using UnityEngine;

	[System.Serializable]
	public class ballStopCondition_Torque : MonoBehaviour {

	public GameObject myPlayground;
	public float stopBelowX=5;
	
	public bool isRunning;
	public float ignoreSecsAfterRunning=2;

	private float myStartTime ;

	private float oldVelZ;
	public float refreshRate=0.25f;
	private float nextRefresh;
		

		public void Start () {

		}

		public void Update () {

			if (publicVars.isPaused) {
			// While paused, the next sample keeps being pushed forward, so unpausing doesn't
			// trigger an immediate check.
			nextRefresh=myTimeScript.myRealTime + refreshRate;
			return;
			}

			if (myTimeScript.myRealTime<nextRefresh) return;
			nextRefresh=myTimeScript.myRealTime + refreshRate;

			if (isRunning) {
				if (myTimeScript.myRealTime>myStartTime) {
					if (oldVelZ>0 && GetComponent<Rigidbody>().velocity.z<(0.2f*oldVelZ)) {
					achievementManager.crashAchievement();
					myPlayground.SendMessage("endGame","crash",SendMessageOptions.DontRequireReceiver);
					isRunning=false;
					} else  if (GetComponent<Rigidbody>().velocity.z < 2) {
					myPlayground.SendMessage("endGame","check",SendMessageOptions.DontRequireReceiver);
					isRunning=false;
					}
				oldVelZ=GetComponent<Rigidbody>().velocity.z;
				}
			}

		}

		public void setRunning () {
			isRunning=true;
			myStartTime=myTimeScript.myRealTime+ignoreSecsAfterRunning;
		}

		public void stopRunning () {
		isRunning=false;
		}


		public void initMe () {
			isRunning=false;
		}

}
