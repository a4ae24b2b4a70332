/*
 * Drives the bowling pause and round-result panel, which opens through the coroutine activateMe in
 * one of four modes: pause, win, fail or load. A win scores the round, saves its points, pins and
 * stars to PlayerPrefs under player-prefixed keys, awards coins and achievements, and animates the
 * result. Each mode also sets one of the flags isNextPlayer, isNextRound, isLevelSelectLane or
 * wasLoaded. continuePressed reads those flags to start the next lane, advance the player or
 * round, or load the final ceremony scene. The shared publicVars state (round, lastPlayer, points,
 * pins, stars, isPaused) is read and changed throughout, so the order of these calls matters.
 */
using UnityEngine;
using System.Collections;

public class bowlingPauseScreen : MonoBehaviour {	
	public GameObject myBG;
	public float myIgnoreDelay = 1.0f;

    public GameObject playground;

    public UILabel myRoundLabel;
    public GameObject[] continueButton;
    public GameObject replayButton, replayCoinBtn;
    public UILabel replayPriceLabel;

    public GameObject myBlend, myStartPanel, myPurchaseScreen, buyDoneImage;

    public GameObject[] mySwarmBtns;
    public GameObject[] myGameCenterBtns;

    private int myScoreSum;

    /// <summary>
    /// Per-round scores for the current player, one slot for each of the five rounds. Slots after
    /// the current round stay zero because resetPoints recreates the array before it is filled.
    /// </summary>
    private int[] rdPoints = new int[5];
    public GameObject[] rdActivIcon;

    public GameObject[] isStrikeParticle;
    public AudioClip isStrikeSound;

    public GameObject[] starsIcons;

    /// <summary>
    /// Real-time moment before which switchPause ignores input, so one tap cannot open and
    /// immediately close the panel.
    /// </summary>
    private float ignoreTime;

	// Use this for initialization
	public void Start () {
		// The panel starts in the paused state, so activateMe, which returns early while paused,
		// does nothing until disableMe has unpaused once.
		publicVars.isPaused = true;
        bannerAdManager.allowBanners = true;
        ignoreTime = myTimeScript.myRealTime + myIgnoreDelay;

        foreach (GameObject o in starsIcons) o.SendMessage("resetMe", SendMessageOptions.DontRequireReceiver);

        foreach (GameObject o in myGameCenterBtns) o.SetActive(false);
        // The swarm buttons are hidden and then shown again in the next step, so they end up
        // active.
        foreach (GameObject o in mySwarmBtns) o.SetActive(false);

        foreach (GameObject o in mySwarmBtns) o.SetActive(true);    
	}	

    public void Update() {
    }

    #region INSPECTOR VARIABLES
    public GameObject[] rdObjects;

    public GameObject myHighscoreObject;

    /// <summary>
    /// isNextRound, isNextPlayer, isLevelSelectLane and wasLoaded are cleared or set by activateMe
    /// and read in priority order by continuePressed.
    /// </summary>
    private bool isNextRound;
    private bool isNextPlayer;
    private bool isLevelSelectLane;

    public AudioSource myAudioSource;
    private bool wasLoaded;

    public GameObject[] myName;
    #endregion

    #region PUBLIC CALLS
    public void switchPause() {
        // Debounce: toggles are dropped until myIgnoreDelay real seconds have passed since the
        // previous toggle or Start.
        if (myTimeScript.myRealTime < ignoreTime) return;
        if (!publicVars.isPaused) 
            StartCoroutine(activateMe("pause"));
        else 
            disableMe();
        ignoreTime = myTimeScript.myRealTime + myIgnoreDelay;
    }

    public UILabel myPlusLabel;
    public GameObject myPlusCoin;
	/// <summary>
	/// Runs only from the unpaused state. It blocks tap input, rebuilds the round display from
	/// saved points, and then branches on mode, where "win" does the scoring. Any other string is
	/// treated like pause, but without the background blend.
	/// </summary>
	public IEnumerator activateMe(string mode) {
        if (publicVars.isPaused) yield break;

        GameObject.Find("VisualTapSDK_MANAGER").SendMessage("setInputEnabled", false, SendMessageOptions.DontRequireReceiver);

        // A pause request after the game has finished simply hides the panel.
        if (mode == "pause" && publicVars.isFinished) {
            gameObject.SetActive(false);
            yield break;
        }

        if (myBG != null) if (mode == "pause" || mode == "load") myBG.SendMessage("blendIn", SendMessageOptions.DontRequireReceiver);

        Resources.UnloadUnusedAssets();

        foreach (GameObject o in continueButton) o.SetActive(true);
        myPlusLabel.text = string.Empty;
        myPlusCoin.SetActive(false);

        isNextRound = false;
        isLevelSelectLane = false;
        isNextPlayer = false;

        // round is zero-based, so round 0 shows "Round 1/5".
        myRoundLabel.text = "Round " + (publicVars.round + 1) + "/5";

        publicVars.isPaused = true;
        resetPoints();

        // Only rounds before the current one are loaded here; the current round's slot is filled
        // by the mode branches below.
        for (int i = 0; i < publicVars.round; i++) {
            rdObjects[i].SendMessage("setPoints", PlayerPrefs.GetInt(publicVars.lastPlayer + "round_" + i + "_points", 0), SendMessageOptions.DontRequireReceiver);
            rdPoints[i] = PlayerPrefs.GetInt(publicVars.lastPlayer + "round_" + i + "_points", 0);
        }

        foreach (GameObject o in rdActivIcon) o.SetActive(false);
        // Indexes with publicVars.round, so round must be 0 to 4 here or this throws.
        rdActivIcon[publicVars.round].SetActive(true);

        myHighscoreObject.SendMessage("setDefaultValue", PlayerPrefs.GetInt("Lane_" + publicVars.lastLane + "_highscore", 0), SendMessageOptions.DontRequireReceiver);

        foreach (GameObject o in starsIcons) o.SendMessage("resetMe", SendMessageOptions.DontRequireReceiver);

        publicVars.inGame = true;
        bannerAdManager.allowBanners = true;
		
		switch (mode) {
			case "pause":
				replayButton.SetActive( false);
                replayCoinBtn.SetActive(true);
                // Replay price grows with the round: round 2 costs (2 + 1) * 10 = 30 coins.
                // buyReplay parses this label text back into an int.
                replayPriceLabel.text = ((publicVars.round + 1) * 10).ToString();
				break;
			
			case "win":
                replayButton.SetActive(false);
                replayCoinBtn.SetActive(true);
                replayPriceLabel.text = ((publicVars.round + 1) * 10).ToString();

                // Round score is raw points, doubled for a strike, multiplied by stars + 1 and
                // then by myMultiplier. For example 50 points with a strike, 2 stars and
                // multiplier 1.5 gives 50 * 2 * 3 * 1.5 = 450.
                rdPoints[publicVars.round] = publicVars.points;

                if (publicVars.pins == 10) {
                    rdPoints[publicVars.round] = rdPoints[publicVars.round] * 2;
                    publicVars.earnedCoins++;
                }

                myPlusCoin.SetActive(true);
                // The label shows coins without the star bonus; the star loop below counts it up
                // by 3 per star.
                myPlusLabel.text = "+" + publicVars.earnedCoins;

                // The star bonus of 3 coins per star is added only for the payout and then
                // subtracted again, so earnedCoins keeps the strike coin but not the star coins.
                publicVars.earnedCoins += (3 * publicVars.stars);
                publicVars.addCoins(publicVars.earnedCoins);
                publicVars.earnedCoins -= (3 * publicVars.stars);

                rdPoints[publicVars.round] = rdPoints[publicVars.round] * (publicVars.stars + 1);
                rdPoints[publicVars.round] = (int)(rdPoints[publicVars.round] * publicVars.myVarsDictFloat["myMultiplier"]);
                PlayerPrefs.SetInt("totalPoints", PlayerPrefs.GetInt("totalPoints", 0) + rdPoints[publicVars.round]);

                PlayerPrefs.SetInt(publicVars.lastPlayer + "round_" + publicVars.round + "_points", rdPoints[publicVars.round]);

                PlayerPrefs.SetInt(publicVars.lastPlayer + "round_" + publicVars.round + "_pins", publicVars.pins);

                PlayerPrefs.SetInt(publicVars.lastPlayer + "round_" + publicVars.round + "_stars", publicVars.stars);
                PlayerPrefs.Save();

                int sum = 0;
                // Checks the running sum after each round and stores it as the lane highscore
                // whenever it beats the saved value. Later slots are zero, so the last sum is the
                // player's total through this round.
                foreach (int i in rdPoints) {
                    sum += i;
                    if (sum > PlayerPrefs.GetInt("Lane_" + publicVars.lastLane + "_highscore", 0)) {
                        PlayerPrefs.SetInt("Lane_" + publicVars.lastLane + "_highscore", sum);
                        PlayerPrefs.Save();
                    }
                }

                // The run achievements below read the rounds of the player who just finished.
                int finishedPlayer = publicVars.lastPlayer;

                // Chooses what Continue does next. On the last round (index 4), the last player
                // ends the game; on any other round the last player wraps to player 0 and a new
                // round starts; anyone else passes the turn to the next player.
                if (publicVars.round >= 4)
                    if (publicVars.lastPlayer + 1 >= publicVars.playerNum) {
                        publicVars.lastPlayer = 0;
                        isLevelSelectLane = true;
                    }else
                        isNextPlayer = true;
                else
                    if (publicVars.lastPlayer + 1 >= publicVars.playerNum) {
                        publicVars.lastPlayer = 0;
                        isNextRound = true;
                    }
                    else
                        isNextPlayer = true;

                yield return new WaitForSeconds(0.1f);
                // The message name carries the one-based lane number, so lane 0 sends
                // setHighScore1.
                gameObject.SendMessage("setHighScore" + (publicVars.lastLane + 1), PlayerPrefs.GetInt("Lane_" + publicVars.lastLane + "_highscore"), SendMessageOptions.DontRequireReceiver);
                

                yield return new WaitForSeconds(0.1f);
                gameObject.SendMessage("setTotalScore", PlayerPrefs.GetInt("totalPoints", 0), SendMessageOptions.DontRequireReceiver);

                yield return new WaitForSeconds(0.1f);
                // From here publicVars.points is scaled step by step (strike, stars, multiplier)
                // in the same order as rdPoints, so the round display counts up to the value that
                // was saved.
                rdObjects[publicVars.round].SendMessage("setTargetPoints", publicVars.points, SendMessageOptions.DontRequireReceiver);

                if (publicVars.pins == 10) {
                    publicVars.points *= 2;
                    foreach (GameObject o in isStrikeParticle) GameObject.Instantiate(o, transform.position, o.transform.rotation);
                    if (publicVars.soundEnabled && isStrikeSound != null) myAudioSource.PlayOneShot(isStrikeSound, 1.0f);
                    rdObjects[publicVars.round].SendMessage("setTargetPoints", publicVars.points, SendMessageOptions.DontRequireReceiver);
                }

                if (publicVars.stars > 0) {
                    myPlusCoin.SetActive(true);
                    // Points are multiplied once for all stars before the loop; the loop only
                    // reveals each star icon, 0.25 seconds apart.
                    publicVars.points *= publicVars.stars + 1;
                    for (int i = 0; i < publicVars.stars; i++) {
                        yield return new WaitForSeconds(0.25f);
                        starsIcons[i].SendMessage("collected", SendMessageOptions.DontRequireReceiver);

                        rdObjects[publicVars.round].SendMessage("setTargetPoints", publicVars.points, SendMessageOptions.DontRequireReceiver);

                        if (publicVars.stars == 10)
                            myPlusLabel.text = "+" + (1 + publicVars.earnedCoins + ((i + 1) * 3));
                        else
                            myPlusLabel.text = "+" + (publicVars.earnedCoins + ((i+1) * 3));
                    }
                }

                    if (publicVars.pins == 10){
                        if(publicVars.stars == 0) achievementManager.strikeAchievement();
                        if (publicVars.stars == 1) achievementManager.bronzenStrikeAchievement();
                        if (publicVars.stars == 2) achievementManager.silverStrikeAchievement();
                        if (publicVars.stars == 3) achievementManager.goldenStrikeAchievement();
                    }

                // On the final round, every one of the finished player's five saved rounds is
                // checked. The plain run needs a strike in all rounds. The bronze, silver and
                // golden runs also need every round to have exactly 1, 2 or 3 stars respectively,
                // so a single round with a different star count cancels them.
                if (publicVars.round == 4) {
                    bool run = true;
                    bool brun = true;
                    bool srun = true;
                    bool grun = true;

                    for (int i = 0; i <= publicVars.round; i++) {
                        if (PlayerPrefs.GetInt(finishedPlayer + "round_" + i + "_pins", 0) < 10) {
                            run = false;
                            brun = false;
                            srun = false;
                            grun = false;
                        }
                        if (PlayerPrefs.GetInt(finishedPlayer + "round_" + i + "_stars", 0) == 3) {
                            brun = false;
                            srun = false;
                        }
                        if (PlayerPrefs.GetInt(finishedPlayer + "round_" + i + "_stars", 0) == 2) {
                            grun = false;
                            brun = false;
                        }
                        if (PlayerPrefs.GetInt(finishedPlayer + "round_" + i + "_stars", 0) == 1) {
                            srun = false;
                            grun = false;
                        }
                        if (PlayerPrefs.GetInt(finishedPlayer + "round_" + i + "_stars", 0) == 0) {
                            srun = false;
                            grun = false;
                            brun = false;
                        }    
                    }

                    if (grun)
                        achievementManager.
                            goldenStrikeRunAchievement(PlayerPrefs.GetInt("lastLane", 0) + 1);
                    if (srun)
                        achievementManager.silverStrikeRunAchievement();
                    if (brun)
                        achievementManager.bronzenStrikeRunAchievement();
                    if (run)
                        achievementManager.strikeRunAchievement();
                }

                yield return new WaitForSeconds(0.25f);
                // The lane multiplier is applied last and truncated to int, matching the cast used
                // when the round score was saved.
                publicVars.points = (int)(publicVars.points * publicVars.myVarsDictFloat["myMultiplier"]);

                achievementManager.checkCoinAchievements();
                achievementManager.checkPointAchievement();

                rdObjects[publicVars.round].SendMessage("setTargetPoints", publicVars.points, SendMessageOptions.DontRequireReceiver);
				break;
			
			case "fail":
				replayButton.SetActive( false);
				replayCoinBtn.SetActive(true);
                replayPriceLabel.text = ((publicVars.round + 1) * 10).ToString();

                // After a failed round only the replay button stays available.
                foreach (GameObject o in continueButton) o.SetActive(false);
				break;

            case "load":
                // Restores a saved session. wasLoaded lets Continue start a lane even when no
                // other flag is set, which happens when round 0 was not finished.
                publicVars.isLoaded = false;

                replayButton.SetActive(false);
                replayCoinBtn.SetActive(true);
                replayPriceLabel.text = ((publicVars.round + 1) * 10).ToString();

                wasLoaded = true;

                resetPoints();

                publicVars.stars = PlayerPrefs.GetInt(publicVars.lastPlayer + "round_" + publicVars.round + "_stars", 0);

                // When the saved round was finished, rounds 0 through the current one are shown,
                // and Continue moves on to the next round.
                if (PlayerPrefs.GetInt("wasFinished", 0) == 1) {

                    isNextRound = true;

                    for (int i = 0; i <= publicVars.round; i++) {
                        rdObjects[i].SendMessage("setPoints", PlayerPrefs.GetInt(publicVars.lastPlayer + "round_" + i + "_points", 0), SendMessageOptions.DontRequireReceiver);
                        rdPoints[i] = PlayerPrefs.GetInt(publicVars.lastPlayer + "round_" + i + "_points", 0);
                    }

                    if (publicVars.stars > 0) {
                        publicVars.points *= publicVars.stars + 1;
                        for (int i = 0; i < publicVars.stars; i++) {
                            yield return new WaitForSeconds(0.25f);
                            starsIcons[i].SendMessage("collected", SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
                else {
                    if (publicVars.round > 0) {

                        // An unfinished round is replayed by stepping round back one. Continue
                        // sets isNextRound, which adds it back before the lane starts; for round
                        // 3, this loads rounds 0 to 2 and Continue replays round 3.
                        publicVars.round -= 1;

                        isNextRound = true;

                        for (int i = 0; i <= publicVars.round; i++) {
                            rdObjects[i].SendMessage("setPoints", PlayerPrefs.GetInt(publicVars.lastPlayer + "round_" + i + "_points", 0), SendMessageOptions.DontRequireReceiver);
                            rdPoints[i] = PlayerPrefs.GetInt(publicVars.lastPlayer + "round_" + i + "_points", 0);
                        }

                    } else {
                        // With round 0 this loop has no iterations, so nothing is loaded.
                        for (int i = 0; i < publicVars.round; i++) {
                            rdObjects[i].SendMessage("setPoints", PlayerPrefs.GetInt(publicVars.lastPlayer + "round_" + i + "_points", 0), SendMessageOptions.DontRequireReceiver);
                            rdPoints[i] = PlayerPrefs.GetInt(publicVars.lastPlayer + "round_" + i + "_points", 0);
                        }   
                    }
                }
                // A restored session already on the last round ends the game instead of starting
                // another round.
                if (publicVars.round >= 4) {
                    isNextRound = false;
                    isLevelSelectLane = true;
                }

                break;

			default: 
			    replayButton.SetActive(false);
                replayCoinBtn.SetActive(true);
                replayPriceLabel.text = ((publicVars.round + 1) * 10).ToString();
			    break;
		}
    }

    /// <summary>
    /// Re-sends the lane highscore and the total score to receivers on this object.
    /// </summary>
    public void resendPoints() {
        gameObject.SendMessage("setHighScore", PlayerPrefs.GetInt("Lane_" + publicVars.lastLane + "_highscore", 0), SendMessageOptions.DontRequireReceiver);
        gameObject.SendMessage("setTotalScore", PlayerPrefs.GetInt("totalPoints", 0), SendMessageOptions.DontRequireReceiver);        
    }
    #endregion

    #region BUTTON CALLS
    public void buyReplay() {
        // Coins are read straight from the "myCoins" PlayerPrefs key; if they fall short of the
        // label price, the purchase screen opens instead.
        if (PlayerPrefs.GetInt("myCoins", 0) >= int.Parse(replayPriceLabel.text)) {
            publicVars.addCoins(-int.Parse(replayPriceLabel.text));
            replayLane();
        }else
            myPurchaseScreen.SendMessage("activateMe", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Only acts while paused, so repeated calls are ignored. A round above 4 returns to lane
    /// selection instead of resuming play.
    /// </summary>
    public void disableMe() {
        if (!publicVars.isPaused) return;

        GameObject.Find("VisualTapSDK_MANAGER").SendMessage("setInputEnabled", true, SendMessageOptions.DontRequireReceiver);

        if (publicVars.round > 4)
            StartCoroutine(backToLaneSelect());
        else {
            gameObject.SendMessage("blendOut", SendMessageOptions.DontRequireReceiver);
            if (myBG != null) myBG.SendMessage("blendOut", SendMessageOptions.DontRequireReceiver);

            gameObject.SetActive(false);

            publicVars.isPaused = false;
            bannerAdManager.allowBanners = false;
        }
	}
    
	/// <summary>
	/// The flags are checked in a fixed order, so the next player takes precedence over the next
	/// round, then the game end, then a restored session. With no flag set the panel just closes
	/// and play resumes.
	/// </summary>
	public void continuePressed() {
        GameObject.Find("VisualTapSDK_MANAGER").SendMessage("setInputEnabled", true, SendMessageOptions.DontRequireReceiver);

        if (isNextPlayer) {
            wasLoaded = false;
            publicVars.lastPlayer++;
            playLane();
        }else
        if (isNextRound) {
            wasLoaded = false;
            publicVars.round++;
            playLane();
        }else 
        if (isLevelSelectLane) {
            wasLoaded = false;
            StartCoroutine(finishGame());
        }else 
        if (wasLoaded) { 
            wasLoaded = false;
            playLane();
        }else 
        if (!isLevelSelectLane)
            disableMe();
	}

    /// <summary>
    /// Resets the round, reinitialises the playground behind a one-second blend, and hands control
    /// back to the start panel.
    /// </summary>
    public IEnumerator backToLaneSelect() {
        publicVars.round = 0;

        GameObject.Find("VisualTapSDK_MANAGER").SendMessage("setInputEnabled", true, SendMessageOptions.DontRequireReceiver);

        playground.SendMessage("initGame", SendMessageOptions.DontRequireReceiver);
        myBlend.SendMessage("blendIn", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.0f);
        myBlend.SendMessage("blendOut", SendMessageOptions.DontRequireReceiver);

        myStartPanel.SetActive(true);
        myStartPanel.SendMessage("activateMe", SendMessageOptions.DontRequireReceiver);

        publicVars.inGame = false;
        wasLoaded = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Records the current scene as previousScene before switching to the final ceremony scene.
    /// </summary>
    public IEnumerator finishGame() {
        GameObject.Find("VisualTapSDK_MANAGER").SendMessage("setInputEnabled", true, SendMessageOptions.DontRequireReceiver);

        myBlend.SendMessage("blendIn", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.0f);


        publicVars.previousScene = publicVars.myNextScene;
        publicVars.myNextScene = "Bowling_Final_Ceremony";
        Application.LoadLevel("Bowling_Final_Ceremony");
	}
    #endregion

	#region OTHER FUNCTIONS
    /// <summary>
    /// disableMe runs first while isPaused is still true, so it can close the panel; the flags are
    /// then set again directly.
    /// </summary>
    public void playLane() {
        disableMe();

        publicVars.inGame = true;
        publicVars.isPaused = false;

        // Assumes myName holds at least four entries, one for each possible player slot.
        for (int i = 0; i < 4; i++)
            myName[i].SetActive(false);

        // In multiplayer games only the current player's label is shown. It uses that player's
        // monster name from PlayerPrefs, or "CRAZY MONSTER" if none is saved.
        if (publicVars.playerNum > 1) {
            myName[publicVars.lastPlayer].SetActive(true);
            myName[publicVars.lastPlayer].SendMessage("SetName", PlayerPrefs.GetString("monster_" + PlayerPrefs.GetInt(publicVars.lastPlayer + "MonsterID", 0) + "_name", "CRAZY MONSTER"), SendMessageOptions.DontRequireReceiver);
        }

        PlayerPrefs.SetInt("timesPlayed", PlayerPrefs.GetInt("timesPlayed", 0) + 1);
        PlayerPrefs.Save();

        achievementManager.checkforTimesPlayed();

        // The playground receives the current zero-based round index to start that lane.
        playground.SendMessage("startGame", publicVars.round, SendMessageOptions.DontRequireReceiver);
	}

    /// <summary>
    /// Restarts the current round for the same player without changing round, player or name
    /// labels. The times-played count still rises.
    /// </summary>
    public void replayLane() {
        disableMe();

        PlayerPrefs.SetInt("timesPlayed", PlayerPrefs.GetInt("timesPlayed", 0) + 1);
        PlayerPrefs.Save();

        publicVars.isPaused = false;

        achievementManager.checkforTimesPlayed();

        playground.SendMessage("startGame", publicVars.round, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Replaces the score array with five zeros and clears every round display.
    /// </summary>
    public void resetPoints() {
        rdPoints = new int[5];
        foreach (GameObject o in rdObjects) o.SendMessage("setPoints", 0, SendMessageOptions.DontRequireReceiver);
    }
	#endregion
}
