/*
 * Turns myCam each frame to face myTarget while isEnabled is set and a target exists;
 * setLookAtTarget and enableLookat let other code change both.
 */
using UnityEngine;

[System.Serializable]

public class lookAt : MonoBehaviour {
	public GameObject myCam;
	public Transform myTarget;
	public bool isEnabled;
	private Quaternion dumRotation;

	public virtual void  Start (){
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	if (myTarget && isEnabled){
	myCam.transform.LookAt(myTarget);

	}
	}

	public virtual void  setLookAtTarget ( GameObject newTarget  ){
		myTarget=newTarget.transform;
	}

	public virtual void  enableLookat ( bool enabled  ){
		isEnabled=enabled;
	}
}
