/*
 * Builds the end-of-game podium. It hides slots for absent players, totals each player's five
 * round scores from PlayerPrefs, ranks players by points, and fills in names, scores and monster
 * textures. It sets the share caption from the ranking and starts a camera animation after one
 * second. nextLane and repeatLane fade out once and then load a lane.
 */
using UnityEngine;
using System.Collections;

	[System.Serializable]
	public class bowlingCeremonyPanel : MonoBehaviour {

		private bool laneSelectPressed;

		public GameObject sceneBlender;
		public UILabel[]  monsterNameLabel;
		public UILabel[]  monsterNamePoints;
		public GameObject[]  monsterObject;
		public AnimationClip camAnim1_2_3;
		public AnimationClip camAnim4;
		public GameObject myCam;

		public void Start () {
			publicVars.songNum=4;
			// Clears slots from 4 down to playerNum+1: with 2 players, slots 3 and 4 are emptied.
			for (int i=4;i>publicVars.playerNum;i--) {
				monsterObject[i-1].SetActive(false);
				monsterNameLabel[i-1].text="";
				monsterNamePoints[i-1].text="";
			}

			int[] playerPoints=new int[4];
			for (int i=0;i<4;i++) {
				playerPoints[i]=0;
				if (i<publicVars.playerNum) {
					for (int j=0;j<5;j++)
						playerPoints[i]+=PlayerPrefs.GetInt(i+"round_"+j+"_points",0);
				}
			}

			int[] playerNum=new int[4] {0,1,2,3};
			int myNum;
			bool changed=false;

			
			// Repeats the pairwise swap pass until a full pass makes no swap, leaving player
			// indices ordered by descending points.
			while (!changed) {
				changed=true;
				for (int i=0;i<publicVars.playerNum;i++) {
				for (int j=i+1;j<publicVars.playerNum;j++) {
				if (playerPoints[playerNum[i]]<playerPoints[playerNum[j]]) {
				myNum=playerNum[i];
				playerNum[i]=playerNum[j];
				playerNum[j]=myNum;
				changed=false;
				}
				}
				}
			}

			for (int i=0;i<publicVars.playerNum;i++) {
			// Slot i shows the i-th ranked player, so slot 0 holds the winner.
			monsterObject[i].SendMessage("changeTexture",PlayerPrefs.GetInt(playerNum[i]+"MonsterID",0),SendMessageOptions.DontRequireReceiver);
			monsterNamePoints[i].text=playerPoints[playerNum[i]].ToString();
			// Falls back to "PLAYER n", counting players from 1.
			monsterNameLabel[i].text=PlayerPrefs.GetString("monster_"+PlayerPrefs.GetInt(playerNum[i]+"MonsterID",0)+"_name","PLAYER "+(playerNum[i]+1));
			}
			
			StartCoroutine(delayAnim());

			if (publicVars.playerNum>1) {
			// Captions read names and points back from the filled labels, so they follow the
			// ranking.
			if (publicVars.playerNum==4)
			shareManager.mycaption="We love it! "+monsterNameLabel[0].text+" won with "+monsterNamePoints[0].text+" points, followed by "+monsterNameLabel[1].text+", "+monsterNameLabel[2].text+" and "+monsterNameLabel[3].text;
			else if (publicVars.playerNum==3)
			shareManager.mycaption="We love it! "+monsterNameLabel[0].text+" won with "+monsterNamePoints[0].text+" points, followed by "+monsterNameLabel[1].text+" and "+monsterNameLabel[2].text;
			else if (publicVars.playerNum==2)
			shareManager.mycaption="We love it! "+monsterNameLabel[0].text+" won with "+monsterNamePoints[0].text+" points, followed by "+monsterNameLabel[1].text+" with "+monsterNamePoints[1].text+" points!";
			}
			else
			shareManager.mycaption="I made "+monsterNamePoints[0].text+" points in the lane called "+publicVars.laneLabel[publicVars.lastLane]+"!";

		
		}

		public IEnumerator delayAnim () {
			yield return new WaitForSeconds(1);
			// Four players use their own camera animation.
			if (publicVars.playerNum<4) myCam.animation.Play(camAnim1_2_3.name);
			else myCam.animation.Play(camAnim4.name);
		}

		public void Update () {

		}

		public IEnumerator nextLane () {
			// laneSelectPressed makes repeated presses start only one fade and load.
			if (laneSelectPressed) yield break;
			laneSelectPressed=true;
			if (sceneBlender) sceneBlender.SendMessage("blendIn",null,SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(1);
			publicVars.loadNextLane();
		}

		public IEnumerator repeatLane () {
			if (laneSelectPressed) yield break;
			laneSelectPressed=true;
			if (sceneBlender) sceneBlender.SendMessage("blendIn",null,SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(1);
			publicVars.loadLastLane();
		}
		

		
}
