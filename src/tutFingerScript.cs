/*
 * Shows a tutorial finger until PlayerPrefs records tut_finished. While enabled, each frame it
 * targets crashPositions in order, moving to the next once myCrashObject reaches that position's
 * z. Meanwhile it tilts this object's local z angle toward the target's x offset. Start hides the
 * whole object if the tutorial is already done.
 */
using UnityEngine;

public class tutFingerScript : MonoBehaviour {
	
	public bool isEnabled;
	public GameObject myCrashObject;
	public GameObject[] crashPositions;
	public GameObject myAnimObject;
	public AnimationClip myAnimation;
	public int actItem = 0;
	public GameObject dumItem;
	public float maxDistance = 5;

	public int oldRound;

	public GameObject tutHint1;
	public GameObject tutHint2;
	public GameObject tutHint3;
	
	void Start () {
		if(tutHint1){tutHint1.SetActive(false);}
		if(tutHint2){tutHint2.SetActive(false);}
		if(tutHint3){tutHint3.SetActive(false);}

		if(PlayerPrefs.GetInt("tut_finished",0)==1){
			gameObject.SetActive(false);
			isEnabled = false;
		}else{
			// With isEnabled off but the tutorial unfinished, the hints stay hidden and the object
			// stays active.
			if(!isEnabled){return;}
			if(tutHint1){tutHint1.SetActive(true);}
			if(tutHint2){tutHint2.SetActive(false);}
			if(tutHint3){tutHint3.SetActive(false);}
			myAnimObject.animation[myAnimation.name].speed = 1.3f;
		}
	}
	
	void Update () {
		if(!isEnabled){return;}

		checkFinger();
	}
	
	void checkFinger(){
		
		if(actItem >= crashPositions.Length){
		// After the last position, reaching the first position's z again, or round 3 or later,
		// ends the tutorial for good. Otherwise the hint for rounds 0 to 2 is shown and the walk
		// restarts at item 0.
		if(myCrashObject.transform.position.z >= crashPositions[0].transform.position.z || publicVars.round >=3){
			myAnimObject.SetActive(false);
			PlayerPrefs.SetInt("tut_finished",1);
			if(tutHint1){tutHint1.SetActive(false);}
			if(tutHint2){tutHint2.SetActive(false);}
			if(tutHint3){tutHint3.SetActive(false);}
			return;
		}else{
			if(publicVars.round == 0){
			if(tutHint1){tutHint1.SetActive(true);}
			if(tutHint2){tutHint2.SetActive(false);}
			if(tutHint3){tutHint3.SetActive(false);}
			}else if(publicVars.round == 1){
			if(tutHint1){tutHint1.SetActive(false);}
			if(tutHint2){tutHint2.SetActive(true);}
			if(tutHint3){tutHint3.SetActive(false);}
			}else if(publicVars.round == 2){
			if(tutHint1){tutHint1.SetActive(false);}
			if(tutHint2){tutHint2.SetActive(false);}
			if(tutHint3){tutHint3.SetActive(true);}
			}

			actItem = 0;
			}
		}
		myAnimObject.SetActive(true);
		
		dumItem = crashPositions[actItem];
		
		if(myCrashObject.transform.position.z >= dumItem.transform.position.z){
			actItem+=1;
		}else{
			// The x offset is clamped to plus or minus maxDistance and scaled to 90 degrees: with
			// maxDistance 5, an offset of 2.5 gives -45 and an offset of 7 gives -90.
			float dumZ = -90*Mathf.Clamp(dumItem.transform.position.x - myCrashObject.transform.position.x,-maxDistance,maxDistance)/maxDistance;
			Vector3 dumVec = transform.localEulerAngles;
			dumVec.z = dumZ;
			transform.localEulerAngles = dumVec;
		}
	}
}
