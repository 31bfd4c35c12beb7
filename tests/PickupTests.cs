/*
 * Checks each pickup on the stage through what the player object shows: coin count, speed and
 * notification texts. It also inspects the player's named child objects, such as the shield and
 * boost particles, and its material. Invincibility blocks an enemy hit and can be renewed. The
 * coin magnet pulls nearby coins closer, then releases them and restores the material when it
 * ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PickupTests
{
    /// <summary>
    /// Looks only at direct children of the player and returns whether the first with that name is
    /// active; a missing child counts as not shown.
    /// </summary>
    static bool ChildShown(string name)
    {
        Transform player = Session.Player.transform;
        for (int i = 0; i < player.childCount; i++)
            if (player.GetChild(i).gameObject.name == name)
                return player.GetChild(i).gameObject.activeSelf;
        return false;
    }

    /// <summary>
    /// The first mesh renderer held by the player's MaterialReplacer stands for the player's look.
    /// </summary>
    static string PlayerMaterial()
    {
        return Session.Player.GetComponent<MaterialReplacer>().meshRenderers[0].material.name;
    }

    [Fact]
    public void ACoinIsCountedOnTopOfTheWallet()
    {
        using var session = Session.OnStage();

        session.Do("hit Coin", "hit Coin");

        // Two coins on top of the 500 already held give 502.
        Assert.Equal("502", session.Shown("coinLabel"));
    }

    [Fact]
    public void ABoostSpeedsUpWithParticlesForItsDurationAndAFlash()
    {
        using var session = Session.OnStage();
        session.Do("run 3", "hit Boost");
        Assert.Equal("Boost!", session.Shown("notificationLabel"));
        // A boost raises the speed from 25 to 30 m/s.
        Assert.Equal("30.0 m/s", session.Shown("speedLabel"));
        Assert.True(ChildShown("BoostParticlesLeft"));
        Assert.False(ChildShown("Shield"));

        // 5.1 s is longer than the 3 s a level-0 boost lasts, so the speed drops back and the
        // particles go.
        session.Do("run 5.1");

        Assert.Equal("25.0 m/s", session.Shown("speedLabel"));
        Assert.False(ChildShown("BoostParticlesRight"));
    }

    [Fact]
    public void ABoughtInvincibleBoostAlsoShields()
    {
        using var session = Session.OnStage();
        Session.Stats.powerDurations.ActivateInvincibleBoostAndSave();

        session.Do("hit Boost");

        // The notification may carry a suffix after " (", so only the text before it is compared.
        Assert.Equal("Invincible Boost!", session.Shown("notificationLabel").Split(" (")[0]);
        Assert.True(ChildShown("Shield"));
    }

    [Fact]
    public void InvincibilityShieldsFromObstaclesUntilItEnds()
    {
        using var session = Session.OnStage();
        session.Do("hit Invincibility");
        Assert.Equal("Invincible!", session.Shown("notificationLabel").Split(" (")[0]);
        Assert.True(ChildShown("Shield"));

        // A shielded hit brings no continue alert, so the run goes on.
        session.Do("hit Enemy");
        Assert.Equal("hidden", session.Shown("continueAlert"));

        // After 6.1 s the shield is gone and the same hit ends the run.
        session.Do("run 6.1", "hit Enemy");
        Assert.False(ChildShown("Shield"));
        Assert.Equal("shown", session.Shown("continueAlert"));
    }

    [Fact]
    public void ASecondInvincibilityRenewsTheShieldAndItsProtection()
    {
        using var session = Session.OnStage();
        // The second pickup comes 3 s in; the hit at 6.5 s, later than the 6.1 s that ended a
        // single shield, is still blocked.
        session.Do("hit Invincibility", "run 3", "hit Invincibility", "run 3.5", "hit Enemy");

        Assert.True(ChildShown("Shield"));
        Assert.Equal("hidden", session.Shown("continueAlert"));
    }

    [Fact]
    public void TheCoinMagnetDrawsNearCoinsInAndThenRestoresTheMaterial()
    {
        using var session = Session.OnStage();
        session.Do("hit CoinMagnet");
        Assert.Equal("Coin Magnet!", session.Shown("notificationLabel").Split(" (")[0]);
        Assert.Equal("Magnet", PlayerMaterial());
        Transform coins = ((CoinPatternGenerator)Object.FindObjectOfType(typeof(CoinPatternGenerator))).transform;
        // Puts the coin pattern 2 units to the player's side, close enough for the magnet to act.
        coins.position = Session.Player.transform.position + new Vector3(2, 0, 0);
        Transform coin = coins.GetChild(0);
        float gap = Vector3.Distance(coin.position, Session.Player.transform.position);

        session.Do("run 0.1");
        Assert.True(Vector3.Distance(coin.position, Session.Player.transform.position) < gap);

        // After 7.1 s the magnet has ended and the material is Yellow again; the coin now falls
        // behind as the player flies on, so the gap grows.
        session.Do("run 7.1");
        Assert.Equal("Yellow", PlayerMaterial());
        coins.position = Session.Player.transform.position + new Vector3(2, 0, 0);
        gap = Vector3.Distance(coin.position, Session.Player.transform.position);
        session.Do("run 0.1");
        Assert.True(Vector3.Distance(coin.position, Session.Player.transform.position) > gap);
    }
}
