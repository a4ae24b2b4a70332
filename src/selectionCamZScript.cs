/*
 * Drives the camera along z toward a target, using the same distance-scaled speed as the vertical
 * camera. startZDrive heads for myEndZ and tells myUI to show. exitZDrive tells it to hide and
 * heads for myStartZ. getBackFromZoom jumps to myEndZ, waits a second, then exits. On arrival,
 * only a drive begun by exitZDrive sets publicVars.selectionCamActive.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class selectionCamZScript : MonoBehaviour
{
	public float myTargetPos;

	public float myStartZ;

	public float myEndZ = 1f;

	public float myMaxSpeed = 10f;

	public float myMinSpeed = 1f;

	public float mySpeedRange = 1f;

	private float internSpeed;

	public GameObject myUI;

	private bool isDriving;

	private bool isStart = true;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (!isDriving)
		{
			return;
		}
		if (!(Mathf.Abs(transform.position.z - myTargetPos) < 0.025f))
		{
			internSpeed = Mathf.Max(Mathf.Min(myMaxSpeed, myMaxSpeed * (mySpeedRange * Mathf.Abs(transform.position.z - myTargetPos))), myMinSpeed);
			if (transform.position.z > myTargetPos)
			{
				Vector3 backPos = transform.position;
				backPos.z = transform.position.z - Time.deltaTime * internSpeed;
				transform.position = backPos;
			}
			else
			{
				Vector3 forwardPos = transform.position;
				forwardPos.z = transform.position.z + Time.deltaTime * internSpeed;
				transform.position = forwardPos;
			}
			// Returning here keeps isDriving set, so the camera moves again next frame.
			return;
		}
		if (!isStart)
		{
			// A forward drive from startZDrive leaves the flag as it was, because isStart is true.
			publicVars.selectionCamActive = true;
		}
		isDriving = false;
	}

	public virtual void startZDrive()
	{
		isDriving = true;
		isStart = true;
		myTargetPos = myEndZ;
		if (myUI != null)
		{
			myUI.SendMessage("showMe", null, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void exitZDrive()
	{
		if (myUI != null)
		{
			myUI.SendMessage("hideMe", null, SendMessageOptions.DontRequireReceiver);
		}
		isDriving = true;
		isStart = false;
		myTargetPos = myStartZ;
	}

	public virtual IEnumerator getBackFromZoom()
	{
		if (myUI != null)
		{
			myUI.SendMessage("justDisplayMe", null, SendMessageOptions.DontRequireReceiver);
		}
		Vector3 zoomPos = transform.position;
		zoomPos.z = myEndZ;
		transform.position = zoomPos;
		yield return new WaitForSeconds(1f);
		exitZDrive();
	}
}
