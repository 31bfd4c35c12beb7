/*
 * Plays from the hangar into the loading screen and checks that the tip is one of three texts. It
 * then checks that one second of run fills the bar to 0.52 and that the next second opens the
 * stage at zero distance.
 */
using Xunit;

public class LoadingTests
{
    [Fact]
    public void TheLoadingScreenShowsATipAndFillsItsBarBeforeTheStage()
    {
        using var session = new Session();
        session.Do("press PlayButtonAction", "press PlayAction");
        Assert.Contains(session.Shown("tipLabel"), new[] {
            "Tip: / Tap the left or right half of the screen to steer.",
            "Tip: / Boosts, shields and magnets last longer with upgrades.",
            "Tip: / Spend gems to continue after a crash." });

        session.Do("run 1");
        Assert.Equal("0.52", session.Shown("progressSlider"));

        Assert.Contains("Scene: Stage", session.Do("run 1"));
        Assert.Equal("0 m", session.Shown("distanceLabel"));
    }
}
