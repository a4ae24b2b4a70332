/*
 * Keeps this object at a fixed offset from myTargetObject, with the offset captured in Start or
 * resetMe. Each Update either snaps to the target plus that offset or, with makeSmooth, eases
 * toward it by mySmoothTime each frame. enableFollow starts a blend from the current position that
 * lasts smoothDuration of myTimeScript.myRealTime. It also restores the recorded rotation. The
 * forceEnabled and forceDisable flags are one-shot switches that Update consumes and clears.
 */
using UnityEngine;

[System.Serializable]

public class gameObjectFollow : MonoBehaviour {
	public GameObject myTargetObject;
	public bool isEnabled=true;
	private Vector3 myDistanceVector;
	private Quaternion myStartRotation;
	public bool makeSmooth;
	public float mySmoothTime=1f;
	public float smoothDuration=1f;
	private bool changeStarted;
	private float changeTime;
	private Vector3 myStartPos;
	public bool forceEnabled;
	 public bool forceDisable;
	
	
	public virtual void  Start (){
		myStartRotation=transform.rotation;
		
		if (myTargetObject)
		myDistanceVector=transform.position -myTargetObject.transform.position;
		
	}

	public virtual void  Update (){
	
	
	if (forceEnabled){
	enableFollow();
	forceEnabled=false;
	}
	if (forceDisable){
	disableFollow();
	forceDisable=false;
	}
	
	
	if (isEnabled){
	
			if (makeSmooth){
			
			if ((changeStarted) && (myTimeScript.myRealTime < changeTime)){
			// The blend fraction is time elapsed over duration: with smoothDuration 1 and 0.25 s
			// left, (1 - 0.25) / 1 = 0.75.
			transform.position=Vector3.Lerp(myStartPos,myTargetObject.transform.position+myDistanceVector,(smoothDuration-(changeTime-myTimeScript.myRealTime))/smoothDuration);
			}else{
			// A mySmoothTime of 1 snaps, and smaller values close that fraction of the gap each
			// frame.
			transform.position=Vector3.Lerp(transform.position,myTargetObject.transform.position+myDistanceVector,mySmoothTime);
			changeStarted=false;
			}
			
			}else{
			
			if ((changeStarted) && (myTimeScript.myRealTime < changeTime)){
			transform.position=Vector3.Lerp(myStartPos,myTargetObject.transform.position+myDistanceVector,(smoothDuration-(changeTime-myTimeScript.myRealTime))/smoothDuration);
			}else{
			changeStarted=false;	
			transform.position=myTargetObject.transform.position + myDistanceVector;
			}
			
			}
			
	}
	
	}

	public virtual void  disableFollow (){
		isEnabled=false;
	}
	
	public virtual void  enableFollow (){
		isEnabled=true;
		changeStarted=true;
		changeTime=myTimeScript.myRealTime+smoothDuration;
		myStartPos=transform.position;
		transform.rotation=myStartRotation;
	
	}

	public virtual void  setNewTarget ( GameObject newTarget  ){
		myTargetObject=newTarget;
	}
	
	public virtual void  resetMe (){
			myStartRotation=transform.rotation;
		
		if (myTargetObject)
		myDistanceVector=transform.position -myTargetObject.transform.position;
	}

	
}
