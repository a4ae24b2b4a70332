/*
 * Moves the camera vertically toward a target y while driving. Its speed is proportional to the
 * remaining distance, kept between myMinSpeed and myMaxSpeed, and it stops within 0.025.
 * setTargetPos heads to upperPos or lowerPos and hides myX2GO. The two coroutines drive back to
 * the y recorded in Start and show myX2GO again after a delay.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class selectionCamYScript : MonoBehaviour
{
	public float myTargetPos;

	public float myStartY;

	public float upperPos;

	public float lowerPos;

	public float myMaxSpeed = 10f;

	public float myMinSpeed = 1f;

	public float mySpeedRange = 1f;

	private float internSpeed;

	private bool isDriving;

	public GameObject myX2GO;

	public virtual void Start()
	{
		myStartY = transform.position.y;
	}

	public virtual void Update()
	{
		if (!isDriving)
		{
			return;
		}
		if (!(Mathf.Abs(transform.position.y - myTargetPos) < 0.025f))
		{
			// With mySpeedRange 1 and myMaxSpeed 10, a gap of 0.5 gives 5 units/s. A gap of 0.05
			// gives 0.5, which is raised to myMinSpeed 1.
			internSpeed = Mathf.Max(Mathf.Min(myMaxSpeed, myMaxSpeed * (mySpeedRange * Mathf.Abs(transform.position.y - myTargetPos))), myMinSpeed);
			if (transform.position.y > myTargetPos)
			{
				Vector3 downPos = transform.position;
				downPos.y = transform.position.y - Time.deltaTime * internSpeed;
				transform.position = downPos;
			}
			else
			{
				Vector3 upPos = transform.position;
				upPos.y = transform.position.y + Time.deltaTime * internSpeed;
				transform.position = upPos;
			}
		}
		else
		{
			isDriving = false;
		}
	}

	public virtual void setTargetPos(bool isUp)
	{
		if (myX2GO != null)
		{
			myX2GO.SetActive(false);
		}
		if (isUp)
		{
			myTargetPos = upperPos;
		}
		else
		{
			myTargetPos = lowerPos;
		}
		isDriving = true;
	}

	public virtual IEnumerator resetTargetPos()
	{
		myTargetPos = myStartY;
		isDriving = true;
		yield return new WaitForSeconds(0.2f);
		if (myX2GO != null)
		{
			myX2GO.SetActive(true);
		}
	}

	public virtual IEnumerator getBackFromZoom(bool isUp)
	{
		if (isUp)
		{
			Vector3 zoomPos = transform.position;
			zoomPos.y = upperPos;
			transform.position = zoomPos;
		}
		else
		{
			Vector3 zoomPos = transform.position;
			zoomPos.y = lowerPos;
			transform.position = zoomPos;
		}
		// The camera is first placed at the chosen end y, held there for one second, and then
		// driven back toward myStartY.
		yield return new WaitForSeconds(1f);
		myTargetPos = myStartY;
		isDriving = true;
		if (myX2GO != null)
		{
			myX2GO.SetActive(true);
		}
	}
}
