/*
 * After delayTimeInSeconds, sends functionCall with myArgs to myInterface. Unless forceStop is
 * set, it then waits delayAfterBlend, stores the scene names, and loads a scene. A null
 * myInterface stops everything after the first wait.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class startLoadlevelndScriptAfterTime : MonoBehaviour
{
	public float delayTimeInSeconds;

	public float delayAfterBlend;

	public GameObject myInterface;

	public string functionCall;

	public string myArgs;

	public string whichLevel;

	public string myActLevel;

	public bool forceStop;

	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(delayTimeInSeconds);
		if (myInterface != null)
		{
			myInterface.SendMessage(functionCall, myArgs, SendMessageOptions.DontRequireReceiver);
			if (!forceStop)
			{
				yield return new WaitForSeconds(delayAfterBlend);
				if (!string.IsNullOrEmpty(myActLevel))
				{
					publicVars.previousScene = myActLevel;
				}
				if (!string.IsNullOrEmpty(whichLevel))
				{
					publicVars.myNextScene = whichLevel;
				}
				// When whichLevel is empty, this loads whatever publicVars.myNextScene already
				// held.
				Application.LoadLevel(publicVars.myNextScene);
			}
		}
	}

	public virtual void Update()
	{
	}
}
