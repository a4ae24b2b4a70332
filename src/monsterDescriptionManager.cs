/*
 * Drives the monster detail panel on the selection screen, where up to four players choose in
 * turn. A selector object calls initMonster and setTarget with the tapped monster, and showMe then
 * opens the panel with accept or buy controls, depending on the unlock flag stored in PlayerPrefs.
 * buyChar spends coins and unlocks the monster. acceptChar stores the choice for
 * publicVars.lastPlayer, places that player's sign, and then either passes the turn on or loads
 * the lane once every player has chosen. hideMe closes the panel, saves the entered name and
 * resets the shared publicVars flags that showMe set.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class monsterDescriptionManager : MonoBehaviour
{
	public GameObject myAcceptButton;
	public GameObject myBuyButton;
	public UILabel myNameLabel;
	public UILabel myPriceLabel;
	public GameObject myCancelButton;
	public GameObject myNameObject;
	public GameObject myEnterNameText;
	public GameObject standardName;
	public int myMonsterID;
	public GameObject myMoreCoinsMenu;
	public GameObject myTarget;
	public bool isAvailable;
	public GameObject myBackGround;
	public GameObject blendPanel;
	public GameObject myPurchaseDoneImage;
	public GameObject myAttributes;
	/// <summary>
	/// Set on the first acceptChar call so that repeated taps during one acceptance are dropped. It
	/// is cleared only when the turn passes to the next player.
	/// </summary>
	private bool ignoreInput;
	public GameObject player1Sign;
	public GameObject player2Sign;
	public GameObject player3Sign;
	public GameObject player4Sign;
	public GameObject cantAffordTT;
	public UILabel chooseCharSign;
	public GameObject myCam;
	public GameObject myCamX;
	public virtual void  Start (){
		publicVars.selectionCamActive = true;
		// Starts from player 0's stored monster, or ID 0 when none is saved.
		myMonsterID = PlayerPrefs.GetInt("0MonsterID",0);
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  setTarget ( GameObject whichChar  ){
		  myTarget = whichChar;
	}
	
	public virtual IEnumerator  acceptChar (){
		if (ignoreInput)
		{
			yield break ;
		}
		ignoreInput = true;
		// The key is the player index joined to MonsterID, e.g. player 1 picking monster 5 stores
		// 1MonsterID = 5. monsterSelectScript reads these keys to block picks that are already
		// taken.
		PlayerPrefs.SetInt(RuntimeServices.op_Addition(publicVars.lastPlayer,"MonsterID"),myMonsterID) ;
		// Saved under monster_<id>_name (e.g. monster_5_name), so the sign below reads back this
		// same label text.
		PlayerPrefs.SetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition("monster_",myMonsterID),"_name"),myNameLabel.text) ;
		PlayerPrefs.Save() ;
		myTarget.SendMessage("wasAccepted",null,SendMessageOptions.DontRequireReceiver) ;
		if (publicVars.lastPlayer == 0)
		{
			player1Sign.SetActive(true) ;
			player1Sign.SendMessage("SetName",PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition("monster_",myMonsterID),"_name"), "CRAZY MONSTER"),SendMessageOptions.DontRequireReceiver) ;
			// Places the sign 0.2 up and 0.5 along z from the chosen monster.
			player1Sign.transform.position = myTarget.transform.position + new Vector3(0, 0.2f, 0.5f);
		}
		if (publicVars.lastPlayer == 1)
		{
			player2Sign.SetActive(true) ;
			player2Sign.SendMessage("SetName",PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition("monster_",myMonsterID),"_name"), "CRAZY MONSTER"),SendMessageOptions.DontRequireReceiver) ;
			player2Sign.transform.position = myTarget.transform.position + new Vector3(0, 0.2f, 0.5f);
		}
		if (publicVars.lastPlayer == 2)
		{
			player3Sign.SetActive(true) ;
			player3Sign.SendMessage("SetName",PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition("monster_",myMonsterID),"_name"), "CRAZY MONSTER"),SendMessageOptions.DontRequireReceiver) ;
			player3Sign.transform.position = myTarget.transform.position + new Vector3(0, 0.2f, 0.5f);
		}
		if (publicVars.lastPlayer == 3)
		{
			player4Sign.SetActive(true) ;
			player4Sign.SendMessage("SetName",PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition("monster_",myMonsterID),"_name"), "CRAZY MONSTER"),SendMessageOptions.DontRequireReceiver) ;
			player4Sign.transform.position = myTarget.transform.position + new Vector3(0, 0.2f, 0.5f);
		}
		// lastPlayer is zero-based. With playerNum 2, player 0 accepting gives 1 >= 2, which is
		// false, so the turn moves on. Player 1 accepting gives 2 >= 2, so the lane loads.
		if (publicVars.lastPlayer + 1  >=  publicVars.playerNum)
		{
			blendPanel.SendMessage("blendIn",null,SendMessageOptions.DontRequireReceiver) ;
			// The pause gives the blendIn fade time before the flags are reset and the lane loads.
			yield return new WaitForSeconds(1.5f);
			publicVars.monsterSelectEnabled = true;
			publicVars.selectionCamActive = true;
			publicVars.mainMenuActive = true;
			publicVars.selectBGActive = false;
			// The key defaults to 1, so the ad variant loads unless a coin purchase has stored 0.
			if (PlayerPrefs.GetInt("adsEnabled",1) == 1)
			{
				publicVars.loadLastLane_w_ad();
			}
			else
			{
				publicVars.loadLastLane();
			}
		}
		else
		{
			publicVars.lastPlayer += 1;
			// Shows the one-based number, e.g. lastPlayer 1 shows PLAYER 2.
			chooseCharSign.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("PLAYER ",publicVars.lastPlayer + 1),", PLEASE CHOOSE YOUR MONSTER!");
			myCam.SendMessage("releaseTarget",null,SendMessageOptions.DontRequireReceiver) ;
			// If the next player already has a stored monster, the camera moves to Floor(id * 0.5)
			// * -1.3. For ID 5 that is Floor(2.5) * -1.3 = -2.6, the same position as ID 4.
			if (PlayerPrefs.GetInt(RuntimeServices.op_Addition(publicVars.lastPlayer,"MonsterID"), -1) > - 1)
			{
				myCamX.SendMessage("setTargetPos",Mathf.Floor(PlayerPrefs.GetInt(RuntimeServices.op_Addition(publicVars.lastPlayer,"MonsterID"), 0) * 0.5f) * - 1.3f,SendMessageOptions.DontRequireReceiver) ;
			}
			ignoreInput = false;
		}
	}
	
	public virtual void  buyChar (){
		// myPrice is indexed by monster ID, so initMonster must have set myMonsterID first.
		if (publicVars.getCoins() >= publicVars.myPrice[myMonsterID])
		{
			publicVars.addCoins(- publicVars.myPrice[myMonsterID]);
			myTarget.SendMessage("setAvailable",true,SendMessageOptions.DontRequireReceiver) ;
			PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("monster_",myMonsterID),"_unlocked"),1) ;
			PlayerPrefs.Save() ;
			achievementManager.ownerAchievement();
			achievementManager.checkMonsterAchievements();
			// Re-reads the unlocked flag, so isAvailable is true before showMe lays out the accept
			// controls.
			initMonster(myMonsterID);
			StartCoroutine(showMe());
			myTarget.SendMessage("wasPurchased",null,SendMessageOptions.DontRequireReceiver) ;
			myPurchaseDoneImage.SetActive(true) ;
			myPurchaseDoneImage.SendMessage("blendOut",null,SendMessageOptions.DontRequireReceiver) ;
			publicVars.loadPrefs();
			myPriceLabel.gameObject.SetActive(false) ;
		}
		else
		{
			// Not enough coins: the coin menu opens and nothing is spent.
			myMoreCoinsMenu.SetActive(true) ;
			myMoreCoinsMenu.SendMessage("activateMe",null,SendMessageOptions.DontRequireReceiver) ;
		}
	}
	
	/// <summary>
	/// Loads the name, price and lock state for monsterID. The default name CRAZY MONSTER is what
	/// showMe and justDisplayMe test to decide whether to prompt for a name.
	/// </summary>
	public virtual void  initMonster ( int monsterID  ){
		myMonsterID = monsterID;
		myNameLabel.text = PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition("monster_",monsterID),"_name"), "CRAZY MONSTER");
		myPriceLabel.text = RuntimeServices.op_Addition("COST: ", publicVars.myPrice[monsterID].ToString());
		// Unlocked only when the stored flag is exactly 1. A missing key reads 0 and counts as
		// locked.
		isAvailable = PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("monster_",monsterID),"_unlocked"), 0) == 1;
		if (!isAvailable)
		{
			// Example: price 500 with 300 saved myCoins gives the label COST: 500 | RECHARGE AT
			// SHOP!
			if (publicVars.myPrice[monsterID] > PlayerPrefs.GetInt("myCoins", 0))
			{
				myPriceLabel.text = RuntimeServices.op_Addition(myPriceLabel.text, " | RECHARGE AT SHOP!");
			}
		}
	}
	
	/// <summary>
	/// Coroutine. The price is hidden and input locked at once, and the controls appear after 0.25
	/// s.
	/// </summary>
	public virtual IEnumerator  showMe (){
		myPriceLabel.gameObject.SetActive(false) ;
		publicVars.gameDisabled = true;
		// The background fades in only while selectBGActive is false, so reopening does not replay
		// the fade.
		if (!publicVars.selectBGActive)
		{
			if (myBackGround)
			{
				myBackGround.SendMessage("blendIn",null,SendMessageOptions.DontRequireReceiver) ;
			}
			publicVars.selectBGActive = true;
		}
		yield return new WaitForSeconds(0.25f);
		publicVars.monsterSelectEnabled = false;
		if (myAttributes)
		{
			myAttributes.SetActive(true) ;
		}
		if (myAttributes)
		{
			myAttributes.SendMessage("initMe",myMonsterID,SendMessageOptions.DontRequireReceiver) ;
		}
		myCancelButton.SetActive(true) ;
		// Unlocked monsters get the name field and accept button. Locked ones get the fixed name,
		// the price and the buy button.
		if (isAvailable)
		{
			if (standardName)
			{
				standardName.SetActive(false) ;
			}
			if (myNameObject)
			{
				myNameObject.SetActive(true) ;
			}
			if (myNameLabel && myNameLabel.text == "CRAZY MONSTER")
			{
				myEnterNameText.SetActive(true) ;
			}
			myAcceptButton.SetActive(true) ;
			myBuyButton.SetActive(false) ;
		}
		else
		{
			if (standardName)
			{
				standardName.SetActive(true) ;
			}
			if (myNameObject)
			{
				myNameObject.SetActive(false) ;
			}
			myEnterNameText.SetActive(false) ;
			myPriceLabel.gameObject.SetActive(true) ;
			myAcceptButton.SetActive(false) ;
			myBuyButton.SetActive(true) ;
			// Example: price 500 with 300 coins also shows the cantAffordTT hint.
			if (publicVars.myPrice[myMonsterID] > publicVars.myCoins)
			{
				cantAffordTT.SetActive(true) ;
				cantAffordTT.SendMessage("initMe",null,SendMessageOptions.DontRequireReceiver) ;
			}
		}
	}
	
	/// <summary>
	/// Shows the name panel for player 0's stored monster, with no fade delay, attributes or
	/// buttons.
	/// </summary>
	public virtual void  justDisplayMe (){
		if (!publicVars.selectBGActive)
		{
			if (myBackGround)
			{
				myBackGround.SendMessage("justShowMe",null,SendMessageOptions.DontRequireReceiver) ;
			}
			publicVars.selectBGActive = true;
		}
		publicVars.monsterSelectEnabled = false;
		myNameLabel.text = PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition("monster_",PlayerPrefs.GetInt("0MonsterID",0).ToString()),"_name"), "CRAZY MONSTER");
		if (standardName)
		{
			standardName.SetActive(false) ;
		}
		if (myNameObject)
		{
			myNameObject.SetActive(true) ;
		}
		if (myNameLabel && myNameLabel.text == "CRAZY MONSTER")
		{
			myEnterNameText.SetActive(true) ;
		}
	}
	
	/// <summary>
	/// Saves the label first, so a name typed while the panel was open is kept under the current
	/// monster ID.
	/// </summary>
	public virtual void  hideMe (){
		publicVars.selectBGActive = false;
		publicVars.monsterSelectEnabled = true;
		PlayerPrefs.SetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition("monster_",myMonsterID),"_name"),myNameLabel.text) ;
		PlayerPrefs.Save() ;
		publicVars.selectionCamActive = true;
		if (myBackGround)
		{
			myBackGround.SendMessage("blendOut",null,SendMessageOptions.DontRequireReceiver) ;
		}
		if (myMoreCoinsMenu)
		{
			myMoreCoinsMenu.SendMessage("cancelBtn",null,SendMessageOptions.DontRequireReceiver) ;
		}
		if (myNameObject)
		{
			myNameObject.SetActive(false) ;
		}
		myPriceLabel.gameObject.SetActive(false) ;
		myCancelButton.SetActive(false) ;
		myAcceptButton.SetActive(false) ;
		myBuyButton.SetActive(false) ;
		if (myAttributes)
		{
			myAttributes.SetActive(false) ;
		}
		myEnterNameText.SetActive(false) ;
		if (standardName)
		{
			standardName.SetActive(false) ;
		}
		publicVars.gameDisabled = false;
	}
	
	public virtual void  Main (){}
}
