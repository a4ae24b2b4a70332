/*
 * While the pointer is held, sends myAction to myInterface at intervals of shootDelayMin, or a
 * random time between shootDelayMin and shootDelayMax. It sends only if the pointer has moved at
 * least minSwipeDistance pixels since the last reference point and a ray from GUI_CAM hits this
 * object. Pressing sets the first deadline and the reference point.
 */
using System;
using UnityEngine;
[Serializable]
public class swipeInputActionButton : MonoBehaviour
{
	private bool mouseDown;

	private Vector2 startMousePos;

	public Camera GUI_CAM;

	public GameObject myInterface;

	public string myAction = string.Empty;

	private float startTime;

	public float shootDelayMin = 0.5f;

	public float shootDelayMax = 1f;

	public bool randomShooting = true;

	public float minSwipeDistance = 15f;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Input.GetMouseButton(0))
		{
			if (!mouseDown)
			{
				mouseDown = true;
				if (!randomShooting)
				{
					startTime = myTimeScript.myTime + shootDelayMin;
					startMousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				}
				else
				{
					startTime = myTimeScript.myTime + UnityEngine.Random.Range(shootDelayMin, shootDelayMax);
					startMousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				}
				return;
			}
			// Once the deadline passes, the next one is scheduled whether or not a send follows.
			if (!(myTimeScript.myTime <= startTime))
			{
				if (!randomShooting)
				{
					startTime = myTimeScript.myTime + shootDelayMin;
				}
				else
				{
					startTime = myTimeScript.myTime + UnityEngine.Random.Range(shootDelayMin, shootDelayMax);
				}
				if (!(Vector2.Distance(startMousePos, new Vector2(Input.mousePosition.x, Input.mousePosition.y)) < minSwipeDistance))
				{
					// The reference point resets only after a long enough move, so small movements
					// add up across intervals.
					startMousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
					Ray ray = GUI_CAM.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit;
					if (Physics.Raycast(ray, out hit, 100f) && hit.transform.gameObject == gameObject)
					{
						if (myInterface != null)
						{
							myInterface.SendMessage(myAction, null, SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
		}
		else
		{
			if (!mouseDown)
			{
				return;
			}
			mouseDown = false;
		}
	}
}
