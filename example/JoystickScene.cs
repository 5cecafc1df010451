/*
 * Builds a joystick shared by a 2D and a 3D example player, plus a tap hint with a
 * destroy-after-time component. Play drags 200 units up and right over 10 frames and holds for 0.5
 * s. It then releases and waits 1 s, then taps once, printing both players and the hint after each
 * phase.
 */
using System;
using UnityEngine;

public static class JoystickScene
{
    public static sixJoystick Joystick;
    public static GameObject Player2D, Player3D, Hint;

    public static void Build()
    {
        Engine.Build("JoystickExample", () =>
        {
            Joystick = Host.Make("sixJoystick").AddComponent<sixJoystick>();
            Player2D = Host.Make("Player2D");
            Player2D.AddComponent<sixPlayer2DExample>().joystick = Joystick;
            Player3D = Host.Make("Player3D");
            Player3D.AddComponent<sixPlayer3DExample>().joystick = Joystick;
            Hint = Host.Make("TapHint", Host.Make("HintParent").transform);
            Hint.AddComponent<SpriteRenderer>();
            Hint.AddComponent<sixdestroyAfterTime>();
        });
    }

    static void Show(string when) => Console.WriteLine("[joystick] " + when + ": 2D at " + Player2D.transform.position
        + " turned " + Player2D.transform.eulerAngles + ", 3D at " + Player3D.transform.position + " turned "
        + Player3D.transform.eulerAngles + ", hint " + (Hint == null ? "removed" : "alpha " + Hint.GetComponent<SpriteRenderer>().color.a));

    public static void Play()
    {
        Host.Drag(new Vector3(540, 960, 0), new Vector3(740, 1160, 0), 10);
        Engine.Run(0.5f);
        Show("dragged up right");
        Host.Release();
        Engine.Run(1);
        Show("released");
        Host.Tap(new Vector3(540, 960, 0));
        Show("tapped");
    }
}
