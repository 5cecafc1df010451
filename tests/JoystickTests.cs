/*
 * Checks a joystick scene where a drag from the screen point (540, 960) moves and turns a 2D
 * player in x and y and a 3D player in x and z, and where a first tap fades a hint and then
 * removes it.
 */
using UnityEngine;
using Xunit;

public class JoystickTests
{
    static Vector3 At(GameObject go) => go.transform.position;

    [Fact]
    public void PlayersMoveAndTurnByTheDragAtMoveSpeed()
    {
        Engine.Reset();
        JoystickScene.Build();
        Host.Drag(new Vector3(540, 960, 0), new Vector3(740, 1160, 0), 10);
        Vector3 p2 = At(JoystickScene.Player2D), p3 = At(JoystickScene.Player3D);
        Engine.Run(1);
        // The drag of (200, 200) is diagonal, so after 1 s each axis has moved √32 ≈ 5.657. That
        // is 8 units along the diagonal, since √32 · √2 = 8.
        float d = (float)System.Math.Sqrt(32);
        Assert.Equal(p2 + new Vector3(d, d, 0), At(JoystickScene.Player2D));
        Assert.Equal(p3 + new Vector3(d, 0, d), At(JoystickScene.Player3D));
        Host.Release();
        p2 = At(JoystickScene.Player2D);
        Engine.Run(0.5f);
        // After the release nothing moves, but the facing stays: 315° about z for the 2D player
        // and 45° about y for the 3D one.
        Assert.Equal(p2, At(JoystickScene.Player2D));
        Assert.Equal(315, JoystickScene.Player2D.transform.eulerAngles.z, 2);
        Assert.Equal(45, JoystickScene.Player3D.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void HorizontalModeDropsTheVerticalDrag()
    {
        Engine.Reset();
        JoystickScene.Build();
        // In Horizontal mode the same diagonal drag moves the 2D player in x only.
        JoystickScene.Joystick.sixjoystickMode = sixJoystickMode.Horizontal;
        Host.Drag(new Vector3(540, 960, 0), new Vector3(740, 1160, 0), 10);
        Assert.Equal(0, At(JoystickScene.Player2D).y);
        Assert.True(At(JoystickScene.Player2D).x > 0);
    }

    [Fact]
    public void FirstTapFadesTheHintThenRemovesItsParent()
    {
        Engine.Reset();
        JoystickScene.Build();
        Host.Tap(new Vector3(540, 960, 0));
        Engine.Run(0.5f);
        // The hint's alpha is half gone at 0.5 s; by 1 s the hint and HintParent are destroyed.
        Assert.Equal(0.5f, JoystickScene.Hint.GetComponent<SpriteRenderer>().color.a, 1);
        Engine.Run(0.5f);
        Assert.True(JoystickScene.Hint == null && GameObject.Find("HintParent") == null);
    }
}
