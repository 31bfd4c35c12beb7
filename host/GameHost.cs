/*
 * Drives the game from typed commands in place of the engine and a player. The constructor clears
 * the shared static state, can set where saved data goes and the random seed, registers the scenes
 * and loads the main menu. Execute takes the first word of a line as the command and the rest as
 * its argument. Most commands change one piece of faked input or send one message to a scene
 * object, then call Step. Step runs one frame and, after a scene load, a second so the new scene
 * has started. show and gui only read the current state.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the engine's part: starts the game at the main menu and turns typed commands into the
/// taps, tilts and collisions a player gives. Each command that acts runs one frame of 1/30 s, and
/// one more when the frame loaded a scene, so the new scene has started.
/// </summary>
public class GameHost
{
    /// <summary>
    /// One frame lasts 1/30 s, so "run 2" advances Math.Round(2 / (1/30)) = 60 frames.
    /// </summary>
    const float FRAME_SECONDS = 1.0f / 30;

    public GameHost(string dataPath, int? seed)
    {
        // Static state outlives any one host, so it is cleared before the first scene loads;
        // otherwise a previous host's stage request and PlayerStats flag would carry into this
        // run.
        PlayerLoop.Reset();
        PlayerStats.firstInstanceInitialized = false;
        FakeLoaderManager.nextSceneName = null;
        // With no --data, Application.persistentDataPath keeps whatever value it already holds.
        if (dataPath != null)
            Application.persistentDataPath = dataPath;
        if (seed != null)
            UnityEngine.Random.seed = seed.Value;
        // The scene builders must be registered before the first LoadLevel, because loading a
        // scene runs its registered builder.
        Scenes.Register();
        Application.LoadLevel(SceneLoadHelper.MAIN_SCENE_NAME);
        // The load takes effect during a frame, so Step runs it and then runs the new scene's
        // first frame.
        Step();
    }

    /// <summary>
    /// Carries out one command line; answers false once the game should stop.
    /// </summary>
    public bool Execute(string line)
    {
        // A count of 2 keeps the argument whole: "tilt 0 1 -1" gives "tilt" and "0 1 -1". A blank
        // line gives no words and is ignored without running a frame.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        // A missing argument becomes the empty string, which each helper then rejects or fails to
        // find.
        string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0])
        {
            case "quit":
                return false;
            case "show":
                Show();
                break;
            case "gui":
                // Only prints what GUI recorded as drawn; no frame runs.
                foreach (string drawn in GUI.drawn)
                    Console.WriteLine(drawn);
                break;
            case "press":
                Press(argument);
                break;
            case "click":
                Click(argument);
                break;
            case "check":
            case "uncheck":
                Check(argument, words[0] == "check");
                break;
            case "run":
                Run(argument);
                break;
            case "hold":
                Hold(argument);
                break;
            case "release":
                // Only the finger is lifted; mousePosition keeps the last hold position.
                Input.fingerDown = false;
                Step();
                break;
            case "tilt":
                Tilt(argument);
                break;
            case "key":
                Key(argument);
                break;
            case "hit":
                Hit(argument);
                break;
            case "background":
                // Every GameObject receives OnApplicationPause(true), as if the app went to the
                // background; no resume message follows.
                foreach (Object found in Object.FindObjectsOfType(typeof(GameObject)))
                    ((GameObject)found).SendMessage("OnApplicationPause", true);
                Step();
                break;
            case "tap":
                Tap(argument);
                break;
            case "network":
                Network(argument);
                break;
            case "load":
                Load(argument);
                break;
            default:
                Console.WriteLine("Unknown command " + words[0]);
                break;
        }
        // The game may request a quit during a frame. That ends the command loop even when the
        // command itself was not quit.
        return !Application.quitRequested;
    }

    void Step()
    {
        // Frame returns true when the frame loaded a scene; the extra frame lets that scene's
        // objects start before the next command.
        if (PlayerLoop.Frame(FRAME_SECONDS))
        {
            PlayerLoop.Frame(FRAME_SECONDS);
            Console.WriteLine("Scene: " + Application.loadedLevelName);
        }
    }

    /// <summary>
    /// The scene, each active label, checkbox and slider, each GameObject field of the scene's
    /// manager, the camera and, on the stage, the player.
    /// </summary>
    void Show()
    {
        Console.WriteLine("Scene: " + Application.loadedLevelName);
        foreach (Object found in Object.FindObjectsOfType(typeof(GameObject)))
        {
            GameObject gameObject = (GameObject)found;
            UILabel label = gameObject.GetComponent<UILabel>();
            UICheckbox checkbox = gameObject.GetComponent<UICheckbox>();
            UISlider slider = gameObject.GetComponent<UISlider>();
            if (label != null)
                Console.WriteLine(gameObject.name + ": " + label.text.Replace("\n", " / ") + (label.alpha < 1 ? string.Format(CultureInfo.InvariantCulture, " (alpha {0:F2})", label.alpha) : string.Empty));
            if (checkbox != null)
                Console.WriteLine(gameObject.name + ": " + (checkbox.isChecked ? "checked" : "unchecked"));
            if (slider != null)
                Console.WriteLine(gameObject.name + ": " + slider.sliderValue.ToString("F2", CultureInfo.InvariantCulture));
        }
        // Reads the public instance fields of the last manager the scene builder created.
        foreach (FieldInfo field in Scenes.manager.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            GameObject gameObject = field.GetValue(Scenes.manager) as GameObject;
            UpgradeGridItem item = field.GetValue(Scenes.manager) as UpgradeGridItem;
            // Prefab templates are skipped because they are not objects in play. A position is
            // printed only for objects that carry a TweenPosition.
            if (gameObject != null && !Scenes.prefabs.Contains(gameObject))
                Console.WriteLine(field.Name + ": " + (gameObject.activeSelf ? "shown" : "hidden") + (gameObject.GetComponent<TweenPosition>() != null ? " at " + gameObject.transform.localPosition : string.Empty));
            if (item != null)
                Console.WriteLine(field.Name + ": " + Array.FindAll(item.stars, star => star.activeSelf).Length + " of " + item.stars.Length + " stars, buy button " + (item.buyButtonObject.activeSelf ? "shown" : "hidden"));
        }
        if (Camera.main != null)
            Console.WriteLine("camera: " + Camera.main.transform.position);
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // The player line appears only on the stage and expects the player object to carry a
        // Motor.
        if (Application.loadedLevelName == SceneLoadHelper.STAGE_SCENE_NAME && player != null)
            Console.WriteLine("player: " + player.transform.position + ", speed " + player.GetComponent<Motor>().forwardSpeed.ToString("F1", CultureInfo.InvariantCulture));
    }

    void Press(string action)
    {
        // Takes the first behaviour found that has a parameterless instance method with that name,
        // public or not. SendMessage then reaches every component on that object with the method.
        // At most one object is pressed.
        foreach (Object found in Object.FindObjectsOfType(typeof(MonoBehaviour)))
            if (found.GetType().GetMethod(action, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                ((MonoBehaviour)found).gameObject.SendMessage(action);
                Step();
                return;
            }
        Console.WriteLine("No button does " + action + " here");
    }

    void Click(string name)
    {
        GameObject gameObject = Find(name);
        if (gameObject == null)
            return;
        // Sends OnClick, the message NGUI sends to a tapped widget.
        gameObject.SendMessage("OnClick");
        Step();
    }

    void Check(string name, bool isChecked)
    {
        GameObject gameObject = Find(name);
        UICheckbox checkbox = gameObject == null ? null : gameObject.GetComponent<UICheckbox>();
        if (gameObject != null && checkbox == null)
            Console.WriteLine(name + " is no checkbox");
        if (checkbox == null)
            return;
        // The checkbox value is set directly rather than by sending a click.
        checkbox.isChecked = isChecked;
        Step();
    }

    void Run(string seconds)
    {
        // Invariant culture, so "0.5" parses the same whatever the machine's locale.
        if (!float.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out float time))
        {
            Console.WriteLine("run takes seconds, not " + seconds);
            return;
        }
        bool loaded = false;
        // Runs round(seconds / frame) frames, e.g. 0.5 s gives 15 frames; zero or negative gives
        // none. It stops early once the game requests a quit.
        for (int frame = 0; frame < Math.Round(time / FRAME_SECONDS) && !Application.quitRequested; frame++)
        {
            loaded = PlayerLoop.Frame(FRAME_SECONDS);
            if (loaded)
                Console.WriteLine("Scene: " + Application.loadedLevelName);
        }
        // A load in an earlier frame is started by the frames that follow it. Only a load in the
        // last frame needs this extra frame.
        if (loaded)
            PlayerLoop.Frame(FRAME_SECONDS);
    }

    void Hold(string side)
    {
        if (side != "left" && side != "right")
        {
            Console.WriteLine("hold takes left or right, not " + side);
            return;
        }
        Input.fingerDown = true;
        // The finger lands at a quarter or three quarters of the screen width, at half height, and
        // stays down until release.
        Input.mousePosition = new Vector3(Screen.width * (side == "left" ? 0.25f : 0.75f), Screen.height * 0.5f, 0);
        Step();
    }

    void Tilt(string values)
    {
        string[] parts = values.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] axes = new float[3];
        for (int i = 0; i < axes.Length; i++)
            if (parts.Length != axes.Length || !float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out axes[i]))
            {
                Console.WriteLine("tilt takes three numbers X Y Z");
                return;
            }
        // The tilt persists for every later frame until it is changed.
        Input.acceleration = new Vector3(axes[0], axes[1], axes[2]);
        Step();
    }

    void Key(string key)
    {
        if (key != "escape")
        {
            Console.WriteLine("Unknown key " + key);
            return;
        }
        // The escape key counts as released for exactly one frame, then it is cleared so later
        // frames do not see it again.
        Input.releasedKey = KeyCode.Escape;
        Step();
        Input.releasedKey = KeyCode.None;
    }

    /// <summary>
    /// The player's collider meets the nearest object with a collider whose root has the tag.
    /// </summary>
    void Hit(string tag)
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        Collider nearest = null;
        foreach (Object found in Object.FindObjectsOfType(typeof(Collider)))
        {
            Collider collider = (Collider)found;
            // Tags are compared on the collider's root, so colliders on children of a tagged
            // object count. Colliders in the player's own hierarchy are skipped. With no player,
            // every collider is skipped.
            if (player == null || collider.transform.root.tag != tag || collider.transform.root == player.transform)
                continue;
            // Distance is measured between transform positions. On a tie, the collider found first
            // is kept.
            if (nearest == null || Vector3.Distance(collider.transform.position, player.transform.position) < Vector3.Distance(nearest.transform.position, player.transform.position))
                nearest = collider;
        }
        if (nearest == null)
        {
            Console.WriteLine(player == null ? "No player here" : "Nothing tagged " + tag + " here");
            return;
        }
        // Only the player gets OnTriggerEnter, with the chosen collider as its argument; the other
        // object gets no message.
        player.SendMessage("OnTriggerEnter", nearest);
        Step();
    }

    void Tap(string text)
    {
        // GUI records buttons as "button: " plus their text. Only a button drawn in an earlier
        // frame can be tapped.
        if (!GUI.drawn.Contains("button: " + text))
        {
            Console.WriteLine("No button " + text + " on screen");
            return;
        }
        GUI.tapped = text;
        Step();
    }

    void Network(string state)
    {
        if (state != "off" && state != "on")
        {
            Console.WriteLine("network takes off or on, not " + state);
            return;
        }
        // "on" sets the reachability to a local-network connection.
        Application.internetReachability = state == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        Step();
    }

    void Load(string scene)
    {
        // Only names that Scenes.Register recorded can be loaded.
        if (!Scenes.names.Contains(scene))
        {
            Console.WriteLine("Unknown scene " + scene);
            return;
        }
        Application.LoadLevel(scene);
        Step();
    }

    /// <summary>
    /// Returns the first GameObject whose name matches exactly. Otherwise it prints a message and
    /// returns null, and callers then do nothing.
    /// </summary>
    static GameObject Find(string name)
    {
        foreach (Object found in Object.FindObjectsOfType(typeof(GameObject)))
            if (found.name == name)
                return (GameObject)found;
        Console.WriteLine("Nothing named " + name + " here");
        return null;
    }
}
