/*
 * Runs the game-mode menu. restartGameModes clears the player signs and tooltip, then greys out or
 * enables the player buttons depending on the adsEnabled preference. setPlayerNum stores the
 * player count, moves the camera to the first player's saved monster and asks for a monster
 * choice. backToMain resets the menu and sends the camera back.
 */
using UnityEngine;

public class playmodeManager : MonoBehaviour {

	public GameObject myBlender;

	public UILabel chooseCharSign;
	private bool isBlending = false;
	public GameObject player1Sign;
	public GameObject player2Sign;
	public GameObject player3Sign;
	public GameObject player4Sign;

	public GameObject[] playerBtns;
	public GameObject[] playerGrey;

	public GameObject myCameraX;
	public UILabel smallTooltip;
	
	void Start () {
		restartGameModes();
	}
	
	void Update () {

	}

	void setPlayerNum(string num){

		if(isBlending){return;}
		isBlending = true;
		smallTooltip.text = string.Empty;
		player1Sign.SetActive(false);
		player2Sign.SetActive(false);
		player3Sign.SetActive(false);
		player4Sign.SetActive(false);
		// A num of "3" sets playerNum to 3.
		publicVars.playerNum = int.Parse(num);
		publicVars.lastPlayer = 0;
		// The camera target is Floor(ID*0.5)*-1.3 from 0MonsterID: ID 5 gives Floor(2.5)=2, so
		// -2.6, and each pair of IDs shares one position.
		myCameraX.SendMessage("setTargetPos",Mathf.Floor(PlayerPrefs.GetInt("0MonsterID",0)*0.5f)*-1.3f,
		                       SendMessageOptions.DontRequireReceiver);
		if(publicVars.playerNum == 1){
			chooseCharSign.text = "PLEASE CHOOSE YOUR MONSTER!";
		}else{
			// lastPlayer was just set to 0, so a multiplayer game always prompts PLAYER 1 first.
			chooseCharSign.text = "PLAYER "+(publicVars.lastPlayer+1)+", PLEASE CHOOSE YOUR MONSTER!";
		}

		publicVars.mainMenuActive = false;

		isBlending = false;
	}
	
	void restartGameModes(){
		chooseCharSign.text = "PLEASE SELECT A GAME MODE!";
		player1Sign.SetActive(false);
		player2Sign.SetActive(false);
		player3Sign.SetActive(false);
		player4Sign.SetActive(false);
		smallTooltip.text = string.Empty;
		
		// With ads enabled, which is the default when the key is missing, the player buttons are
		// swapped for grey ones and one of two shop hints is picked at even odds.
		if(PlayerPrefs.GetInt("adsEnabled",1)==1){
			foreach(GameObject child in playerBtns){
				child.SetActive(false);
			}
			foreach(GameObject child in playerGrey){
				child.SetActive(true);
			}
			if(Random.Range(0,100)<50){
			smallTooltip.text = "GO TO THE SHOP TO UNLOCK MULTIPLAYER!";
			}else{
			smallTooltip.text = "GO TO THE SHOP TO DISABLE ADVERTISEMENT!";
			}
		}else{
			smallTooltip.text = "ENJOY CRAZY MONSTER BOWLING!";
			foreach(GameObject child in playerBtns){
				child.SetActive(true);
			}
			foreach(GameObject child in playerGrey){
				child.SetActive(false);
			}
		}

		publicVars.lastPlayer = 0;
	}
	
	void backToMain(){
		restartGameModes();
		// Sends the camera the target 8 and marks the main menu active again.
		myCameraX.SendMessage("setTargetPos",8,SendMessageOptions.DontRequireReceiver);
		publicVars.mainMenuActive = true;
	}
}
