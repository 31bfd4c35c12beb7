/*
 * Drives the About and Options scenes by text commands on a Session and reads widgets back by
 * name. About's buttons are expected to open a mail link, a web link and then the main menu.
 * Choices made in Options and left by pressing Back are expected to come back after a restart.
 */
using Xunit;

public class AboutAndOptionsTests
{
    [Fact]
    public void AboutOpensTheMailAndWebsiteAddressesAndGoesBack()
    {
        using var session = new Session();
        session.Do("load About");

        Assert.Contains("Opened URL mailto:", session.Do("press EmailAction"));
        Assert.Contains("Opened URL http://", session.Do("press WebsiteAction"));
        Assert.Contains("Scene: MainMenu", session.Do("press BackButtonAction"));
    }

    [Fact]
    public void OptionsShowTheDefaultsAndBackSavesTheChoicesForTheNextLaunch()
    {
        using var session = new Session();
        session.Do("load Options");
        Assert.Equal("checked", session.Shown("touchCheckBox"));
        Assert.Equal("checked", session.Shown("mediumCheckBox"));
        Assert.Equal("checked", session.Shown("soundCheckBox"));

        // Touch is expected to read unchecked once accelerometer is checked, so the two steering
        // boxes turn each other off.
        session.Do("check accelerometerCheckBox", "check highCheckBox", "uncheck soundCheckBox", "uncheck showTutorialCheckBox");
        Assert.Equal("unchecked", session.Shown("touchCheckBox"));
        Assert.Contains("Scene: MainMenu", session.Do("press BackButtonAction"));

        session.Restart();
        session.Do("load Options");
        Assert.Equal("checked", session.Shown("accelerometerCheckBox"));
        Assert.Equal("unchecked", session.Shown("touchCheckBox"));
        Assert.Equal("checked", session.Shown("highCheckBox"));
        Assert.Equal("unchecked", session.Shown("mediumCheckBox"));
        Assert.Equal("unchecked", session.Shown("soundCheckBox"));
        Assert.Equal("unchecked", session.Shown("showTutorialCheckBox"));
    }
}
