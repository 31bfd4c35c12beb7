using System;
using System.IO;
using UnityEngine;

/// <summary>
/// A fresh start of the engine whose saved data goes to a new folder, removed afterwards.
/// </summary>
public sealed class TempData : IDisposable
{
    public readonly string path = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    public TempData()
    {
        Restart();
    }

    /// <summary>
    /// Starts the engine again over the same saved files, as a new launch of the game does.
    /// </summary>
    public void Restart()
    {
        PlayerLoop.Reset();
        Application.persistentDataPath = path;
    }

    public void Dispose()
    {
        if (Directory.Exists(path))
            Directory.Delete(path, true);
    }
}
