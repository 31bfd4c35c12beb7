/*
 * Checks the upgrades screen opened from the main menu. Each power's item shows stars for its
 * level, its current duration, the next level's cost and the duration that level gives. Buying
 * spends coins, or gems for the invincible boost, and moves the level up. With too little of
 * either only an alert appears. Levels and extras set directly show once the screen is opened
 * again.
 */
using Xunit;

public class UpgradesTests
{
    /// <summary>
    /// Opens upgrades from the main menu, so Back leads to the main menu.
    /// </summary>
    static Session InUpgrades()
    {
        var session = new Session();
        session.Do("press UpgradesButtonAction");
        return session;
    }

    [Fact]
    public void BuyingTheNextLevelAddsAStarAndShowsTheLevelAfterIt()
    {
        using var session = InUpgrades();
        // At level 0 the item shows no stars, the current 3 s duration, the 100-coin price of
        // level 1 and the 4 s that level 1 gives.
        Assert.Equal("0 of 5 stars, buy button shown", session.Shown("boostUpgradeItem"));
        Assert.Equal("Boost (3.00 s)", session.Shown("boostUpgradeItem.titleLabel"));
        Assert.Equal("100", session.Shown("boostUpgradeItem.costLabel"));
        Assert.Equal("Increase boost duration to 4.00 seconds.", session.Shown("boostUpgradeItem.descriptionLabel"));

        session.Do("press PurchaseNextBoostLevelAction", "press PurchaseNextCoinMagnetLevelAction", "press PurchaseNextInvincibilityLevelAction");

        // Three purchases at 100 coins each take 500 down to 200.
        Assert.Equal("200", session.Shown("coinLabel"));
        Assert.Equal("1 of 5 stars, buy button shown", session.Shown("boostUpgradeItem"));
        Assert.Equal("Boost (4.00 s)", session.Shown("boostUpgradeItem.titleLabel"));
        Assert.Equal("200", session.Shown("boostUpgradeItem.costLabel"));
        // After one level each, coin magnet and invincibility last 6.50 s and 5.00 s, so each
        // power has its own duration table.
        Assert.Equal("Coin Magnet (6.50 s)", session.Shown("coinMagnetUpgradeItem.titleLabel"));
        Assert.Equal("Invincibility (5.00 s)", session.Shown("invincibilityUpgradeItem.titleLabel"));
        Assert.Equal(PowerLevel.Level1, Session.Stats.powerDurations.GetBoostLevel());
    }

    [Fact]
    public void ShortOfCoinsOrGemsNothingIsBoughtAndTheAlertShows()
    {
        using var session = InUpgrades();
        // This leaves 50 coins, below the 100 for the next boost level, so the alert shows and the
        // level stays 0.
        Session.Stats.wallet.SpendCoins(450);

        session.Do("press PurchaseNextBoostLevelAction");
        Assert.Equal("shown", session.Shown("coinAlertPanelObject"));
        Assert.Equal("50", session.Shown("coinLabel"));
        Assert.Equal(PowerLevel.Level0, Session.Stats.powerDurations.GetBoostLevel());

        // DismissAlert hides the coin alert; the invincible boost is paid in gems, and 5 are not
        // enough.
        session.Do("press DismissAlert", "press PurchaseInvincibleBoost");
        Assert.Equal("hidden", session.Shown("coinAlertPanelObject"));
        Assert.Equal("shown", session.Shown("gemAlertPanelObject"));
        Assert.False(Session.Stats.powerDurations.HasInvincibleBoost());
    }

    [Fact]
    public void TheInvincibleBoostIsBoughtWithGems()
    {
        using var session = InUpgrades();
        // 5 + 5 = 10 gems, and buying leaves 0, so the invincible boost costs 10.
        Session.Stats.wallet.AddGemsAndSave(5);

        session.Do("press PurchaseInvincibleBoost");

        Assert.Equal("0", session.Shown("gemLabel"));
        Assert.Equal("hidden", session.Shown("invBoostBuyButtonObject"));
        Assert.Equal("Every boost grants you invincibility too! (Purchased)", session.Shown("invBoostDescLabel"));
    }

    [Fact]
    public void TheTopLevelAndABoughtCoinDoublerShowAsSuch()
    {
        using var session = InUpgrades();
        Session.Stats.powerDurations.SetCoinMagnetLevelAndSave(PowerLevel.Level5);
        Session.Stats.powerDurations.ActivateCoinDoublerAndSave();

        // The levels were changed without the screen, so leaving and coming back makes it read
        // them again.
        session.Do("press BackButtonAction", "press UpgradesButtonAction");

        // At level 5 the buy button is hidden and the description says Maximum!.
        Assert.Equal("5 of 5 stars, buy button hidden", session.Shown("coinMagnetUpgradeItem"));
        Assert.Equal("Maximum!", session.Shown("coinMagnetUpgradeItem.descriptionLabel"));
        Assert.Equal("Purchased", session.Shown("coinDoublerLabel"));
    }

    [Theory]
    [InlineData("BackButtonAction", "MainMenu")]
    [InlineData("GetCoinsAction", "Store")]
    [InlineData("GetCoinDoublerAction", "Store")]
    [InlineData("PlayAction", "Loading")]
    public void EachButtonOpensItsScreen(string button, string scene)
    {
        using var session = InUpgrades();

        Assert.Contains("Scene: " + scene, session.Do("press " + button));
    }
}
