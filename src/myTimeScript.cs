/*
 * Keeps static copies of game time and real time for other scripts, on an object that survives
 * scene loads and caps the frame rate at 30.
 */
using UnityEngine;
using System;
[Serializable]
public class myTimeScript : MonoBehaviour{
[NonSerialized]
public static float myTime;
[NonSerialized]
public static float myRealTime;
private float nextCheck;
private float checkDuration = 0.001f;
	
	public virtual void  Start (){
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		Application.targetFrameRate = 30;
	}
	
	public virtual void  Update (){
		if (Time.realtimeSinceStartup > nextCheck)
		{
			  myTime = Time.time;
			  myRealTime = Time.realtimeSinceStartup;
			nextCheck += checkDuration;
		}
	}
	
	public virtual void  Main (){}
}
