/*
 * Entry point: it picks one scene by name from the command line, runs its build and play, then
 * prints the frame count, the active scene and every active Text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Does the engine's part of loading one scene: builds it from the project's scripts, steps frames
/// with scripted pointer input, and prints what it shows.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each name maps to its builder and its scripted play, and Main runs them in that order.
    /// </summary>
    public static readonly Dictionary<string, (Action build, Action play)> Scenes = new Dictionary<string, (Action, Action)>
    {
        ["hub"] = (HubScene.Build, HubScene.Play),
        ["snowball"] = (SnowballScene.Build, SnowballScene.Play),
        ["grab"] = (GrabScene.Build, GrabScene.Play),
        ["snake"] = (SnakeScene.Build, SnakeScene.Play),
        ["joystick"] = (JoystickScene.Build, JoystickScene.Play),
        ["effects"] = (EffectsScene.Build, EffectsScene.Play),
    };

    public static int Main(string[] args)
    {
        // Anything other than exactly one known name prints the usage line and returns exit code
        // 1.
        if (args.Length != 1 || !Scenes.ContainsKey(args[0]))
        {
            Console.WriteLine("usage: dotnet run --project example -- NAME, NAME one of: " + string.Join(", ", Scenes.Keys));
            return 1;
        }
        // Engine state is reset before any scene is built.
        Engine.Reset();
        Scenes[args[0]].build();
        Scenes[args[0]].play();
        Console.WriteLine("[end] after " + Engine.FrameCount + " frames, scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        foreach (GameObject go in Engine.Objects)
        {
            UnityEngine.UI.Text text = go.GetComponent<UnityEngine.UI.Text>();
            // Only texts on objects active in the hierarchy are printed.
            if (text != null && go.activeInHierarchy) Console.WriteLine("[text] " + go.name + ": " + text.text);
        }
        return 0;
    }
}
