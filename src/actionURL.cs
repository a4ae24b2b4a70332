/*
 * Turns a tap on its object into opening myURL and posting a click statistic. Update drops input
 * through a chain of gates, then tracks the left button: the press records its position and may
 * raycast, and the release raycasts through GUI_CAM again. A hit on this object plays the sound
 * and starts confirmClick. URL, bundle ID and camera arrive through the setters, which
 * advertisementManager reaches by SendMessage.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class actionURL : MonoBehaviour 
{
	private bool mouseDown = false;
	
	private Vector2 startMousePos;
	
	public Camera GUI_CAM;
	
	public float blockFor;
	private float mouseDownAt;
	
	public bool RecognizeMouseUp = true;
	public bool RecognizeMouseDown;
	public bool RecognizeMouseMove = true;
	public float maxMouseMoveDistance = 30f;
	public float ignoreTimeAfterPause;
	private float myTime = 0.0f;
	
	public bool pauseEnabled = false;
	
	public float ignoreInputInSeconds;
	private float isBlockingFor;
	
	public AudioClip myPlaySound;
	
	public object ray = null;
	public RaycastHit hit;

	public string myURL;
	public string myURLBundleID = "6";
	
	public bool isGUI;
	public bool isGAME;
	
	public bool checkForDownFirst = false;
	private bool wasCheckedForDown = false;
	
	// Use this for initialization
	public void Start ()
	{
		// Ignores all input for ignoreInputInSeconds after start, measured on myTimeScript's
		// clock.
		isBlockingFor = ignoreInputInSeconds + myTimeScript.myRealTime;
	}
	
	// Update is called once per frame
	public void Update () 
	{
		if(isGUI)
		{
			if(publicVars.guiDisabled)
			{
				return;
			}
		}
		if(isGAME)
		{
			if(publicVars.gameDisabled)
				return;
		}
		
		if(pauseEnabled)
		{
			if(publicVars.isPaused)
			{
				// While paused, pushes the resume time forward each frame and drops a held press,
				// so input returns ignoreTimeAfterPause seconds after unpausing and a release
				// during the pause never counts.
				myTime = myTimeScript.myRealTime + ignoreTimeAfterPause;
				mouseDown = false;
				return;
			}
		}
		
		if(!publicVars.selectionCamActive)
			return;
			
		if(myTimeScript.myRealTime < isBlockingFor)
			return;
		
		if(myTimeScript.myRealTime < myTime)
		{
			return;
		}
		
		// Cooldown after a recognised click, e.g. a click at 10.0 with blockFor 0.5 ignores input
		// until 10.5.
		if(myTimeScript.myRealTime  < (mouseDownAt + blockFor) )
		{
			return;
		}
		
		if(string.IsNullOrEmpty(myURL))
		{
			return;
		}

		if(Input.GetMouseButton(0))
		{
			if(!mouseDown)
			{
				mouseDown = true;
				startMousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				wasCheckedForDown = false;
				
				// Notes whether the press itself landed on this object, which the release check
				// needs when checkForDownFirst is set.
				if(checkForDownFirst)
				{
					ray = GUI_CAM.ScreenPointToRay(Input.mousePosition);
					if(Physics.Raycast((Ray)ray, out hit, 100))
					{
						if(hit.transform.gameObject == gameObject)
						{
							wasCheckedForDown = true;
						}
					}
				}
				
				if(RecognizeMouseDown)
				{
					ray = GUI_CAM.ScreenPointToRay(Input.mousePosition);
					if(Physics.Raycast((Ray)ray, out hit, 100))
					{
						if(hit.transform.gameObject == gameObject)
						{
							mouseDownAt = myTimeScript.myRealTime;
							
							if(publicVars.soundEnabled)
							{
								if(myPlaySound)
									AudioSource.PlayClipAtPoint(myPlaySound, gameObject.transform.position);
							}
							// Clears the down flag so, with checkForDownFirst set, the matching
							// release cannot fire a second click.
							wasCheckedForDown = false;
							StartCoroutine(confirmClick());
						}
					}
				}
			}
		}
		else
		{
			if(mouseDown)
			{
				mouseDown = false;
				
				if(RecognizeMouseMove)
				{
					// Drag check in pixels: a press at (100,100) and release at (130,140) are 50
					// apart, beyond the default 30, so no click.
					if((Vector2.Distance(startMousePos, new Vector2(Input.mousePosition.x, Input.mousePosition.y))) > maxMouseMoveDistance)
					{
						return;
					}
				}
				
				if(RecognizeMouseUp)
				{
					ray = GUI_CAM.ScreenPointToRay(Input.mousePosition);
					if(Physics.Raycast((Ray)ray, out hit, 100))
					{
						if(hit.transform.gameObject == gameObject)
						{
							// With checkForDownFirst set, only a press that also started on this
							// object counts.
							if(wasCheckedForDown ||	checkForDownFirst == false)
							{
								mouseDownAt = myTimeScript.myRealTime;
								
								if(publicVars.soundEnabled)
								{
									if(myPlaySound)
										AudioSource.PlayClipAtPoint(myPlaySound, gameObject.transform.position);
								}
								
								StartCoroutine(confirmClick());
							}
							
							wasCheckedForDown = false;
						}
					}
				}
			}
		}
	}
	
	public void setClickURL(string newURL)
	{
		myURL = newURL;
	}
	
	public void setBundleID(string newURLBundleID)
	{
		myURLBundleID = newURLBundleID;
	}
	
	public void setCamera(Camera newCam)
	{
		// Keeps an already assigned camera; only fills an empty slot.
		if(!GUI_CAM)
			GUI_CAM = newCam;
	}
	
	/// <summary>
	/// Opens the link, then posts a stat with the bundle ID to whichever server the last ad load
	/// set in advertisementManager.activeServer; a failed post is only printed.
	/// </summary>
	public IEnumerator confirmClick()
	{
		Application.OpenURL(myURL);
	    WWWForm form = new WWWForm();
	    form.AddField("myIdentifier", myURLBundleID);
	    form.AddField("myType", advertisementManager.myType);
	    form.AddField("isStat", "true");
		
		
		WWW w = null;
		if(advertisementManager.activeServer == 0)
			w = new WWW (advertisementManager.myAdvertServerURL,form);
		else
			w = new WWW (advertisementManager.myAdvertServerURLAlt,form);
		
		yield return w;
		if (w.error != null)
			print (w.error);	
		w.Dispose();
	}
}
