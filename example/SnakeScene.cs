/*
 * Builds the snake scene: a camera holding the global state, a tap hint that reveals the joystick,
 * and an AI snake. The snake's head and three body parts sit under the AI root, and three loose
 * objects tagged "Tail" lie around it. Step wraps one engine frame and then parents to the AI any
 * unowned tail within 1.5 units of the head. It also logs when BackToBase flips. Play taps to
 * start and runs 360 such steps.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class SnakeScene
{
    /// <summary>
    /// Filled by Build; Step and Play read Ai, Head and Tails.
    /// </summary>
    public static GameObject Hint, Joy, Text1, Image1, Head, Base, TeamBase;
    public static GameObject[] Tails;
    public static AiControl Ai;

    /// <summary>
    /// "SampleScene" is the default name; any name other than "TEAM" builds the same scene.
    /// </summary>
    public static void Build() => Build("SampleScene");

    // sceneName "TEAM" makes the AI use TeamBase.
    public static void Build(string sceneName)
    {
        Engine.Build(sceneName, () =>
        {
            GameObject cam = Host.Make("Main Camera", tag: "MainCamera");
            cam.AddComponent<Service>();
            cam.AddComponent<GWBGlobal>().LockText = Host.Make("LockText").AddComponent<Text>();
            Joy = Host.Make("Joystick");
            Joy.AddComponent<Joystick>();
            // The joystick and the hint image start hidden. The hint component gets both of them
            // and the hint text.
            Joy.SetActive(false);
            Text1 = Host.Make("HintText");
            Text1.AddComponent<Text>().text = "Tap to start";
            Image1 = Host.Make("HintImage");
            Image1.AddComponent<Image>();
            Image1.SetActive(false);
            Hint = Host.Make("Hint", Host.Make("HintParent").transform);
            GWBDestroyAfterTime tap = Hint.AddComponent<GWBDestroyAfterTime>();
            tap.Fjoy = Joy;
            tap.ObjText1 = Text1;
            tap.ObjImage1 = Image1;

            GameObject ai = Host.Make("AI", null, new Vector3(20, 0, 20));
            // Local position zero puts the head on the AI root at (20, 0, 20). Base ends up at
            // world (10, 0, 20) and TeamBase at (20, 0, 8).
            Head = Host.Make("Head", ai.transform);
            Head.AddComponent<NavMeshAgent>();
            Head.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
            Head.AddComponent<BoxCollider>();
            Base = Host.Make("Base", ai.transform, new Vector3(-10, 0, 0));
            TeamBase = Host.Make("TeamBase", null, new Vector3(20, 0, 8));
            Ai = ai.AddComponent<AiControl>();
            Ai.wanderRadius = 10;
            Ai.TeamBase = TeamBase;
            Ai.BodyParts.Add(Head.transform);
            // Head comes first in BodyParts, then Body1 to Body3 at 1, 2 and 3 units behind it.
            for (int i = 1; i <= 3; i++) Ai.BodyParts.Add(Host.Make("Body" + i, ai.transform, new Vector3(0, 0, -i)).transform);
            // From the head at (20, 0, 20) these lie 6, 10 and about 12.8 units away.
            Vector3[] at = { new Vector3(26, 0, 20), new Vector3(20, 0, 30), new Vector3(10, 0, 28) };
            Tails = new GameObject[at.Length];
            for (int i = 0; i < at.Length; i++)
            {
                Tails[i] = Host.Make("Tail" + (i + 1), null, at[i], "Tail");
                Tails[i].AddComponent<BoxCollider>();
            }
        });
    }

    // One frame; then a tail the head touches is taken (parented to the AI), as the rest of the game does.
    public static void Step()
    {
        // The value is read before the frame so a change during that frame can be reported.
        bool back = Ai.BackToBase;
        Engine.Step();
        foreach (GameObject tail in Tails)
        {
            // The parent check stops a tail from being taken twice, and the null check skips
            // destroyed tails.
            if (tail != null && tail.transform.parent == null && Vector3.Distance(tail.transform.position, Head.transform.position) < 1.5f)
            {
                tail.transform.parent = Ai.transform;
                Console.WriteLine("[snake] took " + tail.name + ", tails tracked " + Ai.nailPurchased);
            }
        }
        // The direction of the flip picks the message: true to false means it reached the base.
        if (Ai.BackToBase != back) Console.WriteLine(back ? "[snake] at the base, starts over" : "[snake] going back to base");
    }

    public static void Play()
    {
        Host.Tap(new Vector3(540, 960, 0));
        Console.WriteLine("[snake] gameStart " + GWBGlobal.gameStart + ", joystick shown " + Joy.activeSelf + ", hint removed " + (Hint == null));
        for (int i = 0; i < 360; i++) Step();
        Console.WriteLine("[snake] head at " + Head.transform.position + ", base at " + Base.transform.position);
    }
}
