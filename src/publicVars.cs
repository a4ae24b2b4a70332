/*
 * Holds the game's global state as static fields and static helpers shared by every script; the
 * MonoBehaviour part is empty. initGame runs at start-up: on first launch it seeds PlayerPrefs
 * with defaults, and in every case it then calls loadPrefs. loadPrefs copies saved coins, settings
 * and unlocks into the statics and rebuilds the per-monster tables. The 100-slot arrays are
 * indexed by monster ID, and the lane arrays by lane index. Lane helpers save the chosen lane
 * before switching scene. Coin helpers write PlayerPrefs first and then refresh the cached
 * myCoins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class publicVars : UnityEngine.MonoBehaviour {
	[System.NonSerialized]
	public static int myMonsterID;
	
	[System.NonSerialized]
	public static bool adsEnabled = true;
	
	[System.NonSerialized]
	public static bool selectionCamActive = true;
	
	/// <summary>
	/// Per-monster table indexed 0..99; it is filled by loadPrefs, so before that call it holds
	/// null, 0 or false.
	/// </summary>
	[System.NonSerialized]
	public static string[] myTextureArray = new string[100];
	
	[System.NonSerialized]
	public static int[] myPrice = new int[100];
	
	[System.NonSerialized]
	public static bool monsterSelectEnabled = true;
	
	[System.NonSerialized]
	public static bool selectBGActive;
	
	[System.NonSerialized]
	public static bool mainMenuActive = true;
	
	[System.NonSerialized]
	public static int myCoins;
	
	[System.NonSerialized]
	public static bool creditsScreen;
	
	[System.NonSerialized]
	public static bool tooltipShown;
	
	[System.NonSerialized]
	public static int smallCoins = 2000;
	
	[System.NonSerialized]
	public static int mediumCoins = 5000;
	
	[System.NonSerialized]
	public static int bigCoins = 20000;
	
	[System.NonSerialized]
	public static int massiveCoins = 50000;
	
	[System.NonSerialized]
	public static bool[] ownership = new bool[100];
	
	[System.NonSerialized]
	public static UnityEngine.Vector3[] minSpeed = new UnityEngine.Vector3[100];
	
	[System.NonSerialized]
	public static UnityEngine.Vector3[] maxSpeed = new UnityEngine.Vector3[100];
	
	[System.NonSerialized]
	public static float[] ballSteering = new float[100];
	
	[System.NonSerialized]
	public static int[] ballWeight = new int[100];
	
	/// <summary>
	/// lanePrices, laneNames and laneLabel are parallel: index i gives the price, scene name and
	/// display label of the same lane, so all three must keep the same length of 8.
	/// </summary>
	[System.NonSerialized]
	public static int[] lanePrices = new int[]{0, 200, 400, 700, 1000, 1500, 2000, 3000};
	
	[System.NonSerialized]
	public static string[] laneNames = new string[]{"Lane01", "Lane03", "Lane06", "Lane02", "Lane07", "Lane04", "Lane05", "Lane08"};
	
	[System.NonSerialized]
	public static string[] laneLabel = new string[]{"Garden Bowl", "Dusty Desert", "Ice Bridge", "Windy Forest", "Big Jump", "Canyon Jump", "Frosty Time", "Stormy Graveyard"};
	
	/// <summary>
	/// Name of the scene most recently requested; loadLastLane moves the old value into
	/// previousScene before replacing it.
	/// </summary>
	[System.NonSerialized]
	public static string myNextScene;
	
	[System.NonSerialized]
	public static string previousScene;
	
	[System.NonSerialized]
	public static int lastLane;
	
	[System.NonSerialized]
	public static float myMultiplier = 1f;
	
	[System.NonSerialized]
	public static bool soundEnabled = true;
	
	[System.NonSerialized]
	public static bool musicEnabled = true;
	
	/// <summary>
	/// Keyed stores; loadPrefs writes maxMultiplier and setOwnage writes myMultiplier into the
	/// float dictionary.
	/// </summary>
	[System.NonSerialized]
	public static System.Collections.Generic.Dictionary<string, float> myVarsDictFloat = new System.Collections.Generic.Dictionary<string, float>();
	
	[System.NonSerialized]
	public static System.Collections.Generic.Dictionary<string, int> myVarsDictInt = new System.Collections.Generic.Dictionary<string, int>();
	
	[System.NonSerialized]
	public static System.Collections.Generic.Dictionary<string, string> myVarsDictString = new System.Collections.Generic.Dictionary<string, string>();
	
	[System.NonSerialized]
	public static int round;
	
	[System.NonSerialized]
	public static int pins;
	
	[System.NonSerialized]
	public static int points;
	
	[System.NonSerialized]
	public static int tempCoins;
	
	[System.NonSerialized]
	public static int stars;
	
	[System.NonSerialized]
	public static bool isFinished;
	
	[System.NonSerialized]
	public static int playerNum = 1;
	
	[System.NonSerialized]
	public static bool isPaused;
	
	/// <summary>
	/// Lookup tables keyed by boxed numbers and rebuilt by the set methods; a lookup must use the
	/// same key type that was stored, since a boxed int never equals a boxed float key.
	/// </summary>
	[System.NonSerialized]
	public static System.Collections.Hashtable steerSymbol = new System.Collections.Hashtable();
	
	[System.NonSerialized]
	public static System.Collections.Hashtable minSpeedParams = new System.Collections.Hashtable();
	
	[System.NonSerialized]
	public static System.Collections.Hashtable maxSpeedParams = new System.Collections.Hashtable();
	
	[System.NonSerialized]
	public static System.Collections.Hashtable weightLabel = new System.Collections.Hashtable();
	
	[System.NonSerialized]
	public static int songNum;
	
	[System.NonSerialized]
	public static bool inGame;
	
	[System.NonSerialized]
	public static bool isLoaded;
	
	[System.NonSerialized]
	public static int lastPlayer;
	
	[System.NonSerialized]
	public static bool guiDisabled;
	
	[System.NonSerialized]
	public static bool gameDisabled;
	
	[System.NonSerialized]
	public static int earnedCoins;

	public publicVars()
	{
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public static void loadNextLane()
	{
		// Wraps past the last lane: with 8 lanes, 7 becomes (7+1)%8 = 0.
		lastLane = (lastLane + 1) % laneNames.Length;
		loadLastLane();
	}
	
	public static void loadLastLane()
	{
		// Saves the lane index and its label and flushes them to disk before the scene changes.
		UnityEngine.PlayerPrefs.SetInt("lastLane", lastLane);
		UnityEngine.PlayerPrefs.SetString("lastLevelName", laneLabel[lastLane]);
		UnityEngine.PlayerPrefs.Save();
		previousScene = myNextScene;
		myNextScene = laneNames[lastLane];
		UnityEngine.Application.LoadLevel(myNextScene);
	}
	
	public static void loadLastLane_w_ad()
	{
		UnityEngine.PlayerPrefs.SetInt("lastLane", lastLane);
		UnityEngine.PlayerPrefs.SetString("lastLevelName", laneLabel[lastLane]);
		UnityEngine.PlayerPrefs.Save();
		previousScene = myNextScene;
		myNextScene = laneNames[lastLane];
		// Same bookkeeping as loadLastLane, but it loads the scene named loadlevelscene and leaves
		// the lane's scene name in myNextScene.
		UnityEngine.Application.LoadLevel("loadlevelscene");
	}
	
	public static void loadPrevLane()
	{
		// Wraps below zero: lane 0 becomes -1, then laneNames.Length - 1 = 7.
		lastLane--;
		if (lastLane < 0)
		{
			lastLane = laneNames.Length - 1;
		}
		loadLastLane();
	}
	
	public static void initGame()
	{
		// isInited records that defaults were written; on later launches only loadPrefs runs.
		if (UnityEngine.PlayerPrefs.GetInt("isInited", 0) == 1)
		{
			loadPrefs();
		}
		else
		{
			// First launch: wipe every saved key, then write defaults that lock every monster and
			// every lane except lane 0 and grant 200 coins.
			UnityEngine.PlayerPrefs.DeleteAll();
			UnityEngine.PlayerPrefs.SetInt("isInited", 1);
			for (int i = 0; i < 100; i++)
			{
				// Keys take the form monster_<i>_unlocked, for example monster_3_unlocked for i =
				// 3; setPrice and setOwnage read the same keys.
				UnityEngine.PlayerPrefs.SetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("monster_", i), "_unlocked"), 0);
			}
			UnityEngine.PlayerPrefs.SetInt("myPoints", 0);
			UnityEngine.PlayerPrefs.SetInt("totalPoints", 0);
			UnityEngine.PlayerPrefs.SetInt("adsEnabled", 1);
			UnityEngine.PlayerPrefs.SetInt("soundEnabled", 1);
			soundEnabled = true;
			UnityEngine.PlayerPrefs.SetInt("musicEnabled", 1);
			for (int i = 0; i < lanePrices.Length; i++)
			{
				UnityEngine.PlayerPrefs.SetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Lane_", i), "_unlocked"), 0);
			}
			UnityEngine.PlayerPrefs.SetInt("Lane_0_unlocked", 1);
			musicEnabled = true;
			UnityEngine.PlayerPrefs.Save();
			setCoins(200);
			loadPrefs();
		}
	}

	public static void loadPrefs()
	{
		loadCoins();
		myMonsterID = UnityEngine.PlayerPrefs.GetInt("0MonsterID", 0);
		lastLane = UnityEngine.PlayerPrefs.GetInt("lastLane", 0);
		// A missing key turns ads on but leaves sound and music off, because the defaults differ.
		adsEnabled = UnityEngine.PlayerPrefs.GetInt("adsEnabled", 1) == 1;
		soundEnabled = UnityEngine.PlayerPrefs.GetInt("soundEnabled", 0) == 1;
		musicEnabled = UnityEngine.PlayerPrefs.GetInt("musicEnabled", 0) == 1;
		setTextures();
		setPrice();
		songNum = UnityEngine.PlayerPrefs.GetInt("oldSong", 0);
		myVarsDictFloat["maxMultiplier"] = 5f;
		setPointMultiplier();
		setCoinMultiplier();
		setOwnage();
		setSteer();
		// setWeights must run before setMaxSpeeds and setMinSpeeds because they look up speeds by
		// ballWeight. A weight with no table entry, such as the 0 of an unfilled array, yields
		// null, and the Vector3 cast then throws.
		setWeights();
		setMaxSpeeds();
		setMinSpeeds();
	}

	public static void newGame()
	{
		// Resets only the per-round counters; round, playerNum and saved coins are untouched.
		points = 0;
		earnedCoins = 0;
		tempCoins = 0;
		pins = 0;
		stars = 0;
		isFinished = false;
	}
	
	public static int getCoins()
	{
		return myCoins;
	}
	
	public static void setCoins(int amount)
	{
		// Writes and flushes PlayerPrefs, then reloads myCoins so the cached value matches what
		// was stored.
		UnityEngine.PlayerPrefs.SetInt("myCoins", amount);
		UnityEngine.PlayerPrefs.Save();
		loadCoins();
	}

	public static void loadCoins()
	{
		myCoins = UnityEngine.PlayerPrefs.GetInt("myCoins", 0);
	}

	public static void addCoins(int howMany)
	{
		// Adds to the stored value rather than to myCoins, so a stale cache does not matter; for
		// example, a stored 200 plus 50 saves 250 and myCoins becomes 250.
		UnityEngine.PlayerPrefs.SetInt("myCoins", UnityEngine.PlayerPrefs.GetInt("myCoins", 0) + howMany);
		UnityEngine.PlayerPrefs.Save();
		loadCoins();
	}

	public static void endGame()
	{
		isFinished = true;
	}

	public static void addWhackCoins(int whackMonsterID)
	{
		// Owned monsters earn 2 coins and others 1; whackMonsterID must be 0..99 or the array
		// access throws.
		if (ownership[whackMonsterID])
		{
			earnedCoins += 2;
		}
		else
		{
			earnedCoins += 1;
		}
	}

	public static void addTempCoins(int whackMonsterID)
	{
		if (ownership[whackMonsterID])
		{
			tempCoins += 2;
		}
		else
		{
			tempCoins += 1;
		}
	}

	/// <summary>
	/// Owned monsters score 20 points and others 10, the same doubling as the coin helpers.
	/// </summary>
	public static void addWhackPoints(int whackMonsterID)
	{
		if (ownership[whackMonsterID])
		{
			points += 20;
		}
		else
		{
			points += 10;
		}
	}
	
	public static void setTextures()
	{
		// Fixed per-monster texture codes, one three-character string for each index 0..99.
		myTextureArray[0] = "048";
		myTextureArray[1] = "051";
		myTextureArray[2] = "005";
		myTextureArray[3] = "003";
		myTextureArray[4] = "073";
		myTextureArray[5] = "035";
		myTextureArray[6] = "068";
		myTextureArray[7] = "071";
		myTextureArray[8] = "050";
		myTextureArray[9] = "049";
		myTextureArray[10] = "034";
		myTextureArray[11] = "074";
		myTextureArray[12] = "084";
		myTextureArray[13] = "083";
		myTextureArray[14] = "058";
		myTextureArray[15] = "072";
		myTextureArray[16] = "067";
		myTextureArray[17] = "053";
		myTextureArray[18] = "085";
		myTextureArray[19] = "057";
		myTextureArray[20] = "029";
		myTextureArray[21] = "028";
		myTextureArray[22] = "027";
		myTextureArray[23] = "030";
		myTextureArray[24] = "078";
		myTextureArray[25] = "080";
		myTextureArray[26] = "079";
		myTextureArray[27] = "089";
		myTextureArray[28] = "091";
		myTextureArray[29] = "090";
		myTextureArray[30] = "097";
		myTextureArray[31] = "002";
		myTextureArray[32] = "011";
		myTextureArray[33] = "042";
		myTextureArray[34] = "043";
		myTextureArray[35] = "039";
		myTextureArray[36] = "041";
		myTextureArray[37] = "059";
		myTextureArray[38] = "087";
		myTextureArray[39] = "098";
		myTextureArray[40] = "001";
		myTextureArray[41] = "012";
		myTextureArray[42] = "017";
		myTextureArray[43] = "018";
		myTextureArray[44] = "026";
		myTextureArray[45] = "082";
		myTextureArray[46] = "081";
		myTextureArray[47] = "100";
		myTextureArray[48] = "093";
		myTextureArray[49] = "094";
		myTextureArray[50] = "032";
		myTextureArray[51] = "036";
		myTextureArray[52] = "038";
		myTextureArray[53] = "055";
		myTextureArray[54] = "056";
		myTextureArray[55] = "064";
		myTextureArray[56] = "066";
		myTextureArray[57] = "076";
		myTextureArray[58] = "075";
		myTextureArray[59] = "015";
		myTextureArray[60] = "022";
		myTextureArray[61] = "025";
		myTextureArray[62] = "040";
		myTextureArray[63] = "045";
		myTextureArray[64] = "044";
		myTextureArray[65] = "021";
		myTextureArray[66] = "047";
		myTextureArray[67] = "054";
		myTextureArray[68] = "086";
		myTextureArray[69] = "008";
		myTextureArray[70] = "013";
		myTextureArray[71] = "046";
		myTextureArray[72] = "023";
		myTextureArray[73] = "063";
		myTextureArray[74] = "065";
		myTextureArray[75] = "061";
		myTextureArray[76] = "060";
		myTextureArray[77] = "062";
		myTextureArray[78] = "077";
		myTextureArray[79] = "107";
		myTextureArray[80] = "070";
		myTextureArray[81] = "069";
		myTextureArray[82] = "096";
		myTextureArray[83] = "095";
		myTextureArray[84] = "006";
		myTextureArray[85] = "007";
		myTextureArray[86] = "016";
		myTextureArray[87] = "024";
		myTextureArray[88] = "033";
		myTextureArray[89] = "052";
		myTextureArray[90] = "121";
		myTextureArray[91] = "135";
		myTextureArray[92] = "139";
		myTextureArray[93] = "014";
		myTextureArray[94] = "020";
		myTextureArray[95] = "031";
		myTextureArray[96] = "037";
		myTextureArray[97] = "092";
		myTextureArray[98] = "004";
		myTextureArray[99] = "009";
	}
	
	public static void setPrice()
	{
		// usedMonster becomes true if any monster is unlocked or the paid flag is set.
		bool usedMonster = false;
		for (int i = 0; i < 100; i++)
		{
			if (UnityEngine.PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("monster_", i), "_unlocked"), 0) == 1)
			{
				usedMonster = true;
			}
		}
		if (UnityEngine.PlayerPrefs.GetInt("achievement_inapp_paid", 0) == 1)
		{
			usedMonster = true;
		}
		// In that case every price is 200. Otherwise each price equals the stored coin count with
		// a floor of 1: 0 coins gives 1 and 350 coins gives 350.
		if (usedMonster)
		{
			for (int i = 0; i < 100; i++)
			{
				myPrice[i] = 200;
			}
		}
		else
		{
			for (int i = 0; i < 100; i++)
			{
				myPrice[i] = UnityEngine.Mathf.Max(UnityEngine.PlayerPrefs.GetInt("myCoins", 0), 1);
			}
		}
	}
	
	public static void setPointMultiplier()
	{
	}
	
	public static void setCoinMultiplier()
	{
	}
	
	public static void setOwnage()
	{
		// Starts at 1 and adds 0.04 per owned monster, refreshing ownership for every index along
		// the way.
		myVarsDictFloat["myMultiplier"] = 1f;
		for (int i = 0; i < 100; i++)
		{
			ownership[i] = UnityEngine.PlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("monster_", i), "_unlocked"), 0) == 1;
			if (ownership[i])
			{
				myVarsDictFloat["myMultiplier"] = myVarsDictFloat["myMultiplier"] + 0.04f;
			}
		}
		// Rounds to two decimals to remove float drift from repeated adds: 3 owned monsters give
		// 1.12, and all 100 give 5.
		myVarsDictFloat["myMultiplier"] = UnityEngine.Mathf.Round(myVarsDictFloat["myMultiplier"] * 100) / 100;
	}

	public static void setSteer()
	{
		steerSymbol = new System.Collections.Hashtable();
		// Keys are floats: Round(500)/100 gives 5f and Round(625)/100 gives 6.25f, so a lookup
		// needs a float key of exactly that value.
		steerSymbol[UnityEngine.Mathf.Round(500f) / 100] = 1;
		steerSymbol[UnityEngine.Mathf.Round(625f) / 100] = 2;
		steerSymbol[UnityEngine.Mathf.Round(875f) / 100] = 3;
		steerSymbol[UnityEngine.Mathf.Round(1000f) / 100] = 4;
		steerSymbol[UnityEngine.Mathf.Round(1250f) / 100] = 5;
		steerSymbol[UnityEngine.Mathf.Round(910f) / 100] = 1;
		steerSymbol[UnityEngine.Mathf.Round(1260f) / 100] = 2;
		steerSymbol[UnityEngine.Mathf.Round(1540f) / 100] = 3;
		steerSymbol[UnityEngine.Mathf.Round(1820f) / 100] = 4;
		steerSymbol[UnityEngine.Mathf.Round(2100f) / 100] = 5;
		steerSymbol[UnityEngine.Mathf.Round(1800f) / 100] = 1;
		steerSymbol[UnityEngine.Mathf.Round(2250f) / 100] = 2;
		steerSymbol[UnityEngine.Mathf.Round(2700f) / 100] = 3;
		steerSymbol[UnityEngine.Mathf.Round(3600f) / 100] = 4;
		steerSymbol[UnityEngine.Mathf.Round(4500f) / 100] = 5;
		steerSymbol[UnityEngine.Mathf.Round(3300f) / 100] = 1;
		steerSymbol[UnityEngine.Mathf.Round(4400f) / 100] = 2;
		steerSymbol[UnityEngine.Mathf.Round(5500f) / 100] = 3;
		steerSymbol[UnityEngine.Mathf.Round(6600f) / 100] = 4;
		steerSymbol[UnityEngine.Mathf.Round(7700f) / 100] = 5;
		steerSymbol[UnityEngine.Mathf.Round(4550f) / 100] = 1;
		steerSymbol[UnityEngine.Mathf.Round(5850f) / 100] = 2;
		steerSymbol[UnityEngine.Mathf.Round(7800f) / 100] = 3;
		steerSymbol[UnityEngine.Mathf.Round(9750f) / 100] = 4;
		steerSymbol[UnityEngine.Mathf.Round(11700f) / 100] = 5;
		// Every monster gets a steering value of 2.5, whatever the table above holds.
		for (int i = 0; i < 100; i++)
		{
			ballSteering[i] = 2.5f;
		}
	}
	
	public static void setMinSpeeds()
	{
		minSpeedParams = new System.Collections.Hashtable();
		// Speed table keyed by the int weights 5, 7, 9, 11 and 13; with weight 7 each monster gets
		// a minimum of (10, 0, 50).
		minSpeedParams[5] = new UnityEngine.Vector3(25, 0, 50);
		minSpeedParams[7] = new UnityEngine.Vector3(10, 0, 50);
		minSpeedParams[9] = new UnityEngine.Vector3(0, 0, 190);
		minSpeedParams[11] = new UnityEngine.Vector3(0, 0, 220);
		minSpeedParams[13] = new UnityEngine.Vector3(0, 0, 250);
		for (int i = 0; i < 100; i++)
		{
			minSpeed[i] = (UnityEngine.Vector3)minSpeedParams[ballWeight[i]];
		}
	}
	
	public static void setMaxSpeeds()
	{
		maxSpeedParams = new System.Collections.Hashtable();
		// With weight 7 each monster's maximum is (40, 0, 200).
		maxSpeedParams[5] = new UnityEngine.Vector3(50, 0, 150);
		maxSpeedParams[7] = new UnityEngine.Vector3(40, 0, 200);
		maxSpeedParams[9] = new UnityEngine.Vector3(120, 0, 350);
		maxSpeedParams[11] = new UnityEngine.Vector3(150, 0, 400);
		maxSpeedParams[13] = new UnityEngine.Vector3(200, 0, 450);
		for (int i = 0; i < 100; i++)
		{
			maxSpeed[i] = (UnityEngine.Vector3)maxSpeedParams[ballWeight[i]];
		}
	}
	
	public static void setWeights()
	{
		weightLabel = new System.Collections.Hashtable();
		// Maps each weight to a label from 1 to 5; every monster is then given weight 7, which
		// maps to 2.
		weightLabel[5] = 1;
		weightLabel[7] = 2;
		weightLabel[9] = 3;
		weightLabel[11] = 4;
		weightLabel[13] = 5;
		for (int i = 0; i < 100; i++)
		{
			ballWeight[i] = 7;
		}
	}
}
