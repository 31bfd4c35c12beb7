/*
 * Runs one flight: it spawns the chosen aircraft, updates the speed, distance and coin labels, and
 * turns taps or tilt into steering. When PlayerIsDead is called, it shows an explosion and offers
 * a paid continue with a 10-second countdown. Three things end that offer: a gem purchase through
 * ContinueYesAction, the countdown running out, or any decline path, and the last two go through
 * ContinueRejected, which settles coins, distance, leaderboard score and achievements before
 * sliding in the game-over menu. playerController.hangarMode doubles as the "player is down" flag
 * that death, continue and app-pause handling all check.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour
{
    public UILabel notificationLabel;
    public float notificationDuration = 0.5f;

    public UILabel distanceLabel;
    float playerInitialZPosition;

    public UILabel coinLabel;
    public UILabel speedLabel;

    public GameObject pauseButton;
    public GameObject pauseMenuOffset;
    public GameObject gameOverMenuOffset;
    public float menuAnimationDuration = 0.1f;
    
    PlayerStats playerStats;
    GameObject player;
    Motor playerMotor;
    PlayerController playerController;

    /// <summary>
    /// Gems charged for the next continue. It grows by gemIncrementForNextContinue after each paid
    /// continue, so 1, then 2, then 3.
    /// </summary>
    int continueGemCost = 1;
    int gemIncrementForNextContinue = 1;
    public GameObject gemAlert;
    public GameObject continueAlert;
    public UILabel continueCountDownLabel;
    public UISlider continueSlider;
    public UILabel continueCostLabel;

    public GameObject explosion;
    GameObject explosionInstance;

    public GameOverUILabels gameOverUILabels;

    public void Awake()
    {
        playerStats = (PlayerStats) FindObjectOfType(typeof(PlayerStats));
        var currentAircraft = playerStats.GetCurrentAircraft();
        // The player is created in Awake so it exists before any Start runs, including this one,
        // which points the camera at it.
        player = (GameObject)Instantiate(currentAircraft.prefab);

        // The spawn z is the zero point for every distance shown and scored.
        playerInitialZPosition = player.transform.position.z;
        var material = playerStats.AircraftMaterialForColor(currentAircraft.currentColor);
        var materialReplacer = (MaterialReplacer) player.GetComponent(typeof(MaterialReplacer));
        materialReplacer.ApplyMaterialToAllRenderers(material);

        playerMotor = (Motor)player.GetComponent(typeof(Motor));
        playerController = (PlayerController) player.GetComponent(typeof(PlayerController));
        // Gives the player a reference back to this object, so it can call things like
        // PlayerIsDead.
        playerController.SetGameController(this);
    }

    public void Start()
    {
        var cameraController = (Camera2DFollow) Camera.main.GetComponent(typeof(Camera2DFollow));
        cameraController.target = player.transform;

        notificationLabel.alpha = 0.0f;
        if(playerStats.options.useAccelerometer) {
            notificationLabel.text = "Tilt to control!";
        }
        else
        {
            notificationLabel.text = "Tap left or right on screen to control!";
        }
        
        var notificationLabelTween = (TweenAlpha) notificationLabel.GetComponent(typeof(TweenAlpha));
        // Resets the alpha tween so it starts from the beginning the first time
        // FlashTextOnNotificationLabel plays it.
        notificationLabelTween.Reset();

        // A duration of 0 snaps both menus off screen at once, with the pause menu to the right
        // and the game-over menu to the left.
        MovePauseMenuOffScreen(0.0f);
        MoveGameOverMenuOffScreen(0.0f);
        HideAllAlerts();

        // Created once and hidden, then moved and shown on each death instead of being spawned
        // again.
        explosionInstance = (GameObject) Instantiate(explosion, player.transform.position, Quaternion.identity);
        explosionInstance.SetActive(false);

        PlayBackgroundMusic();
    }

    void PlayBackgroundMusic()
    {
        var options = playerStats.options;
        if(options != null && options.isSoundOn)
        {
            audio.Play();
        }
    }

    public void Update()
    {
        var playerSpeed = playerMotor.forwardSpeed;
        var isBoosting = playerMotor.IsApplyingBoost();
        var boostMultiplier = playerMotor.boostMultiplier;
        // totalSpeed is display only; the boost multiplier is applied only while a boost is
        // active. For example, 20 with a multiplier of 1.5 shows "30.0 m/s".
        var totalSpeed = playerSpeed;

        if(isBoosting)
        {
            totalSpeed *= boostMultiplier;
        }
        speedLabel.text = string.Format("{0:F1} m/s", totalSpeed);

        // The cast to int truncates, so 12.9 m shows as 12 m.
        var distance = (int) (player.transform.position.z - playerInitialZPosition);
        distanceLabel.text = string.Format("{0} m", distance);

        // Shows the saved wallet plus coins picked up this run, which are only added to the wallet
        // in ContinueRejected.
        coinLabel.text = string.Format("{0}", playerStats.wallet.GetCoins() + playerController.GetCollectedCoinCount());

        // The setting is read every frame, so a change to useAccelerometer takes effect
        // immediately.
        if(playerStats.options.useAccelerometer) {
            playerController.useAccelerometer = true;
            playerController.accelerometerSensitivity = playerStats.options.accelerometerSensitivity;
        }
        else
        {
            playerController.useAccelerometer = false;

            if(Input.GetMouseButton(0)) 
            {
                var width = Screen.width;
                // Touches at or right of the screen's middle steer right. For example, on a
                // 1080-pixel-wide screen, x ≥ 540 counts as right.
                if(Input.mousePosition.x >= (width * 0.5f))
                {
                    playerController.MoveRight();
                }
                else
                {
                    playerController.MoveLeft();
                }
            }
        }
    }

    void HideAllAlerts()
    {
        gemAlert.SetActive(false);
        continueAlert.SetActive(false);
    }

    void ShowContinueAlert() 
    {
        // Stops a second death call from restarting the countdown while the alert is already up.
        if(continueAlert.activeInHierarchy == false) 
        {
            continueAlert.SetActive(true);
            continueCostLabel.text = string.Format("X {0}", continueGemCost);

            // Started by name so that StopCoroutine("ContinueCountdown") elsewhere can cancel it.
            StartCoroutine("ContinueCountdown");
        }
    }

    public IEnumerator ContinueCountdown()
    { 
        var countdownTime = 10;

        // The slider goes from 1 to 0 over about countdownTime seconds of scaled time, and
        // reaching 0 counts as declining the continue.
        continueSlider.sliderValue = 1.0f;
        while(continueSlider.sliderValue > 0.0f)
        {
            continueSlider.sliderValue = continueSlider.sliderValue - (Time.deltaTime / countdownTime);
            yield return new WaitForEndOfFrame();
        }

        ContinueRejected();
    }

    void ContinueRejected() {
        // Cancels the countdown when a button leads here, so ContinueRejected does not run a
        // second time when the countdown ends.
        StopCoroutine("ContinueCountdown");
        Debug.Log("Continue rejected!");
        this.HideAllAlerts();

        var collectedCoins = playerController.GetCollectedCoinCount();
        var hasCoinDoubler = playerStats.powerDurations.HasCoinDoubler();
        var distance = (int) (player.transform.position.z - playerInitialZPosition);
        var scoreBonusPercent = playerStats.GetCurrentAircraft().scoreBonus;

        // A coin doubler doubles only the coins from this run.
        var coinMultiplier = !hasCoinDoubler ? 1 : 2;
        var earnedCoins = collectedCoins * coinMultiplier;

        // Integer division truncates. For example, a distance of 1234 with a 15% bonus gives 18510
        // / 100 = 185, for a total of 1419.
        var bonusDistance = distance * scoreBonusPercent / 100;
        long totalDistance = distance + bonusDistance;
        
        playerStats.wallet.AddCoinsAndSave(earnedCoins);
        // Collected coins are cleared after they go into the wallet, which keeps the in-game coin
        // label from counting them twice.
        playerController.ResetCollectedCoinCount();

        var newBestDistance = false;
        // newBestDistance is true only when AddDistance returns BestDistance.
        if(playerStats.playerData.AddDistance(totalDistance) == DistanceMetrics.BestDistance)
        {
            newBestDistance = true;
        }
        
        gameOverUILabels.distanceLabel.text = string.Format("{0} m", distance);
        gameOverUILabels.bonusDistanceLabel.text = string.Format("{0} m", bonusDistance);
        gameOverUILabels.totalDistanceLabel.text = string.Format("{0} m", totalDistance);
        gameOverUILabels.coinsCollectedLabel.text = string.Format("{0} X {1}", collectedCoins, coinMultiplier);
        gameOverUILabels.newRecordLabel.text = !newBestDistance ? string.Empty : "New record!";
        gameOverUILabels.titleLabel.text = this.MessageForCoveringDistance(totalDistance);

        // The score upload is asynchronous, and its result is only logged.
        Social.ReportScore(totalDistance, "com.zendatro.skyRush.leaderboard", (bool success) => {
            if(success) {
                Debug.Log("Reported score");
            }
            else {
                Debug.Log("Failed to report score to GC");
            }
        });

        var achievementID = string.Empty;
        // Only the highest tier reached is reported. Totals of 200–999 report no achievement, and
        // totals under 200 report the rookie one.
        if(totalDistance >= 5000)
        {
            achievementID = "com.zendatro.skyRush.5000";
        }
        else if(totalDistance >= 2000)
        {
            achievementID = "com.zendatro.skyRush.2000";
        }
        else if(totalDistance >= 1000)
        {
            achievementID = "com.zendatro.skyRush.1000";
        }
        else if(totalDistance < 200)
        {
            achievementID = "com.zendatro.skyRush.rookie";
        }

        // No achievement was picked, so nothing is reported.
        if(achievementID != string.Empty) 
        {
            Social.ReportProgress(achievementID, 100.0f, (bool success) => {
                if(success) {
                    Debug.Log("Reported achievement");
                }
                else {
                    Debug.Log("Failed to report to GC");
                }
            });
        }

        this.ShowGameOverMenu(menuAnimationDuration);
    }

    void ShowGameOverMenu(float animDuration)
    {
        TweenPosition.Begin(gameOverMenuOffset, animDuration, Vector3.zero);

        //DISPLAY CHARTBOOST
        var chartBoostHelper = (ChartboostHelper) FindObjectOfType(typeof(ChartboostHelper));
        chartBoostHelper.ShowInterstitial(ChartboostHelper.STAGE_INTERSTITIAL);
    }

    public void ContinueYesAction()
    {
	    // The countdown is stopped before the purchase, so it can't end the run during either
	    // outcome.
	    StopCoroutine("ContinueCountdown");
        if(playerStats.wallet.SpendGems(continueGemCost) == TransactionStatus.Successful)
        {
            // Each paid continue makes the next one cost more.
            continueGemCost += gemIncrementForNextContinue;
            this.HideAllAlerts();
            this.ContinueGame();
        }
        else
        {
            Debug.Log("Not enuf gems!");
            this.HideAllAlerts();
            // The countdown stays stopped here, so the run stays ended until GemsOkAction or
            // GetGemsAction calls ContinueRejected.
            this.ShowGemAlert();
        }
    }

    public void ContinueNoAction()
    {
        this.ContinueRejected();
    }

    public void GemsOkAction()
    {
        this.ContinueRejected();
    }

    public void GetGemsAction() 
    {
        // Results are recorded and saved before leaving the scene for the store.
        this.ContinueRejected();
        SceneLoadHelper.LoadStore();
    }

    void ShowGemAlert()
    {
        gemAlert.SetActive(true);
    }

    //-------------------------
    //NOTIFICATION LABEL
    public void FlashTextOnNotificationLabel(string text) 
    {
        notificationLabel.text = text;
        
        var notificationLabelTween = (TweenAlpha) notificationLabel.GetComponent(typeof(TweenAlpha));
        // Lets the tween notify this object. ResetNotificationLabel clears the receiver before
        // playing the tween in reverse, so the fade-out doesn't message it again.
        notificationLabelTween.eventReceiver = this.gameObject;
        notificationLabelTween.Play(true);
    }

    public IEnumerator ResetNotificationLabel()
    {
        // Keeps the label fully shown for notificationDuration before fading it out.
        yield return new WaitForSeconds(notificationDuration);
        var notificationLabelTween = (TweenAlpha) notificationLabel.GetComponent(typeof(TweenAlpha));
        notificationLabelTween.eventReceiver = null;
        notificationLabelTween.Play(false);
    }
    //-------------------------

    //-------------------------
    //PAUSE MENU
    void MovePauseMenuOffScreen(float animDuration)
    {
        TweenPosition.Begin(pauseMenuOffset, animDuration, new Vector3(Screen.width, 0.0f, 0.0f));
    }

    void ShowPauseMenu(float animDuration)
    {
        TweenPosition.Begin(pauseMenuOffset, animDuration, Vector3.zero);
    }

    void MoveGameOverMenuOffScreen(float animDuration)
    {
        TweenPosition.Begin(gameOverMenuOffset, animDuration, new Vector3(-Screen.width, 0.0f, 0.0f));
    }

    public void PauseButtonClicked()
    {
        // A time scale of 0 stops all deltaTime-driven movement, including the continue countdown.
        Time.timeScale = 0.0f;
        this.ShowPauseMenu(menuAnimationDuration);
        pauseButton.SetActive(false);
    }

    public void ResumeButtonClicked()
    {
        Time.timeScale = 1.0f;
        this.MovePauseMenuOffScreen(menuAnimationDuration);
        pauseButton.SetActive(true);
    }

    public void PlayAgainButtonClicked()
    {
        // Time.timeScale is global and carries across scene loads, so every exit path resets it to
        // 1 first.
        Time.timeScale = 1.0f;
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void MainMenuButtonAction()
    {
        Time.timeScale = 1.0f;
        SceneLoadHelper.LoadMainMenu();
    }
    //-------------------------

    public void MovePlayerLeftAction()
    {
        playerController.MoveLeft();
    }

    public void MovePlayerRightAction()
    {
        playerController.MoveRight();
    }

    public void LoadUpgradesAction()
    {
        Time.timeScale = 1.0f;
        SceneLoadHelper.LoadUpgradesWithBackToSceneName(SceneLoadHelper.HANGAR_SCENE_NAME);
    }
    
    public void PlayerIsDead()
    {
        // hangarMode is already true while the player is down, so repeated death calls do nothing
        // until a continue clears it.
        if(!playerController.hangarMode) {
            explosionInstance.transform.position = player.transform.position;
            explosionInstance.SetActive(true);

            // Puts the aircraft in hangar mode while the continue offer is shown.
            playerController.hangarMode = true;

            this.ShowContinueAlert();
        }
    }

    void ContinueGame()
    {
        explosionInstance.SetActive(false);
        // Clearing hangarMode returns control to the player, and the continue achievement is then
        // reported.
        playerController.hangarMode = false;
        Social.ReportProgress("com.zendatro.skyRush.continue", 100.0f, (bool success) => {
            if(success) {
                Debug.Log("Reported achievement");
            }
            else {
                Debug.Log("Failed to report to GC");
            }
        });

        playerController.MakeInvincibleAfterContinue();
    }

    string MessageForCoveringDistance(long distance)
    {
        // The starting value is always replaced by one of the four branches below.
        var message = "Well Played!";
        // The title depends on total distance. Under 500 gets one message, 500–999 another,
        // 1000–1499 a third, and 1500 or more the last.
        if(distance < 500)
        {
            message = "How about another run?";
        }
        else if(distance < 1000)
        {
            message = "You need some practice!";
        }
        else if(distance < 1500)
        {
            message = "You are getting good at this!";
        }
        else
        {
            message = "Awesome skills captain!";
        }

        return message;
    }

    public void OnApplicationPause(bool paused) {
        // Pauses automatically only while the player is flying. If the player is already down, the
        // continue or game-over flow is left as it is.
        if(paused && !playerController.hangarMode)
        {
            PauseButtonClicked();
        }
    }
}
