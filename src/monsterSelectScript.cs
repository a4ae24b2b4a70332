/*
 * Makes one monster in the selection lineup tappable and animated. Update detects a tap that
 * starts and ends on this object and checks that no earlier player holds this monster ID. It then
 * forwards the choice to the interface and the description panel, which later call back
 * wasAccepted, wasPurchased or setAvailable by message. Each reaction method plays a random clip
 * from its array, queues idleAnim after it and plays a random sound at a random pitch. showMe and
 * hideMe toggle the lineup visuals.
 */
using Boo.Lang.Runtime;
using UnityEngine;

using System;

[Serializable]
public class monsterSelectScript : MonoBehaviour
{
	private bool mouseDown;
	private Vector2 startMousePos;
	public Camera GUI_CAM;
	public GameObject myInterface;
	public string myAction = string.Empty;
	public int myID;
	public GameObject myAvailableGO;
	public GameObject myMonsterDescription;
	public GameObject myAnimObject;
	public AnimationClip[] acceptAnim;
	public AudioClip[] acceptSound;
	public AnimationClip[] purchaseAnim;
	public AudioClip[] purchaseSound;
	public AnimationClip[] selectAnim;
	public AudioClip[] selectSound;
	public AnimationClip[] cancelAnim;
	public AudioClip[] cancelSound;
	public AnimationClip[] notPossibleAnim;
	public AudioClip[] notPossibleSound;
	public AnimationClip idleAnim;
	public AnimationClip[] specialIdleAnims;
	public AudioSource dumAud;
	public bool isAvailable;
	public GameObject[] myShowObjects;
	private object ray;
	private RaycastHit hit;
	/// <summary>
	/// True only while the current press began on this monster. A release counts as a tap only
	/// then.
	/// </summary>
	private bool selected;
	public virtual void  setAvailable ( bool newAvailable  ){
		isAvailable = newAvailable;
		if (myAvailableGO)
		{
			myAvailableGO.SetActive(newAvailable) ;
		}
	}
	
	public virtual void  initMonster ( int newID  ){
		myID = newID;
		// Sends this ID's entry of publicVars.myTextureArray to any changeTexture receiver on this
		// object.
		gameObject.SendMessage("changeTexture",publicVars.myTextureArray[newID],SendMessageOptions.DontRequireReceiver) ;
		myAvailableGO.SetActive(PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("monster_",myID),"_unlocked"), 0) == 1) ;
	}
	
	public virtual void  Start (){
		selected = false;
	}
	
	public virtual void  Update (){
		// A 0.25% chance per frame, about once in 400 frames, plays a special idle and then
		// idleAnim. This runs even while selection input is off.
		if (UnityEngine.Random.Range(0f, 1f) < 0.0025f)
		{
			if (specialIdleAnims.Length > 0)
			{
				// Integer Random.Range excludes the upper bound, so the index stays in range.
				myAnimObject.animation.CrossFadeQueued(specialIdleAnims[UnityEngine.Random.Range(0, specialIdleAnims.Length)].name,0.5f,QueueMode.PlayNow) ;
			}
			myAnimObject.animation.CrossFadeQueued(idleAnim.name,0.1f,QueueMode.CompleteOthers) ;
		}
		// Taps are ignored unless both flags are set. The description and coin panels clear
		// monsterSelectEnabled while they are open.
		if (!publicVars.selectionCamActive)
		{
			return ;
		}
		if (!publicVars.monsterSelectEnabled)
		{
			return ;
		}
		if (Input.GetMouseButton(0))
		{
			// Only the first frame of a press is handled: the start point is kept, and selected is
			// set if a ray from GUI_CAM hits this object within 100 units.
			if (!mouseDown)
			{
				mouseDown = true;
				startMousePos = Input.mousePosition;
				ray = GUI_CAM.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast((Ray)ray, out hit, 100))
				{
					if (hit.transform.gameObject == gameObject)
					{
						selected = true;
					}
				}
			}
		}
		else
		{
			if (!mouseDown)
			{
				return ;
			}
			mouseDown = false;
			if (!selected)
			{
				return ;
			}
			selected = false;
			// The pointer may move at most 30 pixels between press and release, so a drag is not
			// taken as a tap.
			if (Vector2.Distance(startMousePos, Input.mousePosition) <= 30)
			{
				ray = GUI_CAM.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast((Ray)ray, out hit, 100))
				{
					if (hit.transform.gameObject == gameObject)
					{
						// Player 0 may pick any monster. Player n may not pick an ID stored under
						// 0MonsterID through (n-1)MonsterID. Example: with lastPlayer 2,
						// 0MonsterID 4 and 1MonsterID 7, tapping monster 7 gives notPossible. A
						// missing key reads -1.
						if (publicVars.lastPlayer == 0 || publicVars.lastPlayer == 1 && myID != PlayerPrefs.GetInt("0MonsterID",- 1) || publicVars.lastPlayer == 2 && myID != PlayerPrefs.GetInt("0MonsterID",- 1) && myID != PlayerPrefs.GetInt("1MonsterID",- 1) || publicVars.lastPlayer == 3 && myID != PlayerPrefs.GetInt("0MonsterID",- 1) && myID != PlayerPrefs.GetInt("1MonsterID",- 1) && myID != PlayerPrefs.GetInt("2MonsterID",- 1))
						{
							if (myInterface)
							{
								// myAction names the interface method that receives this object.
								myInterface.SendMessage(myAction,gameObject,SendMessageOptions.DontRequireReceiver) ;
							}
							if (myMonsterDescription)
							{
								// The description panel receives this ID, then this object as the
								// target of its wasAccepted and wasPurchased messages.
								myMonsterDescription.SendMessage("initMonster",myID,SendMessageOptions.DontRequireReceiver) ;
							}
							if (myMonsterDescription)
							{
								myMonsterDescription.SendMessage("setTarget",gameObject,SendMessageOptions.DontRequireReceiver) ;
							}
							wasSelected();
						}
						else
						{
							notPossible();
						}
					}
				}
			}
		}
	}
	
	public virtual void  showMe (){
		// The unlock marker comes from PlayerPrefs here, not from isAvailable.
		myAvailableGO.SetActive(PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("monster_",myID),"_unlocked"), 0) == 1) ;
		foreach (GameObject go in myShowObjects)
		{
			go.SetActive(true) ;
		}
	}
	
	public virtual void  hideMe (){
		myAvailableGO.SetActive(false) ;
		foreach (GameObject go in myShowObjects)
		{
			go.SetActive(false) ;
		}
	}
	
	public virtual void  setCamera ( Camera newCamera  ){
		  GUI_CAM = newCamera;
	}
	
	public virtual void  setInterface ( GameObject newInt  ){
		  myInterface = newInt;
	}
	
	public virtual void  setMonsterDescription ( GameObject newMonsterDescription  ){
		  myMonsterDescription = newMonsterDescription;
	}
	
	public virtual void  wasSelected (){
		// If clips exist, one is cross-faded in at once. idleAnim is queued regardless and plays
		// once the others complete.
		if (selectAnim.Length > 0 && myAnimObject)
		{
			myAnimObject.animation.CrossFadeQueued(selectAnim[UnityEngine.Random.Range(0, selectAnim.Length)].name,0.5f,QueueMode.PlayNow) ;
		}
		myAnimObject.animation.CrossFadeQueued(idleAnim.name,0.1f,QueueMode.CompleteOthers) ;
		if (selectSound.Length > 0)
		{
			// 10% of plays pick a pitch from 0.5 to 2, the rest from 1.1 to 2, so most sound
			// higher than recorded.
			if (UnityEngine.Random.Range(0f, 1f) < 0.1f)
			{
				dumAud.pitch = UnityEngine.Random.Range(0.5f, 2f);
			}
			else
			{
				dumAud.pitch = UnityEngine.Random.Range(1.1f, 2f);
			}
			dumAud.loop = false;
			dumAud.clip = selectSound[UnityEngine.Random.Range(0, selectSound.Length)];
			// The clip is assigned even with sound off; only Play is skipped.
			if (publicVars.soundEnabled)
			{
				dumAud.Play() ;
			}
		}
	}
	
	public virtual void  wasAccepted (){
		if (acceptAnim.Length > 0 && myAnimObject)
		{
			myAnimObject.animation.CrossFadeQueued(acceptAnim[UnityEngine.Random.Range(0, acceptAnim.Length)].name,0.5f,QueueMode.PlayNow) ;
		}
		myAnimObject.animation.CrossFadeQueued(idleAnim.name,0.1f,QueueMode.CompleteOthers) ;
		if (acceptSound.Length > 0)
		{
			if (UnityEngine.Random.Range(0f, 1f) < 0.1f)
			{
				dumAud.pitch = UnityEngine.Random.Range(0.5f, 2f);
			}
			else
			{
				dumAud.pitch = UnityEngine.Random.Range(1.1f, 2f);
			}
			dumAud.loop = false;
			dumAud.clip = acceptSound[UnityEngine.Random.Range(0, acceptSound.Length)];
			if (publicVars.soundEnabled)
			{
				dumAud.Play() ;
			}
		}
	}
	
	public virtual void  wasPurchased (){
		if (purchaseAnim.Length > 0 && myAnimObject)
		{
			myAnimObject.animation.CrossFadeQueued(purchaseAnim[UnityEngine.Random.Range(0, purchaseAnim.Length)].name,0.5f,QueueMode.PlayNow) ;
		}
		myAnimObject.animation.CrossFadeQueued(idleAnim.name,0.1f,QueueMode.CompleteOthers) ;
		if (purchaseSound.Length > 0)
		{
			if (UnityEngine.Random.Range(0f, 1f) < 0.1f)
			{
				dumAud.pitch = UnityEngine.Random.Range(0.5f, 2f);
			}
			else
			{
				dumAud.pitch = UnityEngine.Random.Range(1.1f, 2f);
			}
			dumAud.loop = false;
			dumAud.clip = purchaseSound[UnityEngine.Random.Range(0, purchaseSound.Length)];
			if (publicVars.soundEnabled)
			{
				dumAud.Play() ;
			}
		}
	}
	
	public virtual void  wasCancelled (){
		if (cancelAnim.Length > 0 && myAnimObject)
		{
			myAnimObject.animation.CrossFadeQueued(cancelAnim[UnityEngine.Random.Range(0, cancelAnim.Length)].name,0.5f,QueueMode.PlayNow) ;
		}
		myAnimObject.animation.CrossFadeQueued(idleAnim.name,0.1f,QueueMode.CompleteOthers) ;
		if (cancelSound.Length > 0)
		{
			if (UnityEngine.Random.Range(0f, 1f) < 0.1f)
			{
				dumAud.pitch = UnityEngine.Random.Range(0.5f, 2f);
			}
			else
			{
				dumAud.pitch = UnityEngine.Random.Range(1.1f, 2f);
			}
			dumAud.loop = false;
			dumAud.clip = cancelSound[UnityEngine.Random.Range(0, cancelSound.Length)];
			if (publicVars.soundEnabled)
			{
				dumAud.Play() ;
			}
		}
	}
	
	public virtual void  notPossible (){
		if (notPossibleAnim.Length > 0 && myAnimObject)
		{
			// Unlike the other reactions, this clip starts without a cross-fade.
			myAnimObject.animation.PlayQueued(notPossibleAnim[UnityEngine.Random.Range(0, notPossibleAnim.Length)].name,QueueMode.PlayNow) ;
		}
		myAnimObject.animation.CrossFadeQueued(idleAnim.name,0.1f,QueueMode.CompleteOthers) ;
		if (notPossibleSound.Length > 0)
		{
			if (UnityEngine.Random.Range(0f, 1f) < 0.1f)
			{
				dumAud.pitch = UnityEngine.Random.Range(0.5f, 2f);
			}
			else
			{
				dumAud.pitch = UnityEngine.Random.Range(1.1f, 2f);
			}
			dumAud.loop = false;
			dumAud.clip = notPossibleSound[UnityEngine.Random.Range(0, notPossibleSound.Length)];
			if (publicVars.soundEnabled)
			{
				dumAud.Play() ;
			}
		}
	}
	
	public virtual void  Main (){}
}
