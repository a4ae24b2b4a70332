/*
 * Turns a short mouse-button tap on this object into a message. A press records where it began. On
 * release, if the pointer moved at most 30 pixels and a ray from GUI_CAM hits this object within
 * 100 units, myAction is sent to myInterface, and a missing receiver is ignored.
 */
using UnityEngine;

[System.Serializable]
public class punchBehaviour : UnityEngine.MonoBehaviour {
	private bool mouseDown;
	
	private UnityEngine.Vector2 startMousePos;
	
	public UnityEngine.Camera GUI_CAM;
	
	public string myAction;
	
	public UnityEngine.GameObject myInterface;

	public punchBehaviour()
	{
		myAction = string.Empty;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (UnityEngine.Input.GetMouseButton(0))
		{
			if (!mouseDown)
			{
				mouseDown = true;
				startMousePos = UnityEngine.Input.mousePosition;
			}
		}
		else
		{
			if (!mouseDown)
			{
				return;
			}
			mouseDown = false;
			if (UnityEngine.Vector2.Distance(startMousePos, UnityEngine.Input.mousePosition) <= 30)
			{
				UnityEngine.Ray _ray = GUI_CAM.ScreenPointToRay(UnityEngine.Input.mousePosition);
				UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
				if (UnityEngine.Physics.Raycast(_ray, out hit, 100) && hit.transform.gameObject == gameObject)
				{
					if (myInterface)
					{
						myInterface.SendMessage(myAction, null, UnityEngine.SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}
}
