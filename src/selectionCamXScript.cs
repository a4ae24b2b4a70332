/*
 * Scrolls the camera sideways along a row of slots while monster selection is enabled. Dragging
 * moves it against the pointer, and releasing gives it a flick speed that shrinks each frame. Once
 * slow, it eases over half a second to a slot on the 1.3-unit grid. Position is held at or above
 * minSlideX and, outside a snap, at or below mainMenuPos. When a snap ends while
 * publicVars.selectionCamActive is off, it tells myZCam to start its drive.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class selectionCamXScript : MonoBehaviour
{
	private Vector2 oldPos;

	private bool isPressed;

	private float oldDist = 100f;

	public float myTargetPos;

	public float myMaxSpeed = 10f;

	public float myMinSpeed = 1f;

	public float mySpeedRange = 1f;

	private float internSpeed;

	private bool hasTarget;

	public float minSlideX = -78f;

	public float maxSlideX;

	public GameObject myZCam;

	private float myOldPos;

	private float startButton;

	private float mySpeed;

	public float updateRate = 0.1f;

	private float nextUpdate;

	public GameObject myLeftBorder;

	public GameObject myRightBorder;

	public float mainMenuPos;

	public GameObject gameModeManager;

	private float startTime;

	private float endTime;

	private float startPosition;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (!publicVars.monsterSelectEnabled)
		{
			isPressed = false;
			hasTarget = false;
			return;
		}
		if (transform.position.x > mainMenuPos && !hasTarget)
		{
			if (!publicVars.mainMenuActive)
			{
				Vector3 menuPos = transform.position;
				menuPos.x = mainMenuPos;
				transform.position = menuPos;
				isPressed = false;
				mySpeed = 0;
			}
		}
		if (publicVars.mainMenuActive && !hasTarget)
		{
			return;
		}
		if (publicVars.selectionCamActive && !publicVars.mainMenuActive)
		{
			if (Input.GetMouseButton(0))
			{
				if (isPressed)
				{
					Vector3 dragPos = transform.position;
					// Moves against the pointer's travel since the last sample. myOldPos only
					// refreshes every updateRate seconds, so the offset grows between samples and
					// the drag speeds up with distance.
					dragPos.x = transform.position.x - Time.deltaTime * 0.1f * (myOldPos - Input.mousePosition.x);
					transform.position = dragPos;
					if (myTimeScript.myTime > nextUpdate)
					{
						nextUpdate = myTimeScript.myTime + updateRate;
						myOldPos = Input.mousePosition.x;
					}
				}
				else
				{
					myOldPos = Input.mousePosition.x;
					oldPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
					isPressed = true;
				}
			}
			else if (isPressed)
			{
				// Flick speed comes from pointer travel since the last sample, in units per frame.
				// For example, 40 pixels to the right gives 0.1.
				mySpeed = 0.0025f * (Input.mousePosition.x - myOldPos);
				oldPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				isPressed = false;
				oldDist = 100f;
				hasTarget = false;
			}
		}
		if (!hasTarget)
		{
			// Keeps gliding while speed is at least 0.025 or the finger is down, and rests at zero
			// speed on its target slot; otherwise it snaps.
			if (!(Mathf.Abs(mySpeed) < 0.025f) || (Mathf.Abs(mySpeed) <= 0 && transform.position.x == myTargetPos) || isPressed)
			{
				// Speed drops by 5% each frame. Once it falls under 0.025 with the pointer up, the
				// else branch picks a slot.
				mySpeed *= 0.95f;
				Vector3 slidePos = transform.position;
				slidePos.x = transform.position.x + mySpeed;
				transform.position = slidePos;
			}
			else
			{
				if (mySpeed > 0)
				{
					// Slots sit at multiples of -1.3. For example, at x = -3.0, -3.0 / -1.3 =
					// 2.31. Positive speed floors this to 2, giving a target of -2.6, and negative
					// speed ceils it to 3, giving -3.9.
					setTargetPos(Mathf.Floor(transform.position.x / -1.3f) * -1.3f);
				}
				else
				{
					setTargetPos(Mathf.Ceil(transform.position.x / -1.3f) * -1.3f);
				}
				hasTarget = true;
			}
		}
		else
		{
			Vector3 lerpPos = transform.position;
			// The fraction runs from 0 to 1 over the 0.5 s that setTargetPos sets. Lerp clamps it
			// at 1, and the block below then pins the exact target.
			lerpPos.x = Mathf.Lerp(startPosition, myTargetPos, (myTimeScript.myRealTime - startTime) / (endTime - startTime));
			transform.position = lerpPos;
			if (myTimeScript.myRealTime > endTime)
			{
				hasTarget = false;
				Vector3 targetPos = transform.position;
				targetPos.x = myTargetPos;
				transform.position = targetPos;
				mySpeed = 0;
				if (!publicVars.selectionCamActive)
				{
					myZCam.SendMessage("startZDrive", null, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		// The negated test also catches NaN, which would fail a plain less-than check.
		if (!(transform.position.x >= minSlideX))
		{
			Vector3 minPos = transform.position;
			minPos.x = minSlideX;
			transform.position = minPos;
			mySpeed = 0;
		}
		if (publicVars.mainMenuActive || transform.position.x <= mainMenuPos || hasTarget)
		{
			return;
		}
		Vector3 backPos = transform.position;
		backPos.x = mainMenuPos;
		transform.position = backPos;
		isPressed = false;
		mySpeed = 0;
	}

	/// <summary>
	/// Stores the start time and position that Update's lerp reads, and sets hasTarget so the glide
	/// logic is skipped. The target is clamped into [minSlideX, maxSlideX], so with the defaults a
	/// request of -80 becomes -78.
	/// </summary>
	public virtual void setTargetPos(float newX)
	{
		oldDist = Mathf.Abs(transform.position.x - myTargetPos);
		startTime = myTimeScript.myRealTime;
		endTime = startTime + 0.5f;
		startPosition = transform.position.x;
		isPressed = false;
		hasTarget = true;
		myTargetPos = Mathf.Max(Mathf.Min(newX, maxSlideX), minSlideX);
	}
}
