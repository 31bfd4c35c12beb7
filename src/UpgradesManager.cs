/*
 * Runs the upgrades screen, where coins buy the next level of three timed powers and gems buy the
 * invincible-boost perk. Each Refresh method reads the current level from the shared
 * PowerDurations, works out the next level and its cost, and stores them in the next-level and
 * next-cost fields. It then renders one grid item through UpdateUI. The purchase actions spend
 * exactly those cached costs, so the matching Refresh must have run before a buy button is used.
 * Start runs all of them.
 */
using System;
using UnityEngine;

[Serializable]
public class UpgradesManager : MonoBehaviour
{
    PlayerStats playerStats;

    public UILabel coinLabel;
    public UILabel gemLabel;

    public GameObject coinAlertPanelObject;
    public GameObject gemAlertPanelObject;

    public UpgradeGridItem boostUpgradeItem;
    public UpgradeGridItem invincibilityUpgradeItem;
    public UpgradeGridItem coinMagnetUpgradeItem;

    public UILabel invBoostCostLabel;
    public GameObject invBoostBuyButtonObject;
    public UILabel invBoostDescLabel;

    /// <summary>
    /// Cached by the Refresh methods and read back by the purchase actions. Each pair holds until
    /// the matching Refresh runs again after a purchase.
    /// </summary>
    PowerLevel nextBoostLevel;
    int nextBoostCost;
    PowerLevel nextMagnetLevel;
    int nextMagnetCost;
    PowerLevel nextInvincibleLevel;
    int nextInvincibleCost;

    public UILabel coinDoublerLabel;

    public virtual void  Start ()
    {
        playerStats = (PlayerStats)FindObjectOfType(typeof(PlayerStats));
        DismissAlert();
        RefreshBoostUI();
        RefreshCoinMagnetUI();
        RefreshInvincibleUI();
        RefreshIBoostUI();
        // The coin doubler is only displayed here. Buying it goes through the store scene via
        // GetCoinDoublerAction.
        if (playerStats.powerDurations.HasCoinDoubler()) {
            coinDoublerLabel.text = "Purchased";
        }
    }
    
    public virtual void  Update ()
    {
        // Balances are redrawn every frame, so spends made by the purchase actions appear without
        // extra calls.
        coinLabel.text = string.Format("{0}", playerStats.wallet.GetCoins());
        gemLabel.text = string.Format("{0}", playerStats.wallet.GetGems());
    }
    
    /// <summary>
    /// Maps each level to its star count, 0 through 5. A value outside these six cases yields 0.
    /// </summary>
    int numberOfStarsForPowerLevel (PowerLevel level)
    {
        int numStars = 0;
        switch(level)
        {
        case PowerLevel.Level0:
            numStars = 0;
            break;
        case PowerLevel.Level1:
            numStars = 1;
            break;
        case PowerLevel.Level2:
            numStars = 2;
            break;
        case PowerLevel.Level3:
            numStars = 3;
            break;
        case PowerLevel.Level4:
            numStars = 4;
            break;
        case PowerLevel.Level5:
            numStars = 5;
            break;
        }
        return numStars;
    }
    
    /// <summary>
    /// At Level5 the buy button is hidden and the description is replaced with Maximum!. The cost
    /// label is still set from nextCost in that case.
    /// </summary>
    void  UpdateUI (PowerLevel currentLevel, float currentDuration, PowerLevel nextLevel, float nextDuration, int nextCost, string titleText, string descriptionText, UpgradeGridItem upgradeItem)
    {
        int numStars = this.numberOfStarsForPowerLevel(currentLevel);
        upgradeItem.ActivateStars(numStars);
        upgradeItem.SetTitleText(titleText);
        upgradeItem.SetCostText(string.Empty + nextCost);
        upgradeItem.SetDescriptionText(descriptionText);
        if (currentLevel == PowerLevel.Level5) {
            upgradeItem.DisplayBuyButton(false);
            upgradeItem.SetDescriptionText("Maximum!");
        } else {
            upgradeItem.DisplayBuyButton(true);
        }
    }
    
    void  RefreshBoostUI ()
    {
        PowerDurations durations = playerStats.powerDurations;
        LevelCostDurationMapping costDuration = durations.boostCostDuration;
        PowerLevel currentLevel = durations.GetBoostLevel();
        float currentDuration = durations.GetCurrentBoostDuration();
        // The next level comes from PowerLevelUtils, and its cost and duration from the boost
        // mapping. With F2 formatting, a duration of 2.5 shows as "2.50 s".
        nextBoostLevel = PowerLevelUtils.NextPowerLevelAfter(currentLevel);
        nextBoostCost = costDuration.CostForLevel(nextBoostLevel);
        float nextDuration = costDuration.DurationForLevel(nextBoostLevel);
        UpdateUI(currentLevel, currentDuration, nextBoostLevel, nextDuration, nextBoostCost, String.Format("Boost ({0:F2} s)", currentDuration), String.Format("Increase boost duration to {0:F2} seconds.", nextDuration), boostUpgradeItem);
    }
    
    void  RefreshCoinMagnetUI ()
    {
        PowerDurations durations = playerStats.powerDurations;
        LevelCostDurationMapping costDuration = durations.coinMagnetCostDuration;
        PowerLevel currentLevel = durations.GetCoinMagnetLevel();
        float currentDuration = durations.GetCurrentCoinMagnetDuration();
        // Same steps as RefreshBoostUI, using the coin magnet mapping and its cached fields.
        nextMagnetLevel = PowerLevelUtils.NextPowerLevelAfter(currentLevel);
        nextMagnetCost = costDuration.CostForLevel(nextMagnetLevel);
        float nextDuration = costDuration.DurationForLevel(nextMagnetLevel);
        UpdateUI(currentLevel, currentDuration, nextMagnetLevel, nextDuration, nextMagnetCost, String.Format("Coin Magnet ({0:F2} s)", currentDuration), String.Format("Increase coin magnet duration to {0:F2} seconds.", nextDuration), coinMagnetUpgradeItem);
    }
    
    void  RefreshInvincibleUI ()
    {
        PowerDurations durations = playerStats.powerDurations;
        LevelCostDurationMapping costDuration = durations.invincibleCostDuration;
        PowerLevel currentLevel = durations.GetInvincibleLevel();
        float currentDuration = durations.GetCurrentInvincibleDuration();
        // Same steps as RefreshBoostUI, using the invincibility mapping and its cached fields.
        nextInvincibleLevel = PowerLevelUtils.NextPowerLevelAfter(currentLevel);
        nextInvincibleCost = costDuration.CostForLevel(nextInvincibleLevel);
        float nextDuration = costDuration.DurationForLevel(nextInvincibleLevel);
        UpdateUI(currentLevel, currentDuration, nextInvincibleLevel, nextDuration, nextInvincibleCost, String.Format("Invincibility ({0:F2} s)", currentDuration), String.Format("Increase invincibility duration to {0:F2} seconds.", nextDuration), invincibilityUpgradeItem);
    }
    
    void  RefreshIBoostUI ()
    {
        // The gem price comes straight from PowerDurations, not from a level mapping.
        invBoostCostLabel.text = string.Empty + playerStats.powerDurations.invincibleBoostGemCost;
        string baseDesc = "Every boost grants you invincibility too!";
        // Once the perk is owned, the buy button is hidden and the description gets a Purchased
        // suffix.
        if (playerStats.powerDurations.HasInvincibleBoost()) {
            invBoostBuyButtonObject.SetActive(false);
            invBoostDescLabel.text = baseDesc + " (Purchased)";
        } else {
            invBoostBuyButtonObject.SetActive(true);
            invBoostDescLabel.text = baseDesc;
        }
    }

    public virtual void  BackButtonAction ()
    {
        SceneLoadHelper.UpgradesLoadPreviousScene();
    }
    
    public virtual void  GetCoinsAction ()
    {
        SceneLoadHelper.LoadStore();
    }
    
    public virtual void  PurchaseNextBoostLevelAction ()
    {
        // Spends the cost cached by the last RefreshBoostUI. On success the level is saved and the
        // refresh works out the new next level and cost. On failure only the coin alert is shown.
        if (playerStats.wallet.SpendCoins(nextBoostCost) == TransactionStatus.Successful) {
            playerStats.powerDurations.SetBoostLevelAndSave(nextBoostLevel);
            this.RefreshBoostUI();
        } else {
            Debug.Log("Not enuf coins!");
            ShowCoinAlert();
        }
    }
    
    public virtual void  PurchaseNextCoinMagnetLevelAction ()
    {
        // Same pattern as the boost purchase, using the cached magnet level and cost.
        if (playerStats.wallet.SpendCoins(nextMagnetCost) == TransactionStatus.Successful) {
            playerStats.powerDurations.SetCoinMagnetLevelAndSave(nextMagnetLevel);
            this.RefreshCoinMagnetUI();
        } else {
            Debug.Log("Not enuf coins!");
            ShowCoinAlert();
        }
    }

    public virtual void  PurchaseNextInvincibilityLevelAction ()
    {
        // Same pattern as the boost purchase, using the cached invincibility level and cost.
        if (playerStats.wallet.SpendCoins(nextInvincibleCost) == TransactionStatus.Successful) {
            playerStats.powerDurations.SetInvincibleLevelAndSave(nextInvincibleLevel);
            this.RefreshInvincibleUI();
        } else {
            Debug.Log("Not enuf coins!");
            ShowCoinAlert();
        }
    }
    
    public virtual void  PurchaseInvincibleBoost ()
    {
        int cost = playerStats.powerDurations.invincibleBoostGemCost;
        // Paid in gems, not coins. Failure shows the gem alert instead of the coin alert.
        if (playerStats.wallet.SpendGems(cost) == TransactionStatus.Successful) {
            playerStats.powerDurations.ActivateInvincibleBoostAndSave();
            this.RefreshIBoostUI();
        } else {
            Debug.Log("Not enuf gems!");
            ShowGemAlert();
        }
    }

    public virtual void  GetCoinDoublerAction ()
    {
        SceneLoadHelper.LoadStore();
    }

    public virtual void  PlayAction ()
    {
        SceneLoadHelper.LoadStage();
    }
    
    public virtual void  ShowGemAlert ()
    {
        gemAlertPanelObject.SetActive(true);
    }
    
    public virtual void  ShowCoinAlert ()
    {
        coinAlertPanelObject.SetActive(true);
    }
    
    /// <summary>
    /// Hides both alert panels at once, so one dismiss action serves either alert.
    /// </summary>
    public virtual void  DismissAlert ()
    {
        coinAlertPanelObject.SetActive(false);
        gemAlertPanelObject.SetActive(false);
    }
}
