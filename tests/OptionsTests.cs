/*
 * Checks that Options read from an empty data folder fall back to their defaults. It also checks
 * that saved choices come back in a new Options after the engine restarts over the same folder.
 * Each test gets its own folder through TempData, which is deleted in Dispose.
 */
using System;
using Xunit;

public class OptionsTests : IDisposable
{
    readonly TempData data = new TempData();

    public void Dispose()
    {
        data.Dispose();
    }

    [Fact]
    public void NothingSavedGivesTouchControlMediumSensitivitySoundAndTutorial()
    {
        var options = new Options();
        options.Load();

        Assert.False(options.useAccelerometer);
        Assert.Equal(options.MediumSensitivity(), options.accelerometerSensitivity);
        Assert.True(options.isSoundOn);
        Assert.True(options.showTutorial);
    }

    [Fact]
    public void SavedChoicesAreReadBackAfterARestart()
    {
        var options = new Options();
        options.useAccelerometer = true;
        options.accelerometerSensitivity = options.HighSensitivity();
        options.isSoundOn = false;
        options.showTutorial = false;
        options.Save();

        // The engine restarts over the same folder, so the values read below can only come from
        // what Save wrote.
        data.Restart();
        var reloaded = new Options();
        reloaded.Load();

        Assert.True(reloaded.useAccelerometer);
        Assert.Equal(reloaded.HighSensitivity(), reloaded.accelerometerSensitivity);
        Assert.False(reloaded.isSoundOn);
        Assert.False(reloaded.showTutorial);
    }
}
