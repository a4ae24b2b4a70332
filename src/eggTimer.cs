/*
 * Runs a countdown to endTime, measured against myTimeScript.myRealTime, and shows the time left
 * as h:mm:ss on myLabel. While active, Update counts down. At the end it plays mySound if sound is
 * enabled, queues myAnimation and turns itself off. While inactive, endTime is pushed forward each
 * frame. Holding the left mouse button and dragging sideways sets the time left, faster the
 * farther the pointer is from where the press began.
 */
using UnityEngine;

[System.Serializable]

public class eggTimer : MonoBehaviour {
	public float endTime;
	public bool isActive;
	private float DumTime;
	private Vector2 startPoint;
	private bool isPressed;
	private bool firstPress;
	public AudioClip mySound;
	public UILabel myLabel;
	public AnimationClip myAnimation;
	private float dumTime=1f;
	public int hours;
	public int minutes;
	public int seconds;
	public string niceTime;

	public virtual void  Start (){
	}

	public virtual void  Update (){
	
	if (isActive){
	
		if (myTimeScript.myRealTime >= endTime){
			if (publicVars.soundEnabled)
		 	AudioSource.PlayClipAtPoint(mySound,Camera.main.transform.position);
		 	
		 	dumTime=0;
			// Pinning endTime to the current time makes the display read 0:00:00 rather than a
			// negative time.
			endTime=myTimeScript.myRealTime;
		 	animation.CrossFadeQueued(myAnimation.name,0.5f,QueueMode.PlayNow);
			isActive=false;
			}
			
			// Example: 3725.4 s left rounds to 3725, giving 1 hour, then 3725/60 = 62 and 62 % 60
			// = 2 minutes, and 3725 % 60 = 5 seconds, shown as 1:02:05.
			hours = (Mathf.FloorToInt((Mathf.Round((endTime-myTimeScript.myRealTime)) / 3600)));
			minutes = (Mathf.FloorToInt((Mathf.Round((endTime-myTimeScript.myRealTime)) / 60))%60);
			seconds = (Mathf.FloorToInt(Mathf.Round((endTime-myTimeScript.myRealTime))%60));
			 
			 
			niceTime=hours + ":" + string.Format("{0:00}", minutes) + ":" + string.Format("{0:00}", seconds);
			
			if (myLabel)
			myLabel.text =niceTime;
	}else{
		// Adding each frame's delta to endTime offsets time passing while inactive, so the shown
		// time is held rather than counted down.
		endTime+=Time.deltaTime;
	
		hours = (Mathf.FloorToInt((Mathf.Round((endTime-myTimeScript.myRealTime)) / 3600)));
			minutes = (Mathf.FloorToInt((Mathf.Round((endTime-myTimeScript.myRealTime)) / 60))%60);
			seconds = (Mathf.FloorToInt(Mathf.Round((endTime-myTimeScript.myRealTime))%60));
			 
			 
			niceTime=hours + ":" + string.Format("{0:00}", minutes) + ":" + string.Format("{0:00}", seconds);

		if (myLabel)
		myLabel.text=niceTime;
	
	
	}
	 
	 
	 // Releasing clears firstPress, so the next press records a fresh start point and base time.
	 if (Input.GetMouseButton(0)){
	 	isPressed=true;
	 }else if (isPressed){
	 	isPressed=false;
	 	firstPress=false;
	 }
	 
	 
	 if (isPressed){
	 	
	 	if (!firstPress){
	 	startPoint=Input.mousePosition;
	 	firstPress=true;
	 	
	 	// Each new press starts from the time left, and at least one second.
	 	dumTime=endTime-myTimeScript.myRealTime;
	 	if (dumTime < 1)
	 	dumTime=1;
	 	}
	 	
	 	
	 	// The multiplier comes from the total pointer distance, vertical included, but the time
	 	// added uses only the horizontal offset. For example, 120 px to the right gives 1 × 120 ×
	 	// deltaTime, which is 2.4 s in a 0.02 s frame.
	 	float moveMod=0.1f;
	 	
	 	if (Vector2.Distance(startPoint,Input.mousePosition) > 50)
	 	moveMod=0.5f;
	 	
	 	if (Vector2.Distance(startPoint,Input.mousePosition) > 100)		
	 	moveMod=1f;
	 	
	 	if (Vector2.Distance(startPoint,Input.mousePosition) > 150)		
	 	moveMod=10f;
	 	
	 	if (Vector2.Distance(startPoint,Input.mousePosition) > 200)		
	 	moveMod=100f;
	 		
	 	
		if (startPoint.x < Input.mousePosition.x){
		dumTime+=Time.deltaTime*moveMod*(Input.mousePosition.x-startPoint.x);
		
		// Capped at 86400 seconds, one day, when adding time, and at zero when removing it.
		if (dumTime > 86400)
		dumTime=86400;
		}else{
		dumTime+=Time.deltaTime*moveMod*(Input.mousePosition.x-startPoint.x);
		if (dumTime < 0)
		dumTime=0;
		}
	
			// endTime is rounded down to a whole second.
			endTime=myTimeScript.myRealTime+dumTime;
			endTime=Mathf.Floor(endTime);
	
	 }
	 
	}

	public virtual void  startTimer (){
	isActive=true;
	}
	
	public virtual void  switchTimer (){
	isActive=!isActive;
	}
	
	public virtual void  addTime ( float howMuch  ){
	
		endTime = myTimeScript.myRealTime+dumTime;
			endTime=Mathf.Floor(endTime);

	}
}
