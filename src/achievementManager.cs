using UnityEngine;
using System.Collections;


[System.Serializable]
public class achievementManager : MonoBehaviour {

	[System.NonSerialized]
	public static bool tableInited = false;

	[System.NonSerialized()] public static Hashtable achievementTable = new Hashtable();

	public virtual void Start () {
	}

	public virtual void Update () {
	}

	/// <summary>
	/// Builds the name-to-network-ID map only once per session; the flag is set last, so an
	/// exception partway leaves it to be rebuilt on the next call.
	/// </summary>
	public static void  initTable (){
		if(tableInited){
			return;
		}
		achievementTable = new Hashtable();
		//ID of strike
		achievementTable["strike"] = 11583;
		//ID of bronzen strike
		achievementTable["bronzenstrike"] = 11585;
		//ID of silver strike
		achievementTable["silverstrike"] = 11587;
		//ID of golden strike
		achievementTable["goldenstrike"] = 11589;
		//ID of owner
		achievementTable["owner"] = 11591;
		//ID of headache achievement
		achievementTable["headache"] = 11593;
		//ID of strike run
		achievementTable["run"] = 11595;
		//ID of bronzen strike run
		achievementTable["bronzenrun"] = 11597;
		//ID of silver strike run
		achievementTable["silverrun"] = 11599;
		//ID of golden strike run
		achievementTable["goldenrun"] = 11601;
		//ID of in app purchase
		achievementTable["inapp"] = 11603;
		//ID of Lane 1 played
		achievementTable["lane_0_played"] = 11605;
		//ID of Lane 2 played
		achievementTable["lane_1_played"] = 11607;
		//ID of Lane 3 played
		achievementTable["lane_2_played"] = 11609;
		//ID of Lane 4 played
		achievementTable["lane_3_played"] = 11611;
		//ID of Lane 5 played
		achievementTable["lane_4_played"] = 11613;
		//ID of Lane 6 played
		achievementTable["lane_5_played"] = 11615;
		//ID of Lane 7 played
		achievementTable["lane_6_played"] = 11617;
		//ID of Lane 8 played
		achievementTable["lane_7_played"] = 11619;
		//ID of 5 unlocked monsters
		achievementTable["monster5"] = 11621;
		//ID of 20 unlocked monsters
		achievementTable["monster20"] = 11623;
		//ID of 50 unlocked monsters
		achievementTable["monster50"] = 11625;
		//ID of all monsters unlocked
		achievementTable["monsterAll"] = 11627;
		//ID of tw share
		achievementTable["shareTW"] = 11629;
		//ID of fb share
		achievementTable["shareFB"] = 11631;
		//ID of 5 Gameplays
		achievementTable["play5"] = 11633;
		//ID of 20 Gameplays
		achievementTable["play20"] = 11635;
		//ID of 50 Gameplays
		achievementTable["play50"] = 11637;
		//ID of 100 played
		achievementTable["play100"] = 11639;
		//ID of 250 played
		achievementTable["play250"] = 11641;
		//ID of rate game
		achievementTable["rate"] = 11643;
		//ID of 1000 coins
		achievementTable["coins1000"] = 11647;
		//ID of 10000 coins
		achievementTable["coins10000"] = 11649;
		//ID of 50000 coins
		achievementTable["coins50000"] = 11651;
		//ID of 1000 point
		achievementTable["point1000"] = 11653;
		//ID of 5000 point
		achievementTable["point5000"] = 11655;
		//ID of 10000 point
		achievementTable["point10000"] = 11657;
		//ID of 25000 point
		achievementTable["point25000"] = 11659;
		//ID of 50000 point
		achievementTable["point50000"] = 11661;
		//ID of 100000 point
		achievementTable["point100000"] = 11663;
		//ID of 250000 point
		achievementTable["point250000"] = 11665;
		//ID of 500000 point
		achievementTable["point500000"] = 11667;
		//ID of 1000000 point
		achievementTable["point1000000"] = 11669;
		//ID of 5000000 point
		achievementTable["point5000000"] = 11671;
		//ID of 10000000 point
		achievementTable["point10000000"] = 11673;
		//ID of twitter
		achievementTable["twitterAch"] = 11675;
		//ID of facebook
		achievementTable["facebookAch"] = 11677;
		//ID of welnevoAch
		achievementTable["welnevoAch"] = 11679;
		//ID of lane1gold
		achievementTable["lane1gold"] = 12969;
		//ID of lane2gold
		achievementTable["lane2gold"] = 12971;
		//ID of lane3gold
		achievementTable["lane3gold"] = 12973;
		//ID of lane4gold
		achievementTable["lane4gold"] = 12975;
		//ID of lane5gold
		achievementTable["lane5gold"] = 12977;
		//ID of lane6gold
		achievementTable["lane6gold"] = 12979;
		//ID of lane7gold
		achievementTable["lane7gold"] = 12981;
		//ID of lane8gold
		achievementTable["lane8gold"] = 12983;
			
		//set our static bool, so this gets executed only once
		tableInited = true;



	}

	//submit an achievement
	public static void  submitAchievement ( string type  ){
		// Lazily builds the table so callers never need to call initTable first.
		if(!tableInited){
			initTable();
		}

		// The 25-coin reward is paid once per achievement name, whether or not the player is
		// logged in, and stays paid across sessions because the flag lives in PlayerPrefs.
		if(PlayerPrefs.GetInt("achievement_"+type+"_paid",0)==0){
			PlayerPrefs.SetInt("achievement_"+type+"_paid",1);
			publicVars.addCoins(25);
		}

		// An unknown name gives a null lookup, which Convert.ToInt32 turns into 0 rather than
		// throwing.
		int grp = System.Convert.ToInt32(achievementTable[type]);

		// Offline players get only the coins; the unlock flag stays 0, so the online unlock
		// happens on a later call once logged in.
		if(Swarm.isLoggedIn()){

			// The unlocked flag is written before the network call, so a failed unlock is never
			// retried.
			if(PlayerPrefs.GetInt("achievement_"+type+"_unlocked",0)==1){
				return;
			}else{
					//but first save the unlocked state!
					PlayerPrefs.SetInt("achievement_"+type+"_unlocked",1);

					SwarmAchievement.unlockAchievement(grp);





			}

		}

	}

	/// <summary>
	/// Thresholds are cumulative: at 60 plays, play5, play20 and play50 are all submitted, each
	/// paying coins only on its first submission.
	/// </summary>
	public static void  checkforTimesPlayed (){
		if(PlayerPrefs.GetInt("timesPlayed",0)>=5){
			//unlock 5 games played achievement
			submitAchievement("play5");
		}
		if(PlayerPrefs.GetInt("timesPlayed",0)>=20){
			//unlock 20 games played achievement
			submitAchievement("play20");
		}
		if(PlayerPrefs.GetInt("timesPlayed",0)>=50){
			//unlock 50 games played achievement
			submitAchievement("play50");
		}
		if(PlayerPrefs.GetInt("timesPlayed",0)>=100){
			//unlock 100 games played achievement
			submitAchievement("play100");
		}
		if(PlayerPrefs.GetInt("timesPlayed",0)>=250){
			//unlock 250 games played achievement
			submitAchievement("play250");
		}
	}

	/// <summary>
	/// Counts unlocked monsters over every texture slot; one missing slot blocks monsterAll but not
	/// the count thresholds.
	/// </summary>
	public static void  checkMonsterAchievements (){
		//Check for Monster achievements
		int counter = 0;
		// With an empty texture array the loop never runs, so monsterAll is submitted with a count
		// of 0.
		bool allMonstersUnlocked = true;
		for(int i=0;i<publicVars.myTextureArray.Length;i++){
			if(PlayerPrefs.GetInt("monster_"+i+"_unlocked",0)==1){
				counter++;
			}else{
				allMonstersUnlocked = false;
			}
		}
		if(counter >= 5){
			submitAchievement("monster5");
		}
		if(counter >= 20){
			submitAchievement("monster20");
		}
		if(counter >= 50){
			submitAchievement("monster50");
		}
		if(allMonstersUnlocked){
			submitAchievement("monsterAll");
		}
	}

	/// <summary>
	/// Uses the current coin balance rather than coins ever earned, so spending coins can keep a
	/// threshold out of reach.
	/// </summary>
	public static void  checkCoinAchievements (){
		if(publicVars.getCoins() >= 1000){
			submitAchievement("coins1000");
		}
		if(publicVars.getCoins() >= 10000){
			submitAchievement("coins10000");
		}
		if(publicVars.getCoins() >= 50000){
			submitAchievement("coins50000");
		}
	}

	/// <summary>
	/// Reads the saved lifetime total, not the points of the current game.
	/// </summary>
	public static void  checkPointAchievement (){
		int totalPoints = PlayerPrefs.GetInt("totalPoints",0);
		if(totalPoints >= 1000){
			submitAchievement("point1000");
		}
		if(totalPoints >= 5000){
			submitAchievement("point5000");
		}
		if(totalPoints >= 10000){
			submitAchievement("point10000");
		}
		if(totalPoints >= 25000){
			submitAchievement("point25000");
		}
		if(totalPoints >= 50000){
			submitAchievement("point50000");
		}
		if(totalPoints >= 100000){
			submitAchievement("point100000");
		}
		if(totalPoints >= 250000){
			submitAchievement("point250000");
		}
		if(totalPoints >= 500000){
			submitAchievement("point500000");
		}
		if(totalPoints >= 1000000){
			submitAchievement("point1000000");
		}
		if(totalPoints >= 5000000){
			submitAchievement("point5000000");
		}
		if(totalPoints >= 10000000){
			submitAchievement("point10000000");
		}
	}

	public static void  strikeAchievement (){
		submitAchievement("strike");
	}

	public static void  bronzenStrikeAchievement (){
		submitAchievement("bronzenstrike");
	}

	public static void  silverStrikeAchievement (){
		submitAchievement("silverstrike");
	}
	
	public static void  goldenStrikeAchievement (){
		submitAchievement("goldenstrike");
	}

	public static void  strikeRunAchievement (){
		submitAchievement("run");
	}

	/// <summary>
	/// Also submits the general golden run achievement; whichLane must be 1 to 8 to match the lane
	/// gold keys, which start at 1.
	/// </summary>
	public static void  goldenStrikeRunAchievement ( int whichLane){
		goldenStrikeRunAchievement();
		submitAchievement("lane"+whichLane+"gold");
	}

	public static void  bronzenStrikeRunAchievement (){
		submitAchievement("bronzenrun");
	}

	public static void  silverStrikeRunAchievement (){
		submitAchievement("silverrun");
	}
	
	public static void  goldenStrikeRunAchievement (){
		submitAchievement("goldenrun");
	}

	public static void  ownerAchievement (){
		submitAchievement("owner");
	}

	public static void  purchaseAchievement (){
		submitAchievement("inapp");
	}

	public static void  crashAchievement (){
		submitAchievement("headache");
	}

	/// <summary>
	/// whichLane is zero-based here (0 to 7), unlike the lane gold keys.
	/// </summary>
	public static void  lanePlayedAchievement ( int whichLane){
		submitAchievement("lane_"+whichLane+"_played");
	}

	public static void  shareTWAchievement (){
		submitAchievement("shareTW");
	}

	public static void  shareFBAchievement (){
		submitAchievement("shareFB");
	}

	public static void  rateGameAchievement (){
		submitAchievement("rate");
	}

	public static void  twitterAchievement (){
		submitAchievement("twitterAch");
	}

	public static void  facebookAchievement (){
		submitAchievement("facebookAch");
	}

	public static void  welnevoAchievement (){
		submitAchievement("welnevoAch");

	}

	public static void  checkforAchievements (){



	}
}
