using System;
using System.IO;
using UnityEngine;
using Xunit;

public class EffectsTests
{
    /// <summary>
    /// Passes when the object is less than 0.01 units from the expected point, and the failure
    /// message gives the object's name and actual position.
    /// </summary>
    static void Near(Vector3 expected, GameObject go) => Assert.True(Vector3.Distance(expected, go.transform.position) < 0.01f, go.name + " at " + go.transform.position);

    [Fact]
    public void EffectsTurnAndMoveBySpeedAndTheirStartDirection()
    {
        Engine.Reset();
        // The flag is static and outlives this test, so it is set back to true before the test
        // ends.
        CFX_Demo_RotateCamera.rotating = true;
        EffectsScene.Build();
        Engine.Run(1);
        // Precision 1 compares after rounding to one decimal place, so a y angle between 89.95 and
        // 90.05 passes.
        Assert.Equal(90, EffectsScene.AutoRotate.transform.eulerAngles.y, 1);
        Near(new Vector3(-5, 0, -3.66f), EffectsScene.Camera);
        Assert.NotEqual(0, EffectsScene.RandomDir.transform.eulerAngles.y);
        Assert.NotEqual(0, EffectsScene.Translate.transform.eulerAngles.z);
        Near(new Vector3(0, 0, 2), EffectsScene.Translate);
        Assert.Equal(-9.81f, EffectsScene.RandomTranslate.transform.position.y, 2);
        Assert.True(EffectsScene.RandomTranslate.transform.position.z > 0);
        CFX_Demo_RotateCamera.rotating = false;
        Vector3 camera = EffectsScene.Camera.transform.position;
        // With the flag off, half a second of frames must leave the camera where it was.
        Engine.Run(0.5f);
        CFX_Demo_RotateCamera.rotating = true;
        Near(camera, EffectsScene.Camera);
    }

    [Fact]
    public void DeadParticlesRemoveOrHideTheirObjectCheckedEveryHalfSecond()
    {
        Engine.Reset();
        EffectsScene.Build();
        Engine.Run(0.9f);
        // The overloaded == also treats destroyed objects as null, so a destroyed object passes
        // this check.
        Assert.True(EffectsScene.Destroyed == null);
        Assert.True(EffectsScene.Shuriken != null && EffectsScene.ShurikenPooled.activeSelf);
        Engine.Run(0.2f);
        Assert.True(EffectsScene.Shuriken == null);
        // The pooled object must be hidden but must still exist.
        Assert.False(EffectsScene.ShurikenPooled.activeSelf || EffectsScene.ShurikenPooled == null);
        EffectsScene.ShurikenPooled.SetActive(true);
        // The object is reactivated, and within 0.6 seconds the half-second check must hide it
        // again.
        Engine.Run(0.6f);
        Assert.False(EffectsScene.ShurikenPooled.activeSelf);
    }

    [Fact]
    public void AnimationEventLogsOk()
    {
        Engine.Reset();
        EffectsScene.Build();
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try { EffectsScene.Play(); }
        finally { Console.SetOut(console); }
        // "OK" must be a whole line of output, not just part of a longer one.
        Assert.Contains("OK", log.ToString().Split(Environment.NewLine));
    }
}
