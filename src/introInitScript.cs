/*
 * Keeps the device screen from dimming or sleeping once the scene starts.
 */
using UnityEngine;

[System.Serializable]

public class introInitScript : MonoBehaviour {

	public virtual void  Start (){
	
	Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public virtual void  Update (){
		
	}
}
