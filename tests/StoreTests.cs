/*
 * Checks the store and the store test screen. The store shows a not-ready alert and turns 100
 * coins into one gem when the coins suffice. The test screen loads products, lists them without
 * prices and reports a refused purchase and a restore. Without a network it loads nothing.
 */
using UnityEngine;
using Xunit;

public class StoreTests
{
    [Fact]
    public void TheStoreSaysItIsNotReadyAndConvertsCoinsToAGem()
    {
        using var session = new Session();
        session.Do("press StoreButtonAction");
        Assert.Equal("shown", session.Shown("alertPanelObject"));
        Assert.StartsWith("We are working on getting the Store up and running.", session.Shown("alertMessageLabel"));
        Assert.Equal("Convert your coins to gems. 100 coins = 1 gem", session.Shown("coinToGemDescLabel"));

        // At 100 coins to a gem, 500 coins and 5 gems become 400 and 6.
        session.Do("press ConvertCoinsToGemAction");

        Assert.Equal("400", session.Shown("coinLabel"));
        Assert.Equal("6", session.Shown("gemLabel"));
        Assert.Equal("Wow! / You now have 400 coins and 6 gems. / Go grab some upgrades!", session.Shown("alertMessageLabel"));
        Assert.Contains("Scene: MainMenu", session.Do("press BackButtonAction"));
    }

    [Fact]
    public void ShortOfCoinsNoGemIsMade()
    {
        using var session = new Session();
        session.Do("press StoreButtonAction");
        // This leaves 50 coins, below the 100 one gem needs, so both balances stay as they are.
        Session.Stats.wallet.SpendCoins(450);

        session.Do("press ConvertCoinsToGemAction");

        Assert.Equal("Not enough coins!", session.Shown("alertMessageLabel"));
        Assert.Equal("50", session.Shown("coinLabel"));
        Assert.Equal("5", session.Shown("gemLabel"));
    }

    [Fact]
    public void TheStoreKitTestScreenListsTheProductsWhoseBuyIsRefused()
    {
        using var session = new Session();
        session.Do("load StoreKitTest");
        // Restore Purchases is only offered once products have loaded.
        Assert.DoesNotContain("button: Restore Purchases", session.Do("gui"));

        session.Do("tap Load Products");
        string listed = session.Do("gui");
        Assert.Contains("button: coinpack1000 (no price)", listed);
        Assert.Contains("button: gempack10 (no price)", listed);

        // Buying a product is refused as not completed; restoring after reassigning identifiers
        // shows a Restored label.
        session.Do("tap gempack10 (no price)");
        Assert.Contains("label: Transaction failed for : gempack10 :Payment not completed", session.Do("gui"));
        session.Do("tap Reassign identifiers", "tap Restore Purchases");
        Assert.Contains("label: Restored ", session.Do("gui"));
    }

    [Fact]
    public void WithoutANetworkTheStoreKitTestScreenLoadsNothing()
    {
        using var session = new Session();
        // The network is turned off after the screen loads, so the failure comes from the tap on
        // Load Products.
        session.Do("load StoreKitTest", "network off");

        session.Do("tap Load Products");

        string shown = session.Do("gui");
        Assert.Contains("label: No internet connection available!", shown);
        Assert.DoesNotContain("button: Restore Purchases", shown);
    }
}
