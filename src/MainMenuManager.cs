/*
 * Runs the main menu: it shows wallet and best-distance labels, sends buttons to the other scenes,
 * and signs in to the platform's social service. A launch counter stored in PlayerPrefs is checked
 * on each Start. It decides when to ask for a store rating, which happens until the player agrees
 * to rate, and it also shows an ad interstitial on every fifth load.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class MainMenuManager : MonoBehaviour
{
    //CURRENCY LABELS
    public UILabel coinLabel;
    public UILabel gemLabel;

    //ALERT PANEL
    public GameObject alertPanelObject;
    public UILabel alertLabel;

    public UILabel bestScoreLabel;

    PlayerStats playerStats;

    //RATING
    static string NUMBER_OF_TIMES_PLAYED_KEY = "NUMBER_OF_TIMES_PLAYED_KEY";
    static string ALREADY_RATED_GAME_KEY = "ALREADY_RATED_GAME_KEY";
    /// <summary>
    /// The rating prompt appears on loads that are a multiple of this. For example, with 3 it
    /// appears on loads 3, 6 and 9.
    /// </summary>
    public int askForRatingAfterLoads;

    // Use this for initialization
    public void Start()
    {
        playerStats = (PlayerStats) FindObjectOfType(typeof(PlayerStats));

        this.DismissAlert();
        this.LoadGameCenter();

        // Defaults to 1, so the first menu load counts as load 1.
        var playedNumberOfTimes = PlayerPrefs.GetInt(NUMBER_OF_TIMES_PLAYED_KEY, 1);
        var alreadyRatedGame = PlayerPrefs.GetInt(ALREADY_RATED_GAME_KEY, 0) != 0;
        if(!alreadyRatedGame && playedNumberOfTimes % askForRatingAfterLoads == 0)
        {
            this.ShowRatingAlert();
        }

        //CHARTBOOST
        if(playedNumberOfTimes % 5 == 0)
        {
            var chartBoostHelper = (ChartboostHelper) FindObjectOfType(typeof(ChartboostHelper));
            chartBoostHelper.ShowInterstitial(ChartboostHelper.MAIN_MENU_INTERSTITIAL);
        }

        // The counter is raised only after both checks, so each load is tested with its own
        // number.
        playedNumberOfTimes++;
        PlayerPrefs.SetInt(NUMBER_OF_TIMES_PLAYED_KEY, playedNumberOfTimes);
        PlayerPrefs.Save();
    }

    // Update is called once per frame
    public void Update()
    {
        coinLabel.text = string.Empty + playerStats.wallet.GetCoins();
        gemLabel.text = string.Empty + playerStats.wallet.GetGems();
        bestScoreLabel.text = string.Format("Best Flight: {0} m", playerStats.playerData.bestDistance);

        if(Application.platform == RuntimePlatform.Android)
        {
            if(Input.GetKeyUp(KeyCode.Escape))
            {
                // The ad binding may use the back press itself, for example to close an ad; only
                // when it doesn't does Escape quit the app.
                var consumeBackPress = Chartboost.CBBinding.onBackPressed();
                if(consumeBackPress)
                        return;
                
                Application.Quit();
            }
        }
    }
    
    public void UpgradesButtonAction()
    {
       SceneLoadHelper.LoadUpgradesWithBackToSceneName(SceneLoadHelper.MAIN_SCENE_NAME);
    }

    public void StoreButtonAction()
    {
        SceneLoadHelper.LoadStore();
    }

    public void ScoresButtonAction()
    {
        Social.ShowLeaderboardUI();
    }

    public void PlayButtonAction()
    {
        SceneLoadHelper.LoadHangar();
    }

    public void OptionsButtonAction()
    {
        SceneLoadHelper.LoadOptions();
    }

    public void AboutButtonAction()
    {
        SceneLoadHelper.LoadAbout();   
    }

    public void QuitButtonAction()
    {
        Application.Quit();
    }

    //ALERT PANEL
    void ShowRatingAlert()
    {
        alertPanelObject.SetActive(true);
    }

    public void DismissAlert()
    {
        alertPanelObject.SetActive(false);
    }

    public void RateOnAppStore()
    {
        // The flag is saved before the store page opens, so the rating prompt never shows again.
        PlayerPrefs.SetInt(ALREADY_RATED_GAME_KEY, 1);
        PlayerPrefs.Save();

        this.DismissAlert();
        Application.OpenURL("market://details?id=com.zendatro.skyDash");
    }

    void LoadGameCenter()
    {
        // Turns on the built-in banner for completed achievements, then starts sign-in. The result
        // only arrives in the callback, which just logs it.
        GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
        Social.localUser.Authenticate((bool success) => {
            if(success) {
                Debug.Log("Logged in to GC");
            }
            else {
                Debug.Log("Failed to authenticate GC");
            }
        });
    }
}
