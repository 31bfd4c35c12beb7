/*
 * Checks the paint shop reached from the hangar. Opening it requests an interstitial ad. The
 * preview cycles through colours with wrap-around, and buying the shown colour spends coins, saves
 * it on the first aircraft and returns to the hangar. With too few coins only the alert appears.
 */
using UnityEngine;
using Xunit;

public class PaintShopTests
{
    /// <summary>
    /// Takes the material name of the first mesh renderer found, which these tests treat as the
    /// preview aircraft.
    /// </summary>
    static string PreviewColor()
    {
        return ((MeshRenderer)Object.FindObjectOfType(typeof(MeshRenderer))).material.name;
    }

    static Session InPaintShop(out string opened)
    {
        var session = new Session();
        opened = session.Do("press PlayButtonAction", "press ChangeColorAction");
        return session;
    }

    [Fact]
    public void PreviewWrapsAroundAndBuyingTheShownColourSavesItAndGoesBack()
    {
        using var session = InPaintShop(out string opened);
        Assert.Contains("Chartboost: interstitial asked for at Paint Shop", opened);
        Assert.Equal("Yellow", PreviewColor());
        // The preview starts at the aircraft's current colour, Yellow, and the current colour has
        // no buy button.
        Assert.Equal("hidden", session.Shown("purchaseButtonObject"));

        session.Do("press PreviousColorAction");
        Assert.Equal("Blue", PreviewColor());
        Assert.Equal("shown", session.Shown("purchaseButtonObject"));
        // Colours run Blue, Yellow, Red, so two steps forward from Blue pass Yellow and land on
        // Red.
        session.Do("press NextColorAction", "press NextColorAction");
        Assert.Equal("Red", PreviewColor());

        string bought = session.Do("press PurchaseCurrentColorAction");
        Assert.Contains("Scene: Hangar", bought);
        Assert.Contains("Social: achievement com.zendatro.skyRush.repaint at 100%", bought);
        // 500 − 475 gives a colour price of 25 coins.
        Assert.Equal("475", session.Shown("coinCountLabel"));
        Assert.Equal(AircraftColor.Red, Session.Stats.playerData.aircrafts[0].currentColor);
        Assert.Equal("Red", PreviewColor());
    }

    [Fact]
    public void ShortOfCoinsTheColourIsNotBoughtAndTheAlertShows()
    {
        using var session = InPaintShop(out _);
        // This leaves 20 coins, below the 25 a colour costs.
        Session.Stats.wallet.SpendCoins(480);

        session.Do("press NextColorAction", "press PurchaseCurrentColorAction");

        Assert.Equal("shown", session.Shown("noCoinAlertObject"));
        Assert.Equal("20", session.Shown("coinCountLabel"));
        Assert.Equal(AircraftColor.Yellow, Session.Stats.playerData.aircrafts[0].currentColor);
    }

    [Theory]
    [InlineData("BackButtonAction", "Hangar")]
    [InlineData("LoadStoreScene", "Store")]
    public void BackAndStoreLeaveThePaintShop(string button, string scene)
    {
        using var session = InPaintShop(out _);

        Assert.Contains("Scene: " + scene, session.Do("press " + button));
    }
}
