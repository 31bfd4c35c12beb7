/*
 * Plays the stage through a Session and checks what a crash into an enemy leads to. The run stops
 * while a continue dialog counts down. Paying gems resumes flight at a cost that rises by one per
 * crash. Refusing, letting the countdown run out or asking for more gems ends the run and reports
 * the score.
 */
using UnityEngine;
using Xunit;

public class CrashTests
{
    [Fact]
    public void ACrashExplodesAndOffersAContinueWhoseGemCostRises()
    {
        using var session = Session.OnStage();
        session.Do("run 1", "hit Enemy");
        Assert.Equal("shown", session.Shown("continueAlert"));
        Assert.Equal("X 1", session.Shown("continueCostLabel"));
        GameObject explosion = Session.Named("Explosion");
        Assert.NotNull(explosion);
        // The player's z is taken at the crash and compared after another second, so no forward
        // motion is expected while the dialog is open, even as the slider falls below full.
        float stoppedAt = Session.Player.transform.position.z;
        session.Do("run 1");
        Assert.Equal(stoppedAt, Session.Player.transform.position.z);
        Assert.Equal("0.89", session.Shown("continueSlider"));

        session.Do("press ContinueYesAction", "run 1");
        Assert.Equal("hidden", session.Shown("continueAlert"));
        Assert.False(explosion.activeSelf);
        Assert.True(Session.Player.transform.position.z > stoppedAt);
        // Paying 1 leaves 4, so the run starts with 5 gems; the next crash costs 2, and 4 - 2
        // leaves the 2 checked below.
        Assert.Equal(4, Session.Stats.wallet.GetGems());

        session.Do("run 5.1", "hit Enemy");
        Assert.Equal("X 2", session.Shown("continueCostLabel"));
        session.Do("press ContinueYesAction", "run 6.1", "hit Enemy");
        Assert.Equal(2, Session.Stats.wallet.GetGems());
        Assert.Equal("X 3", session.Shown("continueCostLabel"));

        // With 2 gems the cost of 3 can't be paid: the gem alert shows instead, nothing is taken,
        // and no score goes out until GemsOk ends the run.
        string refused = session.Do("press ContinueYesAction");
        Assert.Equal("shown", session.Shown("gemAlert"));
        Assert.Equal(2, Session.Stats.wallet.GetGems());
        Assert.DoesNotContain("Social: score", refused);
        Assert.Contains("Social: score", session.Do("press GemsOkAction"));
    }

    [Fact]
    public void RefusingEndsTheRunBankingDoubledCoinsAndTheBonusDistance()
    {
        using var session = Session.OnStage();
        Session.Stats.playerData.aircrafts[1].isPurchased = true;
        Session.Stats.playerData.currentAircraftIndex = 1;
        Session.Stats.powerDurations.ActivateCoinDoublerAndSave();
        session.Do("press PlayAgainButtonClicked", "run 2", "hit Coin", "hit Coin", "hit Coin", "hit Enemy");
        int distance = (int)Session.Player.transform.position.z;

        string ended = session.Do("press ContinueNoAction", "run 0.2");

        // Worked numbers: the wallet starts at 500, as 501 after one coin in the last test shows,
        // and three coins doubled add 6, giving 506.
        Assert.Equal("506", session.Shown("coinLabel"));
        Assert.Equal("3 X 2", session.Shown("gameOver.coinsCollectedLabel"));
        Assert.Equal(distance + " m", session.Shown("gameOver.distanceLabel"));
        // The bonus is a tenth of the distance by integer division, so 43 m would show a 4 m bonus
        // and 47 m in total, which is also the best distance and the reported score.
        Assert.Equal(distance / 10 + " m", session.Shown("gameOver.bonusDistanceLabel"));
        Assert.Equal(distance + distance / 10 + " m", session.Shown("gameOver.totalDistanceLabel"));
        Assert.Equal("New record!", session.Shown("gameOver.newRecordLabel"));
        Assert.Equal("How about another run?", session.Shown("gameOver.titleLabel"));
        Assert.Equal(distance + distance / 10, Session.Stats.playerData.bestDistance);
        Assert.Contains("Social: score " + (distance + distance / 10) + " for com.zendatro.skyRush.leaderboard", ended);
        Assert.Contains("Social: achievement com.zendatro.skyRush.rookie at 100%", ended);
        Assert.Contains("Chartboost: interstitial asked for at Stage", ended);
        Assert.Equal("shown at (0.0, 0.0, 0.0)", session.Shown("gameOverMenuOffset"));
    }

    [Fact]
    public void ALongerRunEarnsItsTierAndAShorterOneNoRecord()
    {
        using var session = Session.OnStage();
        session.Do("run 38", "hit Enemy", "press ContinueNoAction");
        long best = Session.Stats.playerData.bestDistance;
        Assert.InRange(best, 1000, 1499);
        Assert.Equal("You are getting good at this!", session.Shown("gameOver.titleLabel"));

        string shorter = session.Do("press PlayAgainButtonClicked", "run 20", "hit Enemy", "press ContinueNoAction");

        Assert.Equal("You need some practice!", session.Shown("gameOver.titleLabel"));
        Assert.Equal("", session.Shown("gameOver.newRecordLabel"));
        Assert.DoesNotContain("Social: achievement", shorter);
        Assert.Equal(best, Session.Stats.playerData.bestDistance);
    }

    [Fact]
    public void TheCountdownRunningOutEndsTheRun()
    {
        using var session = Session.OnStage();
        // Nine seconds after the crash the dialog still shows; 1.1 seconds more runs the countdown
        // out and ends the run with the score reported.
        session.Do("run 1", "hit Enemy", "run 9");
        Assert.Equal("shown", session.Shown("continueAlert"));

        Assert.Contains("Social: score", session.Do("run 1.1"));
        Assert.Equal("hidden", session.Shown("continueAlert"));
    }

    [Fact]
    public void GetGemsEndsTheRunAndOpensTheStore()
    {
        using var session = Session.OnStage();
        session.Do("hit Coin", "hit Enemy");

        string ended = session.Do("press GetGemsAction");

        Assert.Contains("Social: score", ended);
        Assert.Contains("Scene: Store", ended);
        // The coin is banked on top of the starting 500 even though the run ends by going to the
        // store.
        Assert.Equal("501", session.Shown("coinLabel"));
    }
}
