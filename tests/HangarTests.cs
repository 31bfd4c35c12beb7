/*
 * Drives the hangar screen through a Session the way a player would, with button presses and timed
 * runs, then reads the printed screen state to check it. The tests cover browsing that wraps at
 * both ends and the camera following the shown aircraft. They also cover buying with enough or too
 * few coins, and which screens an owned or unbought aircraft can open. Every test starts from a
 * fresh data folder with the default wallet.
 */
using System;
using UnityEngine;
using Xunit;

public class HangarTests
{
    /// <summary>
    /// Presses play on the main menu, so each test starts in the hangar with the first aircraft
    /// shown; the tests below treat that aircraft as already owned.
    /// </summary>
    static Session InHangar()
    {
        var session = new Session();
        session.Do("press PlayButtonAction");
        return session;
    }

    [Fact]
    public void BrowsingWrapsAroundAndTheCameraGlidesToTheShownAircraft()
    {
        using var session = InHangar();
        Assert.Equal("Biplane", session.Shown("aircraftNameLabel"));

        // From the first aircraft, previous wraps to the last one; the three seconds of run give
        // the camera time to settle near x = 30.
        session.Do("press PreviousAircraftAction", "run 3");
        Assert.Equal("Racer", session.Shown("aircraftNameLabel"));
        Assert.Equal("Score Bonus: 25%", session.Shown("scoreBonusLabel"));
        Assert.Equal("1500", session.Shown("purchaseButtonLabel"));
        // An aircraft not yet bought shows its price on the buy button and hides play.
        Assert.Equal("hidden", session.Shown("playButtonObject"));
        Assert.InRange(Camera.main.transform.position.x, 29.9f, 30.1f);

        session.Do("press NextAircraftAction");
        Assert.Equal("Biplane", session.Shown("aircraftNameLabel"));
    }

    [Fact]
    public void BuyingWithEnoughCoinsUnlocksTheAircraftAndShortOfCoinsShowsTheAlert()
    {
        using var session = InHangar();

        // From the starting 500 coins this leaves 100, so the second aircraft costs 400; buying it
        // also makes it the current aircraft, index 1.
        session.Do("press NextAircraftAction", "press PurchaseCurrentAircraftAction");
        Assert.Equal("100", session.Shown("coinCountLabel"));
        Assert.Equal("hidden", session.Shown("purchaseButtonObject"));
        Assert.Equal("shown", session.Shown("playButtonObject"));
        Assert.Equal(1, Session.Stats.playerData.currentAircraftIndex);

        // The third aircraft costs more than the 100 coins left, so only the alert changes: no
        // coins are spent and nothing is unlocked.
        session.Do("press NextAircraftAction", "press PurchaseCurrentAircraftAction");
        Assert.Equal("shown", session.Shown("noCoinAlertObject"));
        Assert.Equal("100", session.Shown("coinCountLabel"));
        Assert.False(Session.Stats.playerData.aircrafts[2].isPurchased);
    }

    [Theory]
    [InlineData("ChangeColorAction", "PaintShop")]
    [InlineData("UpgradeAction", "Upgrades")]
    [InlineData("PlayAction", "Loading")]
    [InlineData("LoadStoreScene", "Store")]
    [InlineData("BackButtonAction", "MainMenu")]
    public void ABoughtAircraftCanBePaintedUpgradedAndFlown(string button, string scene)
    {
        using var session = InHangar();

        Assert.Contains("Scene: " + scene, session.Do("press " + button));
    }

    [Fact]
    public void AnAircraftNotBoughtCannotBePaintedUpgradedOrFlown()
    {
        using var session = InHangar();
        session.Do("press NextAircraftAction");

        Assert.DoesNotContain("Scene:", session.Do("press ChangeColorAction", "press UpgradeAction", "press PlayAction"));
        // Browsing alone never changes the current aircraft; only a purchase did so in the test
        // above.
        Assert.Equal(0, Session.Stats.playerData.currentAircraftIndex);
    }

    [Fact]
    public void UpgradesOpenedFromTheHangarGoBackToIt()
    {
        using var session = InHangar();
        session.Do("press UpgradeAction");

        // Back returns to the hangar because that is where Upgrades was opened from; opened from
        // the main menu, Back leads there instead.
        Assert.Contains("Scene: Hangar", session.Do("press BackButtonAction"));
    }
}
