/*
 * Runs one arcade run: it picks the player ball by theme, builds a column of hurdles under
 * hurdlesParent and moves the ball sideways under a held pointer. It also drives score, speed
 * ramp, coins, power-ups, bonus paths, pause/resume and game over. Spawning reads the flags
 * isCoin, isPower and isBonusPath, which Invoke timers and coroutines set and clear. The speed
 * lives in the static Constant.SPEED_COUNT. OnEnable resets state before Start runs, and startGame
 * must run before any hurdle exists. Most timers are self-restarting coroutines started by name,
 * so pauseGame and gameOver can halt them with StopCoroutine(string) and CancelInvoke.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook;

public class GameManagerScript : MonoBehaviour {
	/// <summary>
	/// Set in OnEnable, so it points at whichever manager was enabled last.
	/// </summary>
	public static GameManagerScript instance;
	public Hurdle_Script[] hurdlePrefabs;
	public GameObject[] coins;
	public GameObject[] powers;
	public Transform player;

	/*UI Variable*/
	public tk2dTextMesh Score, resumeCounter, stars, powerTimer, scoreDisplay;
	public GameObject pauseButton, scoreBar, scoreBarCoin;
	public MoveBGPattern BG1, BG2;

	/*Game Status variables*/
	public bool isGameStarted;
	internal bool isSlow, isGamePaused, isBonusPath, isGameOver, isUnbreakable, isShrink, isCoinMagnet;

	/// <summary>
	/// distance is the vertical gap between consecutive hurdles; timerCounter counts score ticks
	/// for the speed ramp; scoreDigit is the live score.
	/// </summary>
	private int distance = 9, currentHurdle, lastGeneratedHurdle, timerCounter, scoreDigit, hurdlesPrefabsLength;
	private Vector3 translateTarget;
	private bool moving, isPower, isCoin, isTransition, isSaveMeShown;
	/// <summary>
	/// divider sets the score tick interval to 1/divider seconds and grows in manageSpeed, so ticks
	/// come faster as the run goes on.
	/// </summary>
	internal float divider = 10, speedCount = 10;
	/// <summary>
	/// Every spawned hurdle is appended here, so the last element is the topmost one and anchors
	/// the next spawn and the bonus path.
	/// </summary>
	public List<Hurdle_Script> allHurdles = new List<Hurdle_Script>();

	/// <summary>
	/// gameTimer counts whole unpaused seconds; bonusCoinGenreationTime records when the next bonus
	/// path is due on that clock.
	/// </summary>
	private int bonusCoinGenreationTime, gameTimer;
	/// <summary>
	/// Static, so the ad rotation carries over from one run to the next.
	/// </summary>
	public static int adCounter = 0;
	public GameObject helpForSwipeContent;

    #region Themes

    public GameObject woodBall;
    public GameObject glassBall;
    public GameObject stoneBall;
    public GameObject metalBall;
    public GameObject diamondBall;

    #endregion

    public GameObject highScorePrefab;
    public Transform hurdlesParent;
    public Texture2D promotionalImage;
    /// <summary>
    /// Static but reset in setInitialValues, so the high-score banner appears at most once per run.
    /// </summary>
    private static bool isHighScoreDisplayed;

	/// <summary>
	/// Caches the prefab count that getId uses for its random range, and hands the promotional
	/// image to DataManager after OnEnable has cleared it.
	/// </summary>
	void Start () {
		hurdlesPrefabsLength = hurdlePrefabs.Length;
		helpForSwipeContent.SetActive(true);
        SetBallAsPerTheme();
        DataManager.image = promotionalImage;
	}

    /// <summary>
    /// Reads the theme before Start calls SetBallAsPerTheme, and puts the speed back to the base
    /// -0.15 that setPowerAsChild compares against.
    /// </summary>
    void OnEnable()
    {
        Constant.theme = DataManager.getCurrentTheme();
        Constant.SPEED_COUNT = -0.15f; 
        instance = this;
        DataManager.image = null;
        setInitialValues();
    }

    /// <summary>
    /// Themes 1 to 5 each activate their own ball; any other value leaves player as assigned in the
    /// inspector.
    /// </summary>
    void SetBallAsPerTheme()
    {
        if (Constant.theme == 1)
        {
            player = woodBall.transform;
            woodBall.SetActive(true);
        }
        else if (Constant.theme == 2)
        {
            player = glassBall.transform;
            glassBall.SetActive(true);
        }
        else if (Constant.theme == 3)
        {
            player = stoneBall.transform;
            stoneBall.SetActive(true);
        }
        else if (Constant.theme == 4)
        {
            player = metalBall.transform;
            metalBall.SetActive(true);
        }
        else if (Constant.theme == 5)
        {
            player = diamondBall.transform;
            diamondBall.SetActive(true);
        }
    }

	/// <summary>
	/// isCoin starts true so the first spawned hurdle gets a coin; isPower stays false until the
	/// setPower Invoke fires.
	/// </summary>
	void setInitialValues()
    {
		Score.gameObject.SetActive(true);
		scoreBar.SetActive(true);
		scoreBarCoin.SetActive(true);
		resumeCounter.gameObject.SetActive(false);
		stars.text = "0";
		scoreDigit = timerCounter = gameTimer = 0;
		isHighScoreDisplayed = false;
		isGameStarted = isGameOver = isSlow = isPower = isTransition = isBonusPath = false;
		isCoin = true;
		scoreBar.GetComponent<SpriteRenderer>().sprite = DataManager.getTransformAccordingToTheme(scoreBar);
	}

	/// <summary>
	/// Hides the banner ad, then returns early while isTransition is set; otherwise it spawns
	/// hurdles, starts scoring and arms the bonus path and power timers.
	/// </summary>
	public void startGame()
    {
        GameObject.FindGameObjectWithTag("AdsController").GetComponent<RevMobAdManager>().HideRevmobBanner();
        LogManager.DebugMessage("Game Start");
		if (isTransition)
        {
			return;
        }

        Score.gameObject.transform.position += new Vector3(0,10,-2);
		initializeHurdles();
		initializeScore();
		Score.gameObject.SetActive(false);
		helpForSwipeContent.SetActive(false);
		scoreDisplay.text = "0";
		isGameStarted = true;
		pauseButton.SetActive(true);
		invokeBonusPath();
		// Random.Range with ints excludes the upper bound, so the first power becomes available 20
		// to 29 seconds in.
		Invoke("setPower", UnityEngine.Random.Range(20, 30));
	}

	#region Show Hurdles
	/// <summary>
	/// Places five hurdles at y = 14, 23, 32, 41 and 50. It is also invoked two seconds after a
	/// bonus path ends, to rebuild the column.
	/// </summary>
	public void initializeHurdles()
    {
		for (int i = 0; i < 5; i++)
        {
			setInitialeHurdle(14 + (i * distance));
        }
	}

	/// <summary>
	/// Prefabs are chosen with repeats allowed, and placed at z -3 rather than the -1 used by
	/// resetHurdle.
	/// </summary>
	void setInitialeHurdle(int yPos)
    {
		Hurdle_Script hurdle = (Hurdle_Script)Instantiate(hurdlePrefabs[UnityEngine.Random.Range(0, hurdlePrefabs.Length)], new Vector3(0, yPos, -3), Quaternion.identity);
		allHurdles.Add(hurdle);
		hurdle.transform.parent = hurdlesParent;
	}

	/// <summary>
	/// Adds one hurdle on top of the column. Nothing spawns during a bonus path. A negative getId
	/// result makes it call itself again until a non-negative id comes back.
	/// </summary>
	public void resetHurdle()
    {
		if (isBonusPath)
        {
			return;
        }

		int id = getId();
		if (id < 0)
        {
			resetHurdle();
		}
        else 
        {
			// Needs at least two prefabs, otherwise this loop can never pick an index other than
			// lastGeneratedHurdle.
			do
            {
				currentHurdle = UnityEngine.Random.Range(0, hurdlePrefabs.Length);
			}
            while(currentHurdle == lastGeneratedHurdle);//this will not allowed to generate consicutive same hurdle
			lastGeneratedHurdle = currentHurdle;

			// The new y is the topmost hurdle's y plus 9. For example, a top at 50 gives 59,
			// whichever hurdle was removed.
			Hurdle_Script hurdle = (Hurdle_Script)Instantiate(hurdlePrefabs[currentHurdle], new Vector3(0, allHurdles[allHurdles.Count - 1].transform.position.y + distance, -1), Quaternion.identity);
			allHurdles.Add(hurdle);
			hurdle.transform.parent = hurdlesParent;
			// Each flag is consumed by the call that uses it: a coin clears isCoin and re-arms it
			// 1 to 3 seconds later, so fast spawns do not all get coins.
			if (isCoin)
            {
				setCoinAsChild(hurdle);
            }

			if (isPower)
            {
				setPowerAsChild(hurdle);
            }
		}
	}

	/// <summary>
	/// Puts a coin 5 units above the hurdle at x 0, choosing the prefab by hurdleId. The exact ids
	/// must be tested before the ranges: 5 and 7 give index 3, 14 and 15 give 4, and 4, 6 or ids
	/// above 15 give 1. Id 12 gives 2 and everything else gives 0.
	/// </summary>
	public void setCoinAsChild(Hurdle_Script hurdle)
    {
		Vector3 position = hurdle.transform.position;
		position.y += 5;
		position.x = 0;

		int coinIndex = 0;
		if (hurdle.hurdleId == 5 || hurdle.hurdleId == 7)
        {
			coinIndex = 3;
        }
        else if (hurdle.hurdleId == 14 || hurdle.hurdleId == 15)
        {
			coinIndex = 4;
        }
        else if ((hurdle.hurdleId > 3 && hurdle.hurdleId < 8) || hurdle.hurdleId > 13)
        {
			coinIndex = 1;
        }
        else if (hurdle.hurdleId == 12)
        {
			coinIndex = 2;
        }

        GameObject c = (GameObject)Instantiate(coins[coinIndex], position, Quaternion.identity);
        c.transform.name = "coin";
        c.transform.parent = hurdle.transform;
        hurdle.coin = c;
		hurdle.resetCoinPosition();
		isCoin = false;

		Invoke("setCoin", UnityEngine.Random.Range(1, 4));
	}

    /// <summary>
    /// Does nothing while any power is active. isPower then stays true, so the next spawned hurdle
    /// tries again.
    /// </summary>
    public void setPowerAsChild(Hurdle_Script hurdle)
    {
		if (!isUnbreakable && !isShrink && !isCoinMagnet)
        {
			isPower = false;
			Vector3 position = hurdle.transform.position;
			// x is a whole number from -5 to 5: a magnitude of 0 to 5 with a random sign.
			position.x = UnityEngine.Random.Range(0, 6) * (UnityEngine.Random.Range(1, 3) == 1 ? 1 : -1);

			// The last power prefab is left out until manageSpeed has pushed the speed below
			// -0.15. With four powers that means index 0 to 2 at first and 0 to 3 later.
			int powerIndex = UnityEngine.Random.Range(0, powers.Length - (Constant.SPEED_COUNT < -0.15f ? 0 : 1));

			GameObject p = (GameObject)Instantiate(powers[powerIndex], position, Quaternion.identity);
			p.transform.name = "power";
			p.transform.parent = hurdle.transform;
			hurdle.power = p;
			hurdle.resetPowerPosition();
			// The next power is due 5 to 19 seconds after this one's duration. A duration of 10
			// gives 15 to 29 seconds; indexes above 3 count as duration 0.
			Invoke("setPower", UnityEngine.Random.Range(getPowerLimit(powerIndex) + 5, getPowerLimit(powerIndex) + 20));
		}
	}

	/// <summary>
	/// Draws from 0 to hurdlesPrefabsLength inclusive. It returns -1 when the draw hits a prefab
	/// whose GameObject is active, and the draw itself otherwise. A draw equal to the length never
	/// matches, so it is always returned.
	/// </summary>
	public int getId()
    {
		int id = UnityEngine.Random.Range(0, hurdlesPrefabsLength + 1);
		for (int i = 0; i < hurdlePrefabs.Length; i++)
        {
			Hurdle_Script hurdle = hurdlePrefabs[i];
			if (hurdle.gameObject.activeSelf && i == id)
            {
				return -1;
            }
		}
		return id;
	}

	void setPower()
    {
		isPower = true;
	}

	void setCoin()
    {
		isCoin = true;
	}

	/// <summary>
	/// Schedules a bonus path 50 to 99 seconds ahead and stores that due time on the gameTimer
	/// clock.
	/// </summary>
	void invokeBonusPath()
    {
		bonusCoinGenreationTime = UnityEngine.Random.Range(50, 100);
		Invoke("setBonusPath", bonusCoinGenreationTime);
		bonusCoinGenreationTime += gameTimer;	
	}

	/// <summary>
	/// Rescheduling here makes bonus paths repeat for the whole run until pauseGame or gameOver
	/// cancels the Invoke.
	/// </summary>
	void setBonusPath()
    {
		// Blocks hurdle spawning for the ten seconds of the bonus path, which is laid out from the
		// topmost hurdle's position.
		isBonusPath = true;
		StartCoroutine(setBonusPathTimer(10));
		BonusPathController.instance.setBonusPath(allHurdles[allHurdles.Count - 1].transform.position);
		invokeBonusPath();
	}
	#endregion

	#region Player Move
    /// <summary>
    /// Holding the pointer only starts movement once a run has started, while releasing it always
    /// stops movement. The ball snaps straight to the clamped pointer x and keeps its own y and z.
    /// </summary>
    void Update()
    {
        if (isGameStarted && Input.GetMouseButtonDown(0))
        {
            moving = true;
        }

        else if (Input.GetMouseButtonUp(0))
        {
            moving = false;
        }

        if (moving)
        {
            Vector3 _clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Only touches below the ball steer it. The target is clamped to
            // ±LEFT_RIGHT_BORDER_POSITION before the pause check, so nothing moves while paused or
            // after game over.
            if (_clickPos.y < player.transform.position.y)
            {
                translateTarget.x = _clickPos.x;

                if (translateTarget.x < -1 * Constant.LEFT_RIGHT_BORDER_POSITION)
                {
                    translateTarget.x = -1 * Constant.LEFT_RIGHT_BORDER_POSITION;
                }
                else if (translateTarget.x > Constant.LEFT_RIGHT_BORDER_POSITION)
                {
                    translateTarget.x = Constant.LEFT_RIGHT_BORDER_POSITION;
                }

                if (isGamePaused || isGameOver)
                    return;

                translateTarget.y = player.transform.position.y;
                translateTarget.z = player.transform.position.z;
                player.transform.position = translateTarget;
            }
        }
    }
	#endregion

	#region Resume Game
	/// <summary>
	/// The pause button is disabled during the 3-2-1 countdown so it cannot be pressed again. The
	/// counter and the fade flag are reset before both coroutines start.
	/// </summary>
	public void startCoroutinetoResumeGame()
    {
		pauseButton.GetComponent<tk2dButton>().enabled = false;
		resumeCounter.gameObject.SetActive(true);
		resumeCounter.text = "3";
		counter = 3;
		isFadeOutOver = false;
		StartCoroutine("startResumeCounter");
		StartCoroutine(StartFadeOut());
	}

	/// <summary>
	/// Restores the original speed and restarts the score, game clock and bonus path timers. The
	/// next power is scheduled 5 to 24 seconds past the number shown on powerTimer, which int.Parse
	/// requires to be an integer.
	/// </summary>
	public void resumeGame()
    {
		Constant.SPEED_COUNT = Constant.orignalSpeed;
		resumeCounter.gameObject.SetActive(false);
		isGamePaused = false;
		StartCoroutine("incrementSeconds");
		StartCoroutine("setGameTimer");
		invokeBonusPath();
		Invoke("setPower", UnityEngine.Random.Range(int.Parse(powerTimer.text) + 5, int.Parse(powerTimer.text) + 25));
	}
	#endregion

	#region CoRoutines
	/// <summary>
	/// t grows by 20·deltaTime each frame and feeds Lerp from the current position, so the ball
	/// reaches the target in about 0.05 seconds.
	/// </summary>
	IEnumerator MoveAtPosition()
    {
		float i = 0.0f;
		float rate = 20.0f;
		translateTarget.y = player.transform.position.y;
		translateTarget.z = player.transform.position.z;
		print("How Much");
		while (i < 1.0)
        {
			print("" + i);
			i += rate * Time.deltaTime;
			player.transform.position = Vector3.Lerp(player.transform.position, translateTarget, i);
			yield return 0;
		}
	}

	void initializeScore()
    {
		scoreDigit = 0;
		StartCoroutine("incrementSeconds");
		StartCoroutine("setGameTimer");
	}

	/// <summary>
	/// One point every 1/divider seconds; at divider 10 that is ten points a second. The next tick
	/// is started by name so that StopCoroutine("incrementSeconds") ends the chain.
	/// </summary>
	IEnumerator incrementSeconds()
    {
		yield return new WaitForSeconds(1 / divider);
		scoreDigit++;
		timerCounter++;

		scoreDisplay.text = "" + scoreDigit;
		manageSpeed();
		StartCoroutine("incrementSeconds");

        //To Check for achievement and high score
        if (!isHighScoreDisplayed && scoreDigit > 100)
            CheckForHighScore();
        CheckScoreAchievements();
	}

    /// <summary>
    /// Spawns the banner at (0,15,0) the first time the run beats the stored high score, once the
    /// score is above 100.
    /// </summary>
    void CheckForHighScore()
    {
        if (scoreDigit > DataManager.getArcadeModeHighScore())
        {
            isHighScoreDisplayed = true;
           Instantiate(highScorePrefab,new Vector3(0,15,0),Quaternion.identity);
        }
    }

    /// <summary>
    /// Removes the given object after seven seconds.
    /// </summary>
    IEnumerator DestroyHighScore(GameObject highScore)
    {
        yield return new WaitForSeconds(7);
        Destroy(highScore);
    }

    /// <summary>
    /// Runs on every score tick, using the current theme from DataManager.
    /// </summary>
    void CheckScoreAchievements()
    {
        switch (DataManager.getCurrentTheme())
        {
            case 1: Theme_1_Achievements(); break;
            case 2: Theme_2_Achievements(); break;
            case 3: Theme_3_Achievements(); break;
            case 4: Theme_4_Achievements(); break;
            case 5: Theme_5_Achievements(); break;
        }
    }

    #region Theme's Achievements
    /// <summary>
    /// Theme n uses achievement slots 5(n−1) to 5(n−1)+4 for scores of 500, 2000, 5000, 10000 and
    /// 15000. A slot is checked only while its PlayerPrefs value, which defaults to 0, still equals
    /// Unachieved.
    /// </summary>
    void Theme_1_Achievements()
    {
        if (scoreDigit >= 15000 && PlayerPrefs.GetInt(AchievementsManager.achievements[4], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(4);
        }
        if (scoreDigit >= 10000 && PlayerPrefs.GetInt(AchievementsManager.achievements[3], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(3);
        }
        if (scoreDigit >= 5000 && PlayerPrefs.GetInt(AchievementsManager.achievements[2], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(2);
        }
        if (scoreDigit >= 2000 && PlayerPrefs.GetInt(AchievementsManager.achievements[1], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(1);
        }
        if (scoreDigit >= 500 && PlayerPrefs.GetInt(AchievementsManager.achievements[0], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(0);
        }
    }

    /// <summary>
    /// Theme 2 uses slots 5 to 9.
    /// </summary>
    void Theme_2_Achievements()
    {
        if (scoreDigit >= 15000 && PlayerPrefs.GetInt(AchievementsManager.achievements[9], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(9);
        }
        if (scoreDigit >= 10000 && PlayerPrefs.GetInt(AchievementsManager.achievements[8], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(8);
        }
        if (scoreDigit >= 5000 && PlayerPrefs.GetInt(AchievementsManager.achievements[7], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(7);
        }
        if (scoreDigit >= 2000 && PlayerPrefs.GetInt(AchievementsManager.achievements[6], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(6);
        }
        if (scoreDigit >= 500 && PlayerPrefs.GetInt(AchievementsManager.achievements[5], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(5);
        }
    }

    /// <summary>
    /// Theme 3 uses slots 10 to 14.
    /// </summary>
    void Theme_3_Achievements()
    {
        if (scoreDigit >= 15000 && PlayerPrefs.GetInt(AchievementsManager.achievements[14], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(14);
        }
        if (scoreDigit >= 10000 && PlayerPrefs.GetInt(AchievementsManager.achievements[13], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(13);
        }
        if (scoreDigit >= 5000 && PlayerPrefs.GetInt(AchievementsManager.achievements[12], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(12);
        }
        if (scoreDigit >= 2000 && PlayerPrefs.GetInt(AchievementsManager.achievements[11], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(11);
        }
        if (scoreDigit >= 500 && PlayerPrefs.GetInt(AchievementsManager.achievements[10], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(10);
        }
    }

    /// <summary>
    /// Theme 4 uses slots 15 to 19.
    /// </summary>
    void Theme_4_Achievements()
    {
        if (scoreDigit >= 15000 && PlayerPrefs.GetInt(AchievementsManager.achievements[19], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(19);
        }
        if (scoreDigit >= 10000 && PlayerPrefs.GetInt(AchievementsManager.achievements[18], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(18);
        }
        if (scoreDigit >= 5000 && PlayerPrefs.GetInt(AchievementsManager.achievements[17], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(17);
        }
        if (scoreDigit >= 2000 && PlayerPrefs.GetInt(AchievementsManager.achievements[16], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(16);
        }
        if (scoreDigit >= 500 && PlayerPrefs.GetInt(AchievementsManager.achievements[15], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(15);
        }
    }

    /// <summary>
    /// Theme 5 uses slots 20 to 24.
    /// </summary>
    void Theme_5_Achievements()
    {
        if (scoreDigit >= 15000 && PlayerPrefs.GetInt(AchievementsManager.achievements[24], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(24);
        }
        if (scoreDigit >= 10000 && PlayerPrefs.GetInt(AchievementsManager.achievements[23], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(23);
        }
        if (scoreDigit >= 5000 && PlayerPrefs.GetInt(AchievementsManager.achievements[22], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(22);
        }
        if (scoreDigit >= 2000 && PlayerPrefs.GetInt(AchievementsManager.achievements[21], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(21);
        }
        if (scoreDigit >= 500 && PlayerPrefs.GetInt(AchievementsManager.achievements[20], 0) == (int)AchievementsState.Unachieved)
        {
            AchievementUtility.CheckForAchievementCompletion(20);
        }
    }
    #endregion

    /// <summary>
    /// Speed stays put for the first 300 ticks, then drops toward -0.25 up to tick 500 and toward
    /// -0.32 after that. Each step subtracts 0.025/divider and adds 1/divider to divider. At
    /// divider 10 the speed falls by 0.0025 and divider becomes 10.1, so later steps shrink while
    /// score ticks speed up.
    /// </summary>
    public void manageSpeed()
    {
        if (isSlow || isGameOver)
        {
            return;
        }

		if (timerCounter > 300 && timerCounter <= 500)
        {
			if (Constant.SPEED_COUNT > -0.25f)
            {
                Constant.SPEED_COUNT -= (0.025f / divider);              
                divider += (1/divider);
            }
        }

        else if (timerCounter > 500)
        {
            if (Constant.SPEED_COUNT > -0.32f)
            {
                Constant.SPEED_COUNT -= (0.025f / divider);                
                divider += (1/divider);
            }
        }
	}
	#endregion

	#region Pause
	/// <summary>
	/// The isGameOver guard makes repeat calls do nothing. It saves the score and the stars parsed
	/// from their label, and marks the game as played only above 100 points. Then it resets the
	/// speed, clears every power flag and stops the timers. Ads follow 0.4 seconds later, and the
	/// score goes to the leaderboard through Unity's Social API.
	/// </summary>
	public void gameOver()
    {
		if (isGameOver)
        {
			return;
        }
        
		scoreBar.SetActive(false);
		scoreBarCoin.SetActive(false);
		powerTimer.gameObject.SetActive(false);
		DataManager.updateArcadeModeScore(scoreDigit);
		DataManager.updateBallsStar(int.Parse(stars.text));
        if (scoreDigit > 100)
            DataManager.SetGameAsPlayed();
		GUIManagerScript.instance.showGameOverPanel();
		isGameOver = true;
		isGamePaused = false;
		Constant.SPEED_COUNT = Constant.orignalSpeed;
		player.gameObject.SetActive(false);
		isUnbreakable = isSlow = isShrink = isCoinMagnet = false;
		StopCoroutine("incrementSeconds");
		StopCoroutine("setTimer");
		StopCoroutine("setGameTimer");
		CancelInvoke("setPower");
		CancelInvoke("setBonusPath");
			
		Invoke("DisplayAds", 0.4f);
        Social.ReportScore(scoreDigit, GPGServiceController._leaderboardID, (bool success) => {
			LogManager.DebugMessage("Post Score on Leaderboard  : "+success);
		});
    }

    /// <summary>
    /// Rotates through the ad networks: 0 shows a RevMob banner and interstitial, 1 a RevMob banner
    /// and a Chartboost interstitial, and 2 an AdColony video. The counter then advances.
    /// </summary>
    void DisplayAds()
    {
        adCounter = adCounter % 3;
        if (adCounter == 2)
        {
            //If AdColony Counter time comes Show AdColony
            LogManager.DebugMessage("AdColony Counter : " + adCounter);
            AdColony.ShowVideoAd("YOUR_ADCOLONY_ZONE_ID");
        }
        else if (adCounter == 0)
        {
            LogManager.DebugMessage("Revmob Counter : " + adCounter);
            GameObject.FindGameObjectWithTag("AdsController").GetComponent<RevMobAdManager>().ShowRevmobBanner();
            GameObject.FindGameObjectWithTag("AdsController").GetComponent<RevMobAdManager>().ShowRevmobInterstitials();
        }
        else if (adCounter == 1)
        {
			LogManager.DebugMessage("ChartBoost Counter : " + adCounter);
            GameObject.FindGameObjectWithTag("AdsController").GetComponent<RevMobAdManager>().ShowRevmobBanner();
			GameObject.FindGameObjectWithTag("AdsController").GetComponent<ChartBoostAdManager>().ShowChartBoostInterstitials();
        }
        adCounter++;
    }

	/// <summary>
	/// Leaves the speed unchanged; isGamePaused freezes the ball in Update and the power countdown
	/// in setTimer.
	/// </summary>
	public void pauseGame()
    {
		StopCoroutine("incrementSeconds");
		StopCoroutine("setGameTimer");
		StopCoroutine("setBonusPathTimer");
		CancelInvoke("setPower");
		CancelInvoke("setBonusPath");
		isGamePaused = true;
	} 
	#endregion

	#region PowerUP functions
	/// <summary>
	/// Each star adds one to the stars label and three to the score.
	/// </summary>
	public void setStars()
    {
		stars.text = "" + (int.Parse(stars.text) + 1);
		scoreDigit = scoreDigit + (3);
	}

	/// <summary>
	/// isSlow stops manageSpeed from changing the speed while the slow power is active.
	/// </summary>
	public void setSlowSpeed()
    {
		isSlow = true;
		Constant.SPEED_COUNT = -0.15f;
	}

	public void resetSpeed(float _speed)
    {
		isSlow = false;
		StartCoroutine(resetOrignalSpeed(_speed));
	}
	#endregion

	#region Power Timer

	public void setPowerTimer(int seconds, string message)
    {
    	StartCoroutine(scaleUpPowerMessageText(message));
	}

	/// <summary>
	/// Maps a power prefab index to its duration from DataManager: 0 unbreakable, 1 shrink, 2
	/// magnet, 3 slow; any other index gives 0.
	/// </summary>
	int getPowerLimit(int id)
    {
		switch (id)
        {
			case 0:
			{
				return DataManager.getUnbreackTime();
            }
			
			case 1:
			{
				return DataManager.getShrinkTime();
            }
			
			case 2:
			{
				return DataManager.GetMagnetTime();
            }
			
			case 3:
			{
				return DataManager.getSlowTime();
            }
        }
		return 0;
	}

	/// <summary>
	/// Counts down once per second and shows the remaining seconds. While paused it keeps polling
	/// without counting, and it stops at zero or on game over. For example, 3 shows 2, 1 and then
	/// 0.
	/// </summary>
	IEnumerator setTimer(int seconds)
    {
		yield return new WaitForSeconds(1);
		
		if (!isGamePaused)
        {
			seconds--;
			powerTimer.text = "" + seconds;	
		}

		if (seconds > 0 && !isGameOver)
        {
			StartCoroutine(setTimer(seconds));
        }
	}

	
	/// <summary>
	/// Counts down without checking for pause. When it reaches zero during a bonus path, it clears
	/// the flag and rebuilds the five starting hurdles two seconds later.
	/// </summary>
	IEnumerator setBonusPathTimer(int seconds)
    {
		yield return new WaitForSeconds(1);
		seconds--;
	
		if (seconds > 0)
        {
			StartCoroutine(setBonusPathTimer(seconds));
        }

        else if (isBonusPath)
        {
            isBonusPath = false;
            Invoke("initializeHurdles", 2);
        }
	}

	IEnumerator setTexture()
    {
		yield return new WaitForEndOfFrame();
	}
    #endregion

	#region Resume Counter
	/// <summary>
	/// isFadeOutOver ends the StartFadeOut chain, counter holds the countdown value, and alphaValue
	/// is the label's fading alpha.
	/// </summary>
	private bool isFadeOutOver = false;
	int counter;
	float alphaValue = 1.0f;

	/// <summary>
	/// Starting from 3, it plays a sound and shows 2, 1 and GO! a second apart. After one more
	/// second it resumes, so the countdown takes about four seconds. The alpha goes back to 1 at
	/// each step so every number fades on its own.
	/// </summary>
	IEnumerator startResumeCounter()
    {
		alphaValue = 1;
		if (counter > 0)
        {
			SoundManager.instance.PlayReadyToGoSound();
        }
		yield return new WaitForSeconds(1);
		if (counter > 0)
        {
			counter--;
			if (counter == 0)
            {
				resumeCounter.text = "GO!";
            }
            else
            {
				resumeCounter.text = "" + counter;
            }
			StartCoroutine("startResumeCounter");	
		}
        else
        {
            resumeGame();
			isFadeOutOver = true;
			pauseButton.GetComponent<tk2dButton>().enabled = true;

            Invoke("SetPlayerTriggerFalse", 0.5f);
		}
	}

    void SetPlayerTriggerFalse()
    {
        OwnPlayer.instance.GetComponent<CircleCollider2D>().isTrigger = false;
    }

	/// <summary>
	/// Lowers the label's alpha by 0.03 every 0.0225 seconds, about 0.75 seconds from 1 to 0, until
	/// the countdown sets isFadeOutOver.
	/// </summary>
	IEnumerator StartFadeOut()
    {
		yield return new WaitForSeconds(0.0225f);

		alphaValue -= 0.03f;
		resumeCounter.color = new Color(resumeCounter.color.r, resumeCounter.color.g, resumeCounter.color.b, alphaValue);
        if (!isFadeOutOver)
        {
			StartCoroutine(StartFadeOut());
        }
	}

	/// <summary>
	/// Lowers the speed by 0.01 every half second until it passes the target, so going from -0.15
	/// to -0.20 takes about five steps. On game over it sets the speed to 0 and stops.
	/// </summary>
	IEnumerator resetOrignalSpeed(float _Speed)
    {
		yield return new WaitForSeconds(0.5f);
		Constant.SPEED_COUNT -= 0.01f;
		if (isGameOver)
        {
			Constant.SPEED_COUNT = 0;
        }
		if (Constant.SPEED_COUNT > _Speed && !isGameOver)
        {
			StartCoroutine(resetOrignalSpeed(_Speed));
        }
	}

	/// <summary>
	/// Reuses the countdown label for the power message, scaling it from 1 to 3 over about two
	/// seconds while it fades. Afterwards it resets the scale to 2 and the alpha to 1, then hides
	/// the label.
	/// </summary>
	IEnumerator scaleUpPowerMessageText(string message)
    {
		resumeCounter.gameObject.SetActive(true);
		resumeCounter.text = "" + message;
		Color alpha = resumeCounter.GetComponent<tk2dTextMesh>().color;
		StartCoroutine(setColorAlphaOnPowerMessage(alpha));

		float i = 0.0f;
		Vector3 fromScale = new Vector3(1, 1, 1);
		Vector3 toScale = new Vector3(3, 3, 1);

		while (i < 1.0)
        {
			i += 0.5f * Time.deltaTime;
			resumeCounter.gameObject.transform.localScale = Vector3.Lerp(fromScale, toScale, i);
			yield return 0;
		}
		resumeCounter.gameObject.transform.localScale = new Vector3(2, 2, 1);
		alpha.a = 1;
		resumeCounter.GetComponent<tk2dTextMesh>().color = alpha;
		resumeCounter.gameObject.SetActive(false);
	}

	/// <summary>
	/// Color is a struct, so each step works on its own copy, lowering alpha by 0.1 every 0.1
	/// seconds, about one second from full to clear.
	/// </summary>
	IEnumerator setColorAlphaOnPowerMessage(Color alpha)
    {
		yield return new WaitForSeconds(0.1f);
		alpha.a -= 0.1f;
		resumeCounter.GetComponent<tk2dTextMesh>().color = alpha;
		if (alpha.a > 0)
        {
			StartCoroutine(setColorAlphaOnPowerMessage(alpha));
        }
	}

	/// <summary>
	/// Adds one to gameTimer each second while running, the clock that invokeBonusPath measures
	/// against.
	/// </summary>
	IEnumerator setGameTimer()
    {
		yield return new WaitForSeconds(1);
		gameTimer++;
		StartCoroutine("setGameTimer");
	}

	public bool IsSaveMeShown
	{
		get
		{
			return isSaveMeShown;
		}
		set
		{
			isSaveMeShown = value;
		}
	}
	#endregion
}
