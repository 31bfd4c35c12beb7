/*
 * Flies the stage through a Session and checks the chosen aircraft, its speed, its steering and
 * the world placed around it. Positions come from Session.Player and from objects found by type or
 * name, labels through Shown. ViewportX puts the player's position in the main camera's view, so
 * steering can be judged against the screen's edges. Each "run" command gives seconds of play.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlyingTests
{
    /// <summary>
    /// Viewport x runs from 0 at the left edge of the camera's view to 1 at the right.
    /// </summary>
    static float ViewportX()
    {
        return Camera.main.WorldToViewportPoint(Session.Player.transform.position).x;
    }

    [Fact]
    public void TheChosenAircraftFliesInItsColourRampsUpAndStepsItsSpeedWithANotice()
    {
        using var session = Session.OnStage();
        Assert.Equal("Yellow", Session.Player.GetComponent<MaterialReplacer>().meshRenderers[0].material.name);
        Assert.StartsWith("Tap left or right on screen to control!", session.Shown("notificationLabel"));
        Assert.True(Session.Named("GameController").GetComponent<AudioSource>().isPlaying);

        session.Do("run 3");
        // After 3 seconds the speed reads 20 m/s, and the distance label is expected to trail the
        // player's z by 0 to 2 m.
        Assert.Equal("20.0 m/s", session.Shown("speedLabel"));
        int distance = int.Parse(session.Shown("distanceLabel").Replace(" m", ""));
        Assert.InRange(Session.Player.transform.position.z - distance, 0, 2);

        // By 5 seconds the speed step is announced; by 8 the speed reads 25 m/s and the notice has
        // faded to alpha 0.
        session.Do("run 2");
        Assert.Equal("Speed Increased!", session.Shown("notificationLabel"));
        session.Do("run 3");
        Assert.Equal("25.0 m/s", session.Shown("speedLabel"));
        Assert.Equal("Speed Increased! (alpha 0.00)", session.Shown("notificationLabel"));
    }

    [Fact]
    public void TouchAndButtonsSteerUntilTheScreensEdge()
    {
        using var session = Session.OnStage();

        // Holding left for 3 seconds should pin the player between 5% and 10% of the view from the
        // left edge, and half a second more must not move it.
        session.Do("hold left", "run 3");
        float left = Session.Player.transform.position.x;
        Assert.InRange(ViewportX(), 0.05f, 0.1f);
        session.Do("run 0.5");
        Assert.Equal(left, Session.Player.transform.position.x);

        session.Do("hold right", "run 4");
        float right = Session.Player.transform.position.x;
        Assert.True(right > 3.5f);
        session.Do("run 0.5");
        Assert.Equal(right, Session.Player.transform.position.x);

        session.Do("release", "press MovePlayerLeftAction");
        Assert.True(Session.Player.transform.position.x < right);
    }

    [Fact]
    public void WithTheAccelerometerChosenTiltSteersPastItsSensitivityOnly()
    {
        using var session = new Session();
        session.Do("load Options", "check accelerometerCheckBox", "uncheck soundCheckBox", "press BackButtonAction", "load Stage");
        Assert.StartsWith("Tilt to control!", session.Shown("notificationLabel"));
        Assert.False(Session.Named("GameController").GetComponent<AudioSource>().isPlaying);

        // A tilt of 0.1 on x is expected to stay inside the sensitivity and leave x at exactly 0,
        // while 0.5 moves the player more than 1 in a second.
        session.Do("tilt 0.1 0 -1", "run 1");
        Assert.Equal(0, Session.Player.transform.position.x);

        session.Do("tilt 0.5 0 -1", "run 1");
        Assert.True(Session.Player.transform.position.x > 1);
    }

    [Fact]
    public void EnemiesCoinsCloudsAndGroundArePlacedAheadAndRecycled()
    {
        using var session = Session.OnStage();
        // After 20 seconds everything passed must have been moved ahead again, so no enemy or coin
        // pattern is left more than 10 behind the player.
        session.Do("run 20");
        float playerZ = Session.Player.transform.position.z;
        var enemies = UnityEngine.Object.FindObjectsOfType(typeof(EnemyController)).Cast<EnemyController>().ToArray();

        Assert.Equal(6, enemies.Length);
        Assert.All(enemies, enemy => Assert.True(enemy.transform.position.z > playerZ - 10));
        Assert.All(enemies, enemy => Assert.NotEqual("Yellow", enemy.GetComponent<MaterialReplacer>().meshRenderers[0].material.name));
        Assert.Contains(enemies, enemy => enemy.shouldObstructPlayer);
        Assert.All(UnityEngine.Object.FindObjectsOfType(typeof(CoinPatternGenerator)), coins => Assert.True(((CoinPatternGenerator)coins).transform.position.z > playerZ - 10));
        Assert.All(UnityEngine.Object.FindObjectsOfType(typeof(ParticleSystem)).Cast<ParticleSystem>(), cloud => Assert.True(cloud.isPlaying && cloud.transform.position.z > Camera.main.transform.position.z));
        var powers = UnityEngine.Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(power => power.tag == "Boost" || power.tag == "Invincibility" || power.tag == "CoinMagnet");
        // Exactly one of the power-ups found by tag may lie ahead of 10 behind the player; every
        // other one must be further back.
        Assert.Single(powers, power => power.transform.position.z > playerZ - 10);
        var ground = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(plane => plane.name.StartsWith("Ground")).ToArray();
        Assert.Equal(2, ground.Length);
        Assert.All(ground, plane => Assert.True(plane.transform.position.z + 50 > playerZ - 50));
        Assert.Contains(ground, plane => plane.transform.position.z - 50 > playerZ);
    }

    [Fact]
    public void AnObstructingEnemySteersTowardThePlayerFromEitherSideAndAnotherHoldsItsLine()
    {
        using var session = Session.OnStage();
        session.Do("run 1");
        var enemies = UnityEngine.Object.FindObjectsOfType(typeof(EnemyController)).Cast<EnemyController>().ToArray();
        // Two enemies 200 ahead, one on each side, are set to obstruct, and a third on the right
        // is not; this needs at least three enemies after one second.
        float[] startX = { -3, 3, 3 };
        for (int i = 0; i < startX.Length; i++)
        {
            enemies[i].transform.position = new Vector3(startX[i], 0, Session.Player.transform.position.z + 200);
            enemies[i].shouldObstructPlayer = i < 2;
        }

        // The obstructing two must have closed in toward the centre from either side, while the
        // third keeps x 3 exactly.
        session.Do("run 5.1");

        Assert.True(enemies[0].transform.position.x > -2.5f);
        Assert.True(enemies[1].transform.position.x < 2.5f);
        Assert.Equal(3, enemies[2].transform.position.x);
    }
}
