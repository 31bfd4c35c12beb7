/*
 * Checks how PlayerData saves and loads, using two aircraft built per test over an empty data
 * folder. It checks that a saved record loads back over freshly built aircraft without replacing
 * their prefabs. It checks that with no file the defaults stay, and that a flight becomes the best
 * distance only if it is strictly longer.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayerDataTests : IDisposable
{
    readonly TempData data = new TempData();
    readonly GameObject biplanePrefab = PlayerLoop.CreatePrefab("Biplane");
    readonly GameObject jetPrefab = PlayerLoop.CreatePrefab("Jet");

    public void Dispose()
    {
        data.Dispose();
    }

    /// <summary>
    /// Owns the Biplane and prices the Jet at 400; the prefabs are created once per test, so the
    /// same objects can be checked after Load.
    /// </summary>
    PlayerData Fresh()
    {
        var playerData = new PlayerData();
        playerData.aircrafts = new Aircraft[] {
            new Aircraft { name = "Biplane", isPurchased = true, prefab = biplanePrefab },
            new Aircraft { name = "Jet", cost = 400, prefab = jetPrefab } };
        return playerData;
    }

    [Fact]
    public void SavedDataLoadsIntoTheAircraftAndKeepsTheirPrefabs()
    {
        var playerData = Fresh();
        playerData.aircrafts[1].isPurchased = true;
        playerData.aircrafts[1].currentColor = AircraftColor.Pink;
        playerData.currentAircraftIndex = 1;
        // No Save call appears; the test relies on AddDistance writing the whole record, including
        // the fields set above.
        playerData.AddDistance(250);

        var loaded = Fresh();
        loaded.Load();

        Assert.Equal(1, loaded.currentAircraftIndex);
        Assert.Equal(250, loaded.bestDistance);
        Assert.True(loaded.aircrafts[1].isPurchased);
        Assert.Equal(AircraftColor.Pink, loaded.aircrafts[1].currentColor);
        // The prefab comes back as the same object, so Load keeps each aircraft's prefab instead
        // of taking one from the file.
        Assert.Same(jetPrefab, loaded.aircrafts[1].prefab);
    }

    [Fact]
    public void WithoutASavedFileTheDefaultsStay()
    {
        var playerData = Fresh();
        playerData.Load();

        Assert.False(playerData.aircrafts[1].isPurchased);
        Assert.Equal(0, playerData.bestDistance);
    }

    [Fact]
    public void OnlyAGreaterDistanceIsANewBest()
    {
        var playerData = Fresh();

        // 300 beats 0; an equal 300 and a shorter 120 do not, yet each adds to the total: 300 +
        // 300 + 120 = 720.
        Assert.Equal(DistanceMetrics.BestDistance, playerData.AddDistance(300));
        Assert.Equal(DistanceMetrics.None, playerData.AddDistance(300));
        Assert.Equal(DistanceMetrics.None, playerData.AddDistance(120));
        Assert.Equal(300, playerData.bestDistance);
        Assert.Equal(720, playerData.totalDistanceTravelled);
    }
}
