/*
 * Checks the main menu as a player meets it: the balances from a new data folder, a social sign-in
 * that fails, and the buttons that open each screen or quit. It also checks the rating prompt and
 * the interstitial ad request, which depend on how many times the menu has been opened, so the
 * tests count visits with Revisit.
 */
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// Goes to About and back, so the main menu opens once more and counts one more visit; returns
    /// what was printed on the way.
    /// </summary>
    static string Revisit(Session session)
    {
        return session.Do("press AboutButtonAction", "press BackButtonAction");
    }

    [Fact]
    public void ShowsBalancesAndBestFlightAndTriesToSignIn()
    {
        using var session = new Session();

        Assert.Contains("Social: sign-in failed", session.started);
        Assert.Equal("500", session.Shown("coinLabel"));
        Assert.Equal("5", session.Shown("gemLabel"));
        Assert.Equal("Best Flight: 0 m", session.Shown("bestScoreLabel"));
    }

    [Fact]
    public void EveryThirdVisitAsksForARatingUntilRatedAndEveryFifthShowsAnAd()
    {
        using var session = new Session();
        // The launch is visit one, so this is visit two and nothing is asked.
        Revisit(session);
        Assert.Equal("hidden", session.Shown("alertPanelObject"));

        // Visit three asks for a rating; rating opens the app store page and hides the alert.
        Revisit(session);
        Assert.Equal("shown", session.Shown("alertPanelObject"));
        Assert.Contains("Opened URL market://details?id=", session.Do("press RateOnAppStore"));
        Assert.Equal("hidden", session.Shown("alertPanelObject"));

        // Visit four requests no ad, visit five does, and visit six would ask again but the game
        // has been rated.
        Assert.DoesNotContain("Chartboost", Revisit(session));
        Assert.Contains("Chartboost: interstitial asked for at Main Menu", Revisit(session));
        Revisit(session);
        Assert.Equal("hidden", session.Shown("alertPanelObject"));
    }

    [Fact]
    public void DismissingTheRatingAlertAsksAgainThreeVisitsLater()
    {
        using var session = new Session();
        Revisit(session);
        Revisit(session);
        // Dismissing at visit three defers the question, so the third return below is visit six
        // and asks again.
        session.Do("press DismissAlert");
        Assert.Equal("hidden", session.Shown("alertPanelObject"));

        Revisit(session);
        Revisit(session);
        Revisit(session);
        Assert.Equal("shown", session.Shown("alertPanelObject"));
    }

    [Theory]
    [InlineData("PlayButtonAction", "Hangar")]
    [InlineData("UpgradesButtonAction", "Upgrades")]
    [InlineData("StoreButtonAction", "Store")]
    [InlineData("OptionsButtonAction", "Options")]
    [InlineData("AboutButtonAction", "About")]
    public void EachButtonOpensItsScreen(string button, string scene)
    {
        using var session = new Session();

        Assert.Contains("Scene: " + scene, session.Do("press " + button));
    }

    [Fact]
    public void ScoresShowTheLeaderboardAndQuitOrTheBackKeyEndTheGame()
    {
        using var session = new Session();

        Assert.Contains("Social: no leaderboard to show", session.Do("press ScoresButtonAction"));
        Assert.Contains("Application quit", session.Do("key escape"));
        // Escape quit the program, so it is started again over the same data before the quit
        // button is tried.
        session.Restart();
        Assert.Contains("Application quit", session.Do("press QuitButtonAction"));
    }
}
