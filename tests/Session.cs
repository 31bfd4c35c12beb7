using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The program as a player meets it: the host started over a data folder of its own, with what
/// it prints caught. The engine's log is left out.
/// </summary>
public sealed class Session : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter standardOutput = Console.Out;
    readonly TextWriter standardError = Console.Error;
    readonly TempData data = new TempData();
    GameHost host;

    public Session()
    {
        Console.SetOut(output);
        Console.SetError(TextWriter.Null);
        Restart();
    }

    /// <summary>What the program printed as it started.</summary>
    public string started { get; private set; }

    public static PlayerStats Stats
    {
        get { return (PlayerStats)UnityEngine.Object.FindObjectOfType(typeof(PlayerStats)); }
    }

    public static GameObject Player
    {
        get { return GameObject.FindGameObjectWithTag("Player"); }
    }

    /// <summary>
    /// The first active object of the scene with that name.
    /// </summary>
    public static GameObject Named(string name)
    {
        foreach (UnityEngine.Object found in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
            if (found.name == name)
                return (GameObject)found;
        return null;
    }

    /// <summary>
    /// A new session on the stage, as `load Stage` brings it up.
    /// </summary>
    public static Session OnStage()
    {
        var session = new Session();
        session.Do("load Stage");
        return session;
    }

    /// <summary>
    /// Quits and starts the program again over the same saved data.
    /// </summary>
    public void Restart()
    {
        output.GetStringBuilder().Clear();
        host = new GameHost(data.path, 7);
        started = output.ToString();
    }

    public string Do(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands)
            host.Execute(command);
        return output.ToString();
    }

    /// <summary>
    /// What `show` prints for that name, or null when it prints nothing for it.
    /// </summary>
    public string Shown(string name)
    {
        foreach (string line in Do("show").Split('\n'))
            if (line.StartsWith(name + ": "))
                return line.Substring(name.Length + 2).TrimEnd('\r');
        return null;
    }

    public void Dispose()
    {
        Console.SetOut(standardOutput);
        Console.SetError(standardError);
        data.Dispose();
    }
}
