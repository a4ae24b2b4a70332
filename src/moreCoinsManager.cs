/*
 * Runs the buy-more-coins popup. activateMe fades it in and locks monster selection, and each coin
 * pack adds its amount through publicVars.addCoins and closes the popup. After a pack, ads are
 * switched off and saved, game modes restart and the purchase achievement is checked.
 */
using UnityEngine;
using System;
[Serializable]
public class moreCoinsManager : MonoBehaviour{
	public GameObject myBG;
	public bool isActivated;
	public GameObject myOwnBG;
	public AudioClip myPurchaseSound;
	public GameObject myPlaymodeManager;
	
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  cancelBtn (){
		isActivated = false;
		gameObject.SendMessage("blendOut",null,SendMessageOptions.DontRequireReceiver) ;
		// While the monster description is open, its background and selection lock are left for
		// its hideMe to reset.
		if (publicVars.selectBGActive)
		{
			return ;
		}
		if (myBG)
		{
			myBG.SendMessage("blendOut",null,SendMessageOptions.DontRequireReceiver) ;
		}
		publicVars.monsterSelectEnabled = true;
	}
	
	public virtual void  coinsPressed ( string what  ){
		// Keys are small, medium, big and massive. Any other string adds no coins, but the steps
		// below still run.
		switch (what){
		case "small":
			smallCoinsPressed();
			break;
		case "medium":
			mediumCoinsPressed();
			break;
		case "big":
			bigCoinsPressed();
			break;
		case "massive":
			awesomeCoinsPressed();
			break;
		}
		// Storing 0 makes acceptChar load the lane without an ad from then on.
		if (publicVars.adsEnabled)
		{
			publicVars.adsEnabled = false;
			PlayerPrefs.SetInt("adsEnabled",0) ;
			PlayerPrefs.Save() ;
		}
		if (myPlaymodeManager)
		{
			myPlaymodeManager.SendMessage("restartGameModes",null,SendMessageOptions.DontRequireReceiver) ;
		}
		achievementManager.purchaseAchievement();
	}
	
	public virtual void  smallCoinsPressed (){
		publicVars.addCoins(publicVars.smallCoins);
		cancelBtn();
	}
	
	public virtual void  mediumCoinsPressed (){
		publicVars.addCoins(publicVars.mediumCoins);
		cancelBtn();
	}
	
	public virtual void  bigCoinsPressed (){
		publicVars.addCoins(publicVars.bigCoins);
		cancelBtn();
	}
	
	public virtual void  awesomeCoinsPressed (){
		publicVars.addCoins(publicVars.massiveCoins);
		cancelBtn();
	}
	
	public virtual void  fbPressed (){
	}
	
	public virtual void  twitterPressed (){
	}
	
	public virtual void  error ( string whichError  ){
		// Every listed case ends without any action.
		switch (whichError){
		case "purchaseCancelled":
		case "purchaseFailed":
			return;
		case "noListAvailable":
			break;
		}
	}
	
	public virtual void  activateMe (){
		// Repeat calls while the popup is open are ignored until cancelBtn clears isActivated.
		if (isActivated)
		{
			return ;
		}
		gameObject.SendMessage("blendIn",null,SendMessageOptions.DontRequireReceiver) ;
		publicVars.monsterSelectEnabled = false;
		isActivated = true;
		if (publicVars.selectBGActive)
		{
			return ;
		}
		if (myBG)
		{
			myBG.SendMessage("blendIn",null,SendMessageOptions.DontRequireReceiver) ;
		}
	}
	
	public virtual void  Main (){}
}
