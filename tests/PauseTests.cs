/*
 * Checks pausing on the stage. Pausing freezes the player by stopping time and slides the pause
 * menu on screen, and resuming slides it off and lets the run go on. Going to the background
 * pauses only while no crash has happened. Leaving through play again or a menu button restores a
 * time scale of 1.
 */
using UnityEngine;
using Xunit;

public class PauseTests
{
    [Fact]
    public void PauseStopsTheRunAndSlidesTheMenuInAndResumeGoesOn()
    {
        using var session = Session.OnStage();
        // The 0.2 s after pausing let the menu finish sliding in; offset (0, 0, 0) is its
        // on-screen place.
        session.Do("run 1", "press PauseButtonClicked", "run 0.2");
        float pausedAt = Session.Player.transform.position.z;
        Assert.Equal("hidden", session.Shown("pauseButton"));
        Assert.Equal("shown at (0.0, 0.0, 0.0)", session.Shown("pauseMenuOffset"));

        session.Do("run 1");
        // While paused a further second of run moves the player not at all.
        Assert.Equal(pausedAt, Session.Player.transform.position.z);

        session.Do("press ResumeButtonClicked", "run 0.2");
        Assert.True(Session.Player.transform.position.z > pausedAt);
        // After resume the menu slides back out to x = 480.
        Assert.Equal("shown at (480.0, 0.0, 0.0)", session.Shown("pauseMenuOffset"));
        Assert.Equal("shown", session.Shown("pauseButton"));
    }

    [Fact]
    public void GoingToTheBackgroundPausesButNotAfterACrash()
    {
        using var session = Session.OnStage();
        session.Do("background");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("hidden", session.Shown("pauseButton"));

        // Hitting an enemy crashes the run and brings up the continue alert; going to the
        // background after that leaves time running.
        session.Do("press ResumeButtonClicked", "hit Enemy", "background");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("shown", session.Shown("pauseButton"));
    }

    [Fact]
    public void PlayAgainRestartsTheStageUnpaused()
    {
        using var session = Session.OnStage();
        session.Do("run 2", "press PauseButtonClicked");

        Assert.Contains("Scene: Stage", session.Do("press PlayAgainButtonClicked"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("0 m", session.Shown("distanceLabel"));
    }

    [Theory]
    [InlineData("MainMenuButtonAction", "MainMenu")]
    [InlineData("LoadUpgradesAction", "Upgrades")]
    public void ThePauseMenuLeadsToTheMainMenuAndUpgrades(string button, string scene)
    {
        using var session = Session.OnStage();
        session.Do("press PauseButtonClicked");

        Assert.Contains("Scene: " + scene, session.Do("press " + button));
        // Leaving from the pause menu sets the time scale back to 1, so the next screen does not
        // start frozen.
        Assert.Equal(1, Time.timeScale);
    }
}
