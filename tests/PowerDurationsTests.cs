/*
 * Checks power levels and the cost and duration each level maps to, using one table for boost,
 * coin magnet and invincibility. It checks that the level after another climbs by one and stops at
 * level 5. It also checks that set levels and bought extras are saved and read back by a new
 * PowerDurations after the engine restarts.
 */
using System;
using Xunit;

public class PowerDurationsTests : IDisposable
{
    readonly TempData data = new TempData();

    public void Dispose()
    {
        data.Dispose();
    }

    /// <summary>
    /// Six levels whose costs double from 100 to 1600 and whose durations run from 3 to 8 s.
    /// </summary>
    static LevelCostDurationMapping Mapping()
    {
        var mapping = new LevelCostDurationMapping();
        mapping.level0 = new CostDuration { cost = 0, duration = 3 };
        mapping.level1 = new CostDuration { cost = 100, duration = 4 };
        mapping.level2 = new CostDuration { cost = 200, duration = 5.5f };
        mapping.level3 = new CostDuration { cost = 400, duration = 6 };
        mapping.level4 = new CostDuration { cost = 800, duration = 7 };
        mapping.level5 = new CostDuration { cost = 1600, duration = 8 };
        return mapping;
    }

    static PowerDurations Durations()
    {
        var durations = new PowerDurations();
        durations.boostCostDuration = Mapping();
        durations.coinMagnetCostDuration = Mapping();
        durations.invincibleCostDuration = Mapping();
        return durations;
    }

    [Fact]
    public void NextLevelClimbsOneAtATimeAndStopsAtLevel5()
    {
        var level = PowerLevel.Level0;
        for (int i = 0; i < 4; i++)
            level = PowerLevelUtils.NextPowerLevelAfter(level);
        Assert.Equal(PowerLevel.Level4, level);
        // Four steps from Level0 reach Level4, one more reaches Level5, and Level5 stays Level5.
        Assert.Equal(PowerLevel.Level5, PowerLevelUtils.NextPowerLevelAfter(level));
        Assert.Equal(PowerLevel.Level5, PowerLevelUtils.NextPowerLevelAfter(PowerLevel.Level5));
    }

    [Fact]
    public void LevelsGiveTheirCostAndDurationAndSurviveARestart()
    {
        var durations = Durations();
        durations.Load();
        // With nothing saved, boost is at level 0, so its duration is 3 s.
        Assert.Equal(3, durations.GetCurrentBoostDuration());

        durations.SetBoostLevelAndSave(PowerLevel.Level2);
        durations.SetInvincibleLevelAndSave(PowerLevel.Level5);
        durations.ActivateInvincibleBoostAndSave();
        Assert.Equal(5.5f, durations.GetCurrentBoostDuration());
        // CostForLevel reads the cost of the level it is given, here 400 for Level3.
        Assert.Equal(400, durations.boostCostDuration.CostForLevel(PowerLevel.Level3));

        data.Restart();
        var reloaded = Durations();
        reloaded.Load();

        Assert.Equal(PowerLevel.Level2, reloaded.GetBoostLevel());
        // Coin magnet was never set and stays at Level0; invincibility at Level5 lasts 8 s.
        Assert.Equal(PowerLevel.Level0, reloaded.GetCoinMagnetLevel());
        Assert.Equal(8, reloaded.GetCurrentInvincibleDuration());
        Assert.True(reloaded.HasInvincibleBoost());
        Assert.False(reloaded.HasCoinDoubler());
    }
}
