/*
 * Steers the player's aircraft through a Motor and applies whatever it flies into. On-screen
 * buttons (MoveLeft, MoveRight) or the accelerometer set a direction that Update applies once and
 * then clears, so it must be set again every frame. A coroutine steps speed up every
 * increaseSpeedAfter seconds through the paired forwardSpeeds and sidewaysSpeeds arrays until the
 * last index. Trigger contacts count coins, start timed boost, shield and coin magnet coroutines
 * whose durations come from PlayerStats, and report death to the GameController unless invincible.
 * SetGameController must be called before the first speed step or pickup, since both use
 * gameController.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerController : MonoBehaviour {
	public bool useAccelerometer		= false;
	public float accelerometerSensitivity	= 0.3f;
	
	private Direction direction		= Direction.None;
	private Motor motor;
	
	public float[] forwardSpeeds;
	public float[] sidewaysSpeeds;
	public float increaseSpeedAfter		= 5;
	/// <summary>
	/// Shared index into both speed arrays; it starts at 0 and only increases.
	/// </summary>
	private int currentSpeedIndex;
	
	private int collectedCoins;
	private bool isInvincible;
	
	private GameController gameController;
	
	public bool hangarMode			= false;
	
	private PlayerStats playerStats;
	
	/// <summary>
	/// Every power ends with 5 off/on blinks of 0.2 s each half, adding 2 seconds after its
	/// duration.
	/// </summary>
	private int flashIterations		= 5;
	private float flashDuration		= 0.2f;
	
	public GameObject[] boostParticleEffects;
	public GameObject shieldObject;
	
	public Material playerMagnetMaterial;
	
	public virtual void Awake () {
		playerStats = FindObjectOfType(typeof(PlayerStats)) as PlayerStats;
	}
	
	public virtual void Start () {
		// Both arrays are read at the same index, so their lengths must match; a mismatch is only
		// logged.
		if (forwardSpeeds.Length != sidewaysSpeeds.Length) {
			Debug.LogError("Forward speed array size does not match Sideways speed");
		}
		motor = GetComponent(typeof(Motor)) as Motor;
		currentSpeedIndex = 0;
		ApplyCurrentSpeed();
		StartCoroutine(IncreaseSpeedCoroutine());
		HideAllParticleEffects();
	}

	public virtual void Update () {
		if (!hangarMode) {
			// Called every frame, so the motor follows hangarMode whenever it changes.
			motor.StopHangarMode();
			if (useAccelerometer) {
				var acceleration = AccelerometerHorizontal();
				// Tilt past the sensitivity in either direction picks a side; inside that band,
				// any button direction set this frame is kept. E.g. with 0.3, x -0.5 steers left
				// and 0.2 changes nothing.
				if (acceleration < -accelerometerSensitivity) {
					direction = Direction.Left;
				} else if (acceleration > accelerometerSensitivity) {
					direction = Direction.Right;
				}
			}
			if (direction == Direction.Left) {
				motor.MoveLeft();
			} else if (direction == Direction.Right) {
				motor.MoveRight();
			} else {
				// With no input this frame the motor levels out.
				motor.ResetRotation();
			}
			direction = Direction.None;
		} else {
			motor.StartHangarMode();
		}
	}
	
	public virtual void MoveLeft () {
		direction = Direction.Left;
	}
	
	public virtual void MoveRight () {
		direction = Direction.Right;
	}
	
	public virtual void SetGameController (GameController controller) {
		gameController = controller;
	}
	
	private void HideAllParticleEffects () {
		HideBoostParticles();
		shieldObject.SetActive(false);
	}
	
	public virtual float AccelerometerHorizontal () {
		var accelerationVector = Input.acceleration;
		// After normalizing, x is the tilt's share along the device's horizontal axis, from -1 to
		// 1, whatever the total magnitude.
		accelerationVector.Normalize();
		var acceleration = accelerationVector.x;
		Debug.Log("" + acceleration);
		return acceleration;
	}
	
	private void ApplyCurrentSpeed () {
		motor.IncreaseSpeed(forwardSpeeds[currentSpeedIndex], sidewaysSpeeds[currentSpeedIndex]);
	}
	
	private IEnumerator IncreaseSpeedCoroutine () {
		while (true) {
			yield return new WaitForSeconds(increaseSpeedAfter);
			// In hangar mode no step is taken, but the timer keeps running, so steps resume later.
			if (!hangarMode && IncreaseSpeed()) {
				gameController.FlashTextOnNotificationLabel("Speed Increased!");
			}
		}
	}
	
	public virtual bool IncreaseSpeed () {
		var speedIncreased = false;
		// At the last index nothing changes and false is returned, so no notice is shown; e.g.
		// with 4 speeds, index 3 is the cap.
		if (currentSpeedIndex == forwardSpeeds.Length - 1) {
			Debug.Log("Already at max speed index " + currentSpeedIndex);
		} else {
			currentSpeedIndex += 1;
			ApplyCurrentSpeed();
			speedIncreased = true;
		}
		return speedIncreased;
	}
	
	public virtual void ResetCollectedCoinCount () {
		collectedCoins = 0;
	}
	
	public virtual int GetCollectedCoinCount () {
		return collectedCoins;
	}
	
	private void ShowBoostParticles () {
		foreach (var effect in boostParticleEffects) {
			effect.SetActive(true);
		}
	}
	
	private void HideBoostParticles () {
		foreach (var effect in boostParticleEffects) {
			effect.SetActive(false);
		}
	}

	private IEnumerator ApplyBoostPower () {
		motor.ApplyBoost();
		ShowBoostParticles();
		// The duration is read once, when the boost starts, through a new FindObjectOfType lookup.
		yield return new WaitForSeconds((FindObjectOfType(typeof(PlayerStats)) as PlayerStats)
			.powerDurations.GetCurrentBoostDuration());
		var iterations = flashIterations;
		while (iterations > 0) {
			HideBoostParticles();
			yield return new WaitForSeconds(flashDuration);
			ShowBoostParticles();
			yield return new WaitForSeconds(flashDuration);
			iterations -= 1;
		}
		// Picking up a second boost stops this coroutine and starts it again, so the newest boost
		// runs its full duration.
		motor.StopApplyingBoost();
		HideBoostParticles();
	}
	
	public virtual void MakeInvincibleAfterContinue () {
		// Restarting by name resets the shield's timer instead of running two shields at once.
		StopCoroutine("ApplyInvincibilityPower");
		StartCoroutine("ApplyInvincibilityPower");
	}

	private IEnumerator ApplyInvincibilityPower () {
		isInvincible = true;
		shieldObject.SetActive(true);
		yield return new WaitForSeconds((FindObjectOfType(typeof(PlayerStats)) as PlayerStats)
			.powerDurations.GetCurrentInvincibleDuration());
		var iterations = flashIterations;
		while (iterations > 0) {
			shieldObject.SetActive(false);
			yield return new WaitForSeconds(flashDuration);
			shieldObject.SetActive(true);
			yield return new WaitForSeconds(flashDuration);
			iterations -= 1;
		}
		shieldObject.SetActive(false);
		// A second shield stops this coroutine and starts it again, so only the newest clears
		// invincibility.
		isInvincible = false;
	}

	private IEnumerator ApplyCoinMagnetPower () {
		var matReplacer = GetComponent(typeof(MaterialReplacer)) as MaterialReplacer;
		matReplacer.ReplaceOriginalMaterials(playerMagnetMaterial);
		(FindObjectOfType(typeof(CoinPowerPlacementController)) as CoinPowerPlacementController)
			.StartMagnetCoinsToPlayer();
		yield return new WaitForSeconds((FindObjectOfType(typeof(PlayerStats)) as PlayerStats)
			.powerDurations.GetCurrentCoinMagnetDuration());
		var iterations = flashIterations;
		while (iterations > 0) {
			matReplacer.ApplyOriginalMaterials();
			yield return new WaitForSeconds(flashDuration);
			matReplacer.ReplaceOriginalMaterials(playerMagnetMaterial);
			yield return new WaitForSeconds(flashDuration);
			iterations -= 1;
		}
		matReplacer.ApplyOriginalMaterials();
		(FindObjectOfType(typeof(CoinPowerPlacementController)) as CoinPowerPlacementController)
			.StopMagnetCoinsToPlayer();
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		Debug.Log(string.Format("OTE {0} {1}", gameObject.name, other.gameObject.name));
		// The tag is read from the root object, so touching any child collider of a pickup counts
		// as touching the pickup.
		var rootTag = other.transform.root.tag;
		if (rootTag == "Coin") {
			collectedCoins += 1;
			Debug.Log("Coins " + collectedCoins);
		} else if (rootTag == "Boost") {
			// An invincible boost restarts both the shield and the boost, each on its own timer.
			if (playerStats.powerDurations.HasInvincibleBoost()) {
				StopCoroutine("ApplyInvincibilityPower");
				StartCoroutine("ApplyInvincibilityPower");
				StopCoroutine("ApplyBoostPower");
				StartCoroutine("ApplyBoostPower");
				gameController.FlashTextOnNotificationLabel("Invincible Boost!");
			} else {
				StopCoroutine("ApplyBoostPower");
				StartCoroutine("ApplyBoostPower");
				gameController.FlashTextOnNotificationLabel("Boost!");
			}
		} else if (rootTag == "Invincibility") {
			StopCoroutine("ApplyInvincibilityPower");
			StartCoroutine("ApplyInvincibilityPower");
			gameController.FlashTextOnNotificationLabel("Invincible!");
		} else if (rootTag == "CoinMagnet") {
			// Started by reference and without stopping an earlier run, so each pickup runs its
			// own timer and turns the magnet off when that timer ends.
			StartCoroutine(ApplyCoinMagnetPower());
			gameController.FlashTextOnNotificationLabel("Coin Magnet!");
		} else if (!isInvincible) {
			gameController.PlayerIsDead();
		}
	}
}
