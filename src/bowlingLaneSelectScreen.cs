/*
 * Drives a bowling lane selection screen. It shows the current lane's stored high score, name and
 * lock state, and lets the player buy a locked lane with coins, start play, or switch lanes. State
 * lives in the shared publicVars statics and in PlayerPrefs keys built from publicVars.lastLane,
 * so lastLane must be set before Start or updateLane runs. Once either lane-switch coroutine sets
 * laneSelectPressed, later play and switch requests are ignored; this class never clears the flag.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class bowlingLaneSelectScreen : MonoBehaviour
{
	public GameObject myPlayBtn;
	public GameObject myPlayBtnCoin;
	public UILabel myLanePrice;
	public UILabel myLaneName;
	public UILabel myHighScoreLabel;
	public GameObject myPlayGround;
	public GameObject myBG;
	public GameObject myPurchaseScreen;
	public GameObject buyDoneImage;

	private bool laneSelectPressed;
	public GameObject sceneBlender;
	public GameObject[] myLockContent;
	public GameObject[] myUnlockContent;

	public GameObject myNameGO;

	public void Start()
	{
		publicVars.isPaused = true;
		publicVars.lastPlayer = 0;
		this.myHighScoreLabel.text = PlayerPrefs.GetInt("Lane_" + publicVars.lastLane + "_highscore").ToString();
		this.myLaneName.text = publicVars.laneLabel[publicVars.lastLane];
		this.updateLane();
		// When the game is already loaded, the screen hides itself at once; disableMe acts only
		// because isPaused was set true above.
		if (publicVars.isLoaded)
		{
			this.disableMe();
		}
	}

	public void Update()
	{
	}

	public void activateMe()
	{
		publicVars.lastPlayer = 0;
		this.myHighScoreLabel.text = PlayerPrefs.GetInt("Lane_" + publicVars.lastLane + "_highscore").ToString();
	}

	public void disableMe()
	{
		// The first call clears isPaused, so repeated calls do nothing until something sets it
		// again.
		if (publicVars.isPaused)
		{
			if (this.myBG)
			{
				this.myBG.SendMessage("blendOut", null, SendMessageOptions.DontRequireReceiver);
			}
			this.gameObject.SetActive(false);
			publicVars.isPaused = false;
		}
	}

	public void playLane()
	{
		if (this.laneSelectPressed)
		{
			return;
		}
		this.disableMe();
		publicVars.round = 0;
		achievementManager.lanePlayedAchievement(publicVars.lastLane);
		if (publicVars.playerNum > 1)
		{
			this.myNameGO.SetActive(true);
			// With more than one player, the name shown is the one stored for lastPlayer's
			// monster: key "0MonsterID" gives an ID such as 3, then "monster_3_name" is read,
			// falling back to "CRAZY MONSTER".
			this.myNameGO.SendMessage("SetName", PlayerPrefs.GetString("monster_" + PlayerPrefs.GetInt(publicVars.lastPlayer + "MonsterID", 0) + "_name", "CRAZY MONSTER"), SendMessageOptions.DontRequireReceiver);
		}
		this.myPlayGround.SendMessage("startGame", publicVars.round, SendMessageOptions.DontRequireReceiver);
	}

	public void buyLane()
	{
		// A missing coin key counts as 0; with a price of 500 and 300 coins, the purchase screen
		// opens instead.
		if (PlayerPrefs.GetInt("myCoins",0) >= publicVars.lanePrices[publicVars.lastLane])
		{
			publicVars.addCoins(-publicVars.lanePrices[publicVars.lastLane]);
			this.buyDoneImage.SetActive(true);
			this.buyDoneImage.SendMessage("blendOut", null, SendMessageOptions.DontRequireReceiver);
			// The unlock flag is written only after the coins are deducted, and updateLane then
			// swaps the locked and unlocked content.
			PlayerPrefs.SetInt("Lane_" + publicVars.lastLane + "_unlocked", 1);
			this.updateLane();
		}
		else
		{
			this.myPurchaseScreen.SendMessage("activateMe", null, SendMessageOptions.DontRequireReceiver);
		}
	}

	public IEnumerator nextLane()
	{
		if (this.laneSelectPressed)
		{
			yield break;
		}
		this.laneSelectPressed = true;
		if (this.sceneBlender)
		{
			this.sceneBlender.SendMessage("blendIn", null, SendMessageOptions.DontRequireReceiver);
		}
		// Waits one second so the blend-in can play before the lane changes.
		yield return new WaitForSeconds(1f);
		publicVars.loadNextLane();
	}

	public IEnumerator prevLane()
	{
		if (this.laneSelectPressed)
		{
			yield break;
		}
		this.laneSelectPressed = true;
		if (this.sceneBlender)
		{
			this.sceneBlender.SendMessage("blendIn", null, SendMessageOptions.DontRequireReceiver);
		}
		yield return new WaitForSeconds(1f);
		publicVars.loadPrevLane();
	}

	public void updateLane()
	{
		this.myHighScoreLabel.text = PlayerPrefs.GetInt("Lane_" + publicVars.lastLane + "_highscore").ToString();
		// Only a stored 1 counts as unlocked, and a missing key defaults to 0 (locked).
		if (PlayerPrefs.GetInt("Lane_" + publicVars.lastLane + "_unlocked", 0) == 1)
		{
			foreach (GameObject lockContent in this.myLockContent)  {
				lockContent.SetActive(false);
			}
			foreach (GameObject unLockContent in this.myUnlockContent)  {
				unLockContent.SetActive(true);
			}
		}
		else
		{
			foreach (GameObject lockContent in this.myLockContent)  {
				lockContent.SetActive(true);
			}
			foreach (GameObject unLockContent in this.myUnlockContent)  {
				unLockContent.SetActive(false);
			}
		// The price label is refreshed only while the lane is locked.
		this.myLanePrice.text = publicVars.lanePrices[publicVars.lastLane].ToString();
		}
	}

	public void Main()
	{
	}
}
