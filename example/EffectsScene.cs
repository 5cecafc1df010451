/*
 * Builds the "EffectsDemo" scene with one host object per demo component, then plays it once.
 * Build must run before Play, since Play reads the static fields that the scene lambda fills. Play
 * advances 1.2 s of frames, which is longer than the 0.7 s duration given to each particle object.
 * It then prints one status line per object and calls the text component's event handler directly.
 */
using System;
using UnityEngine;

public static class EffectsScene
{
    /// <summary>
    /// Null until Build's scene lambda runs; Play reads every one of them.
    /// </summary>
    public static GameObject AutoRotate, Camera, Centre, RandomDir, Translate, RandomTranslate, Shuriken, ShurikenPooled, Destroyed;
    public static AnimationEventText EventText;

    // An object with a ParticleSystem that plays for 0.7 s.
    static GameObject Particles(string name)
    {
        GameObject go = Host.Make(name);
        // 0.7 s is shorter than the 1.2 s that Play runs, so all three particle objects are shown
        // after their duration has passed.
        go.AddComponent<ParticleSystem>().duration = 0.7f;
        return go;
    }

    public static void Build()
    {
        Engine.Build("EffectsDemo", () =>
        {
            AutoRotate = Host.Make("AutoRotate");
            AutoRotate.AddComponent<CFX_AutoRotate>().rotation = new Vector3(0, 90, 0);
            Centre = Host.Make("Centre", null, new Vector3(0, 0, 5));
            Camera = Host.Make("Camera", null, new Vector3(0, 0, -5));
            // The camera sits at z -5 and orbits Centre at z +5, a point 10 units in front of it.
            Camera.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = Centre.transform;
            RandomDir = Host.Make("RandomDir");
            RandomDir.AddComponent<CFX_Demo_RandomDir>();
            Translate = Host.Make("Translate");
            Translate.AddComponent<CFX_Demo_Translate>().speed = 2;
            RandomTranslate = Host.Make("RandomDirectionTranslate");
            CFX_Demo_RandomDirectionTranslate rt = RandomTranslate.AddComponent<CFX_Demo_RandomDirectionTranslate>();
            rt.speed = 2;
            rt.gravity = true;
            Shuriken = Particles("Shuriken");
            Shuriken.AddComponent<CFX_AutoDestructShuriken>();
            ShurikenPooled = Particles("ShurikenPooled");
            // Set up like Shuriken except for OnlyDeactivate, so the two results print one after
            // the other.
            ShurikenPooled.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
            Destroyed = Particles("AutoDestroy");
            Destroyed.AddComponent<AutoDestroy>();
            EventText = Host.Make("EventText").AddComponent<AnimationEventText>();
        });
    }

    /// <summary>
    /// Checks run in order: a destroyed object compares equal to null under Unity's overloaded ==,
    /// an inactive one reads "hidden", and any other prints position and Euler angles.
    /// </summary>
    static void Show(GameObject go) => Console.WriteLine("[effects] " + go.name + (go == null ? " removed" : !go.activeSelf
        ? " hidden" : " at " + go.transform.position + " turned " + go.transform.eulerAngles));

    public static void Play()
    {
        Engine.Run(1.2f);
        foreach (GameObject go in new[] { AutoRotate, Camera, RandomDir, Translate, RandomTranslate, Shuriken, ShurikenPooled, Destroyed }) Show(go);
        // The animation's event calls OnEvent by name.
        EventText.OnEvent();
    }
}
