/*
 * Checks what survives a restart of the program over the same data folder: the wallet, the bought
 * and selected aircraft, and upgrade levels. It also checks that a damaged player data file does
 * not stop the wallet from loading.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SavingTests
{
    [Fact]
    public void CoinsGemsPowersAndTheBoughtAircraftSurviveARestart()
    {
        using var session = new Session();
        // 500 coins − 400 for the Jet − 100 for a boost level leaves 0; spending 2 of the 5 gems
        // leaves 3.
        session.Do("press PlayButtonAction", "press NextAircraftAction", "press PurchaseCurrentAircraftAction", "press UpgradeAction", "press PurchaseNextBoostLevelAction");
        Session.Stats.wallet.SpendGems(2);

        session.Restart();
        Assert.Equal("0", session.Shown("coinLabel"));
        Assert.Equal("3", session.Shown("gemLabel"));
        session.Do("press PlayButtonAction");
        Assert.Equal("Jet", session.Shown("aircraftNameLabel"));
        Assert.Equal("shown", session.Shown("playButtonObject"));
        session.Do("press UpgradeAction");
        Assert.Equal("1 of 5 stars, buy button shown", session.Shown("boostUpgradeItem"));
    }

    [Fact]
    public void ADamagedPlayerDataFileStillLetsTheWalletLoad()
    {
        using var session = new Session();
        Session.Stats.wallet.SpendGems(2);
        // The file gets text that breaks off; the wallet still loads with 3 gems, so it is read
        // from outside that file.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayerData.bin"), "<PlayerData><best");

        session.Restart();

        Assert.Equal("500", session.Shown("coinLabel"));
        Assert.Equal("3", session.Shown("gemLabel"));
    }
}
