/*
 * Drives the player ball: it spins on each unpaused frame, collects coins and power-ups through 2D
 * triggers, and runs the timed effect of each power-up. A power-up sets a flag or speed on the
 * game manager, shows the shared power timer, zeroes powerUpTimer and starts a countdown
 * coroutine. That coroutine restarts itself once per second until the counter reaches the
 * configured time, then clears the effect and vibrates if enabled. The static instance is set in
 * Start, so other objects can reach it only after that point. Enabling the object also preloads an
 * interstitial ad chosen by the game manager's ad counter.
 */
using UnityEngine;
using System.Collections;

public class OwnPlayer : MonoBehaviour
{
	/// <summary>
	/// Holds the OwnPlayer that ran Start most recently; other scripts reach the ball through it.
	/// </summary>
	public static OwnPlayer instance;
	public int playerId;
	public GameObject fireParticle;
	public GameObject trailRenderer;
	public GameObject timer;
	public GameObject coinParticle;
	
	bool isPower;
	/// <summary>
	/// Holds the speed saved before the slow power-up lowers it; resetOrignalSpeed reads it back.
	/// </summary>
	float orignalSpeed;
	internal bool isBreakOnce;
	
	Color ballOpacity;
	
	/// <summary>
	/// Counts seconds for whichever countdown is running; all four power-ups share this one field,
	/// and each pickup resets it to zero.
	/// </summary>
	int powerUpTimer;
	
	void Start()
	{
		instance = this;
		fireParticle.SetActive(false);
	
		trailRenderer.SetActive(false);
		GameManagerScript.instance.powerTimer.gameObject.SetActive(false);
		Input.multiTouchEnabled = false;
		// Gives a quarter turn about z at start, before Update adds rotation about x.
		transform.Rotate(new Vector3(0, 0, 90));
	}
	
	void OnEnable()
	{
		LoadAd();
	}
	
	void Update()
	{
		if (!GameManagerScript.instance.isGamePaused) {
			// The angle is applied per frame without frame-time scaling, so the spin rate follows
			// both game speed and frame rate; Abs keeps the spin in one direction whatever the
			// sign of the speed.
			transform.RotateAround(transform.position, Vector3.right, Mathf.Abs(Constant.SPEED_COUNT * 20));
		}
	}
	
	void LoadAd()
	{
		// Counter 0 loads a RevMob fullscreen ad and counter 1 caches a Chartboost interstitial;
		// other values load nothing.
		if (GameManagerScript.adCounter == 0) {
			LogManager.DebugMessage("Load Revmob Add Counter : " + GameManagerScript.adCounter);
			GameObject.FindGameObjectWithTag("AdsController").GetComponent<RevMobAdManager>().LoadRevmobInterstitials();
		} else if (GameManagerScript.adCounter == 1) {
			LogManager.DebugMessage(" Load ChartBoost Banner Counter : " + GameManagerScript.adCounter);
			GameObject.FindGameObjectWithTag("AdsController").GetComponent<ChartBoostAdManager>().CacheChartBoostInterstitials();
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.transform.CompareTag("Coin")) {
		
			GameManagerScript.instance.setStars();
			SoundManager.instance.PlayCoinSound();
			
			// Unity defers destruction to the end of the frame, so other.transform.position is
			// still readable below.
			Destroy(other.gameObject);
			
			// While the magnet is active, no burst is spawned for each coin.
			if (!GameManagerScript.instance.isCoinMagnet) {

				GameObject particle = Instantiate(coinParticle, other.transform.position, Quaternion.identity) as GameObject;
				StartCoroutine(StopCoinParticles(particle));
			}
			
			CheckForCoinsAchievements();
		}
		else if (other.transform.CompareTag("Power")) {
			
			if (DataManager.IsVibrateEnable()) {
				Handheld.Vibrate();
			}
			
			// Every power object must carry a PowerScript; an id outside 1 to 4 plays no effect,
			// but the object is still destroyed below.
			int powerId = other.transform.GetComponent<PowerScript>().powerId;
			
			if (powerId == 1) {
				
				SoundManager.instance.PlayUnbreakSound();
				GameManagerScript.instance.isUnbreakable = true;
				
				// Sets full emission for the fire effect; SetPlayerBreakable lowers and then stops
				// it near the end.
				fireParticle.particleEmitter.minEmission = 20;
				fireParticle.particleEmitter.maxEmission = 30;
				fireParticle.particleEmitter.emit = true;
				fireParticle.SetActive(true);
			
				trailRenderer.SetActive(true);
				
				GameManagerScript.instance.powerTimer.gameObject.SetActive(true);
				powerUpTimer = 0;
				StartCoroutine(SetPlayerBreakable());
			}
			else if (powerId == 2) {
			
				SoundManager.instance.PlayShrinkSound();
				GameManagerScript.instance.isShrink = true;
				// Shrinks toward half size from the current scale over about 0.2 seconds.
				StartCoroutine(scalePlayer(transform.localScale, new Vector3(0.5f, 0.5f, 0.5f)));
				
				GameManagerScript.instance.powerTimer.gameObject.SetActive(true);
				powerUpTimer = 0;
				StartCoroutine(unshrinkPlayer());
			}
			else if (powerId == 3) {

				SoundManager.instance.PlaySlowSound();
				
				// Saved before setSlowSpeed changes the speed.
				orignalSpeed = Constant.SPEED_COUNT;
				GameManagerScript.instance.powerTimer.gameObject.SetActive(true);
				GameManagerScript.instance.setSlowSpeed();
				powerUpTimer = 0;
				StartCoroutine(ResetOriginalSpeed());
			}
			else if (powerId == 4) {
				
				SoundManager.instance.PlayMagnetSound();
				
				GameManagerScript.instance.isCoinMagnet = true;
				GameManagerScript.instance.powerTimer.gameObject.SetActive(true);
				powerUpTimer = 0;
				StartCoroutine(SetCoinMagnetFalse());
			}
			
			Destroy(other.gameObject);
		}
	}
	
	/// <summary>
	/// Turns off emission 0.05 seconds after the burst spawns; the particle object itself is left
	/// in the scene.
	/// </summary>
	IEnumerator StopCoinParticles(GameObject particle) {
		yield return new WaitForSeconds(0.05f);
		particle.particleEmitter.emit = false;
	}
	
	/// <summary>
	/// Lowers alpha by 0.1 per step, each step about one frame apart, and hands over to
	/// IncreaseBallOpacity once alpha is no longer above zero. The ball therefore pulses while the
	/// flag for id 2, 3 or 4 stays set, and alpha snaps back to 1 once the flag is clear. Any other
	/// id takes a single step and stops.
	/// </summary>
	IEnumerator BlinkBall(int powerId)
	{
		yield return new WaitForSeconds(0f);
		
		ballOpacity = GetComponent<SpriteRenderer>().color;
		ballOpacity.a -= 0.1f;
		GetComponent<SpriteRenderer>().color = ballOpacity;
		
		if (powerId == 2) {
			if (GameManagerScript.instance.isShrink) {
				if (ballOpacity.a > 0.0f) {
					StartCoroutine(BlinkBall(2));
				} else {
					StartCoroutine(IncreaseBallOpacity(2));
				}
			} else {
				ballOpacity.a = 1f;
				GetComponent<SpriteRenderer>().color = ballOpacity;
			}
		}
		else if (powerId == 3) {
			if (GameManagerScript.instance.isSlow) {
				if (ballOpacity.a > 0.0f) {
					StartCoroutine(BlinkBall(3));
				} else {
					StartCoroutine(IncreaseBallOpacity(3));
				}
			} else {
				ballOpacity.a = 1f;
				GetComponent<SpriteRenderer>().color = ballOpacity;
			}
		}
		else if (powerId == 4) {
			if (GameManagerScript.instance.isCoinMagnet) {
				if (ballOpacity.a > 0.0f) {
					StartCoroutine(BlinkBall(4));
				} else {
					StartCoroutine(IncreaseBallOpacity(4));
				}
			} else {
				ballOpacity.a = 1f;
				GetComponent<SpriteRenderer>().color = ballOpacity;
			}
		}
	}
	
	/// <summary>
	/// Raises alpha by 0.1 per step until it reaches 1, then starts BlinkBall again. Each step
	/// starts a fresh coroutine, so one pulse is a chain of short coroutines rather than a loop.
	/// </summary>
	IEnumerator IncreaseBallOpacity(int powerId)
	{
		yield return new WaitForSeconds(0f);
		
		ballOpacity = GetComponent<SpriteRenderer>().color;
		ballOpacity.a += 0.1f;
		GetComponent<SpriteRenderer>().color = ballOpacity;
		
		if (powerId == 2) {
			if (GameManagerScript.instance.isShrink) {
				if (ballOpacity.a < 1.0f) {
					StartCoroutine(IncreaseBallOpacity(2));
				} else {
					StartCoroutine(BlinkBall(2));
				}
			} else {
				ballOpacity.a = 1f;
				GetComponent<SpriteRenderer>().color = ballOpacity;
			}
		}
		else if (powerId == 3) {
			if (GameManagerScript.instance.isSlow) {
				if (ballOpacity.a < 1.0f) {
					StartCoroutine(IncreaseBallOpacity(3));
				} else {
					StartCoroutine(BlinkBall(3));
				}
			} else {
				ballOpacity.a = 1f;
				GetComponent<SpriteRenderer>().color = ballOpacity;
			}
		}
		else if (powerId == 4) {
			if (GameManagerScript.instance.isCoinMagnet) {
				if (ballOpacity.a < 1.0f) {
					StartCoroutine(IncreaseBallOpacity(4));
				} else {
					StartCoroutine(BlinkBall(4));
				}
			} else {
				ballOpacity.a = 1f;
				GetComponent<SpriteRenderer>().color = ballOpacity;
			}
		}
	}
	
	/// <summary>
	/// Runs the shrink countdown. With a shrink time of 5, the timer text shows 5, 4, 3, 2, 1 over
	/// five seconds; after the fifth tick powerUpTimer is 5, the difference is 0, and the ball
	/// scales back to one. While the game is paused, the animator is stopped and the counter does
	/// not advance, so the countdown waits.
	/// </summary>
	IEnumerator unshrinkPlayer()
	{
		if (powerUpTimer == 0) {
			// Only the first tick, while the counter is still zero, sets the timer's length and
			// label.
			GameManagerScript.instance.setPowerTimer(DataManager.getShrinkTime(), "SHRINK");
		}
		
		if (GameManagerScript.instance.isGamePaused) {
			GameManagerScript.instance.powerTimer.GetComponent<Animator>().enabled = false;
		} else {
			GameManagerScript.instance.powerTimer.GetComponent<Animator>().enabled = true;
			GameManagerScript.instance.powerTimer.text = string.Empty + (DataManager.getShrinkTime() - powerUpTimer);
			powerUpTimer++;
		}
		
		yield return new WaitForSeconds(1f);
		
		// The count ends once it reaches the time, also when a second power-up advances it past.
		if (DataManager.getShrinkTime() - powerUpTimer > 0) {
			StartCoroutine(unshrinkPlayer());
		} else {
			
			GameManagerScript.instance.isShrink = false;
			GameManagerScript.instance.powerTimer.gameObject.SetActive(false);
			
			StartCoroutine(scalePlayer(transform.localScale, Vector3.one));
			if (DataManager.IsVibrateEnable()) {
				Handheld.Vibrate();
			}
		}
	}
	
	/// <summary>
	/// Runs the magnet countdown with the same per-second pattern as unshrinkPlayer. It also raises
	/// OnCollectCoin on every tick, including the first, so listeners are prompted once per second
	/// while the magnet lasts.
	/// </summary>
	IEnumerator SetCoinMagnetFalse()
	{
		DelegateManager.OnCollectCoin();
		
		if (powerUpTimer == 0) {
			GameManagerScript.instance.setPowerTimer(DataManager.GetMagnetTime(), "COIN MAGNET");
		}
		
		if (GameManagerScript.instance.isGamePaused) {
			GameManagerScript.instance.powerTimer.GetComponent<Animator>().enabled = false;
		} else {
			GameManagerScript.instance.powerTimer.GetComponent<Animator>().enabled = true;
			GameManagerScript.instance.powerTimer.text = string.Empty + (DataManager.GetMagnetTime() - powerUpTimer);
			powerUpTimer++;
		}

		yield return new WaitForSeconds(1f);
		
		if (DataManager.GetMagnetTime() - powerUpTimer > 0) {
			StartCoroutine(SetCoinMagnetFalse());
		} else {
			GameManagerScript.instance.isCoinMagnet = false;
			GameManagerScript.instance.powerTimer.gameObject.SetActive(false);
			if (DataManager.IsVibrateEnable()) {
				Handheld.Vibrate();
			}
		}
	}
	
	/// <summary>
	/// Runs the unbreakable countdown with the same tick pattern, tapering the fire near the end.
	/// With 3 seconds left, emission drops to 3 to 5; with 1 left, emission stops; at 0, the fire,
	/// trail and timer are hidden.
	/// </summary>
	IEnumerator SetPlayerBreakable()
	{
		if (powerUpTimer == 0) {
			GameManagerScript.instance.setPowerTimer(DataManager.getUnbreackTime(), "UNSTOPPABLE");
		}
		
		if (GameManagerScript.instance.isGamePaused) {
			GameManagerScript.instance.powerTimer.GetComponent<Animator>().enabled = false;
		} else {
			GameManagerScript.instance.powerTimer.GetComponent<Animator>().enabled = true;
			GameManagerScript.instance.powerTimer.text = string.Empty + (DataManager.getUnbreackTime() - powerUpTimer);
			powerUpTimer++;
		}
		
		yield return new WaitForSeconds (1f);
		
		if (DataManager.getUnbreackTime() - powerUpTimer == 3) {
			fireParticle.particleEmitter.minEmission = 3;
			fireParticle.particleEmitter.maxEmission = 5;
		}
		if (DataManager.getUnbreackTime() - powerUpTimer == 1) {
			fireParticle.particleEmitter.emit = false;
		}

		if (DataManager.getUnbreackTime() - powerUpTimer > 0) {
			StartCoroutine(SetPlayerBreakable());
		} else {
			GameManagerScript.instance.isUnbreakable = false;
			fireParticle.SetActive(false);
			trailRenderer.SetActive(false);
			GameManagerScript.instance.powerTimer.gameObject.SetActive(false);
			
			if (DataManager.IsVibrateEnable()) {
				Handheld.Vibrate();
			}
		}
	}
	
	/// <summary>
	/// Waits once, for the slow time minus two seconds, then passes orignalSpeed to resetSpeed. It
	/// shows no per-second text and leaves isSlow untouched.
	/// </summary>
	IEnumerator resetOrignalSpeed()
	{
		GameManagerScript.instance.setPowerTimer(DataManager.getSlowTime(), "SLOW DOWN");
		yield return new WaitForSeconds(DataManager.getSlowTime() - 2);
		
		GameManagerScript.instance.resetSpeed(orignalSpeed);
		GameManagerScript.instance.powerTimer.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Runs the slow countdown with the same per-second pattern; when it finishes, it clears isSlow
	/// and hides the timer.
	/// </summary>
	IEnumerator ResetOriginalSpeed()
	{
		if (powerUpTimer == 0) {
			GameManagerScript.instance.setPowerTimer(DataManager.getSlowTime(), "SLOW DOWN");
		}
		
		if (GameManagerScript.instance.isGamePaused) {
			GameManagerScript.instance.powerTimer.GetComponent<Animator>().enabled = false;
		} else {
			GameManagerScript.instance.powerTimer.GetComponent<Animator>().enabled = true;
			GameManagerScript.instance.powerTimer.text = string.Empty + (DataManager.getSlowTime() - powerUpTimer);
			powerUpTimer++;
		}
		
		yield return new WaitForSeconds (1f);
		
		LogManager.DebugMessage("Timer Remain  : " + (DataManager.getSlowTime() - powerUpTimer));
		if (DataManager.getSlowTime() - powerUpTimer > 0) {
			StartCoroutine(ResetOriginalSpeed());
		} else {
			GameManagerScript.instance.isSlow = false;
			GameManagerScript.instance.powerTimer.gameObject.SetActive(false);
			
			if (DataManager.IsVibrateEnable()) {
				Handheld.Vibrate();
			}
		}
	}
	
	bool isHurdleAtPosition()
	{
		// One hit is left for the ball's own collider, so more than one means something else
		// overlaps the ball.
		Collider2D[] col = Physics2D.OverlapCircleAll(transform.position, transform.GetComponent<CircleCollider2D>().radius);
		if (col.Length > 1) {
			return true;
		} else {
			return false;
		}
	}
	
	public void setSortingLayer()
	{
		// Makes the ball's collider solid rather than a trigger and drops its sprite to sorting
		// order 0.
		transform.GetComponent<CircleCollider2D>().isTrigger = false;
		transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
	}
	
	IEnumerator scalePlayer(Vector3 fromScale, Vector3 toScale)
	{
		// i grows by 5 times the frame time, so the change takes about 0.2 seconds. At 60 fps that
		// is roughly 12 frames; Lerp clamps t at 1, so the last frame lands exactly on toScale
		// even when i overshoots.
		for (float i = 0f; i < 1f; ) {
			i += 5f * Time.deltaTime;
			this.transform.localScale = Vector3.Lerp(fromScale, toScale, i);
			yield return 0;
		}
	}
	
	void CheckForCoinsAchievements()
	{
		// Each award is checked only while its PlayerPrefs entry is still 0; thresholds of 30000,
		// 20000 and 10000 coins map to achievements 33, 34 and 35.
		if (DataManager.getTotalCoins() >= 30000 && PlayerPrefs.GetInt(AchievementsManager.achievements[33], 0) == 0) {
			AchievementUtility.CheckForAchievementCompletion(33);
		}
		
		if (DataManager.getTotalCoins() >= 20000 && PlayerPrefs.GetInt(AchievementsManager.achievements[34], 0) == 0) {
			AchievementUtility.CheckForAchievementCompletion(34);
		}
		
		if (DataManager.getTotalCoins() >= 10000 && PlayerPrefs.GetInt(AchievementsManager.achievements[35], 0) == 0) {
			AchievementUtility.CheckForAchievementCompletion(35);
		}
	}	
}
