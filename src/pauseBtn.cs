/*
 * Turns a tap on this object into a switchTimer message to myTommy. Press and release must be
 * within 30 pixels, and the release ray from GUI_CAM must hit this object.
 */
using UnityEngine;
using System;

[Serializable]
public class pauseBtn : MonoBehaviour
{
	private bool mouseDown;
	private Vector2 startMousePos;
	public Camera GUI_CAM;
	public GameObject myTommy;
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
		if (Input.GetMouseButton(0))
		{
			if (!mouseDown)
			{
				mouseDown = true;
				startMousePos = Input.mousePosition;
			}
		}
		else
		{
			// Unlike the monster selector, the press need not start on this button; only the
			// release point is tested.
			if (!mouseDown)
			{
				return ;
			}
			mouseDown = false;
			if (Vector2.Distance(startMousePos, Input.mousePosition) <= 30)
			{
				var ray =  GUI_CAM.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit = new RaycastHit();
				if (Physics.Raycast(ray, out hit, 100))
				{
					if (hit.transform.gameObject == gameObject)
					{
						if (myTommy)
						{
							myTommy.SendMessage("switchTimer",null,SendMessageOptions.DontRequireReceiver) ;
						}
					}
				}
			}
		}
	}
	
	public virtual void  Main (){}
}
