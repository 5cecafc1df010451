/*
 * Tests a snake arena where GWBGlobal.gameStart gates play, a tap starts it, and an AiControl
 * snake tracks tails, carries them back to a base and grows by body parts. ToHead measures
 * distance to the snake's head.
 */
using UnityEngine;
using Xunit;

public class SnakeTests
{
    static float ToHead(GameObject go) => Vector3.Distance(go.transform.position, SnakeScene.Head.transform.position);

    [Fact]
    public void FirstTapShowsJoystickRemovesHintAndStartsMatch()
    {
        Engine.Reset();
        // The scene clears a preset gameStart, and the head stays still for 1 s until the tap sets
        // it again.
        GWBGlobal.gameStart = true;
        SnakeScene.Build();
        Vector3 head = SnakeScene.Head.transform.position;
        Engine.Run(1);
        Assert.False(GWBGlobal.gameStart);
        Assert.Equal(head, SnakeScene.Head.transform.position);
        Host.Tap(new Vector3(540, 960, 0));
        Assert.True(GWBGlobal.gameStart);
        Assert.True(SnakeScene.Joy.activeSelf);
        Assert.False(SnakeScene.Text1.activeSelf);
        Assert.True(SnakeScene.Image1.activeSelf);
        Assert.True(SnakeScene.Hint == null && GameObject.Find("HintParent") == null);
    }

    [Fact]
    public void AiTakesThreeTailsThenGoesToItsChildBase()
    {
        Engine.Reset();
        SnakeScene.Build();
        // After Play, every tail is parented to the AI, BackToBase is set and the head is within 1
        // of Base.
        SnakeScene.Play();
        Assert.All(SnakeScene.Tails, t => Assert.Equal(SnakeScene.Ai.transform, t.transform.parent));
        Assert.True(SnakeScene.Ai.BackToBase);
        Assert.True(ToHead(SnakeScene.Base) < 1);
    }

    [Fact]
    public void TeamAiGoesToTeamBaseAndStartsOverThere()
    {
        Engine.Reset();
        SnakeScene.Build("TEAM");
        AiControl ai = SnakeScene.Ai;
        Host.Tap(new Vector3(540, 960, 0));
        // In TEAM mode the AI holds three tails on its way back. Once back, it is at 0 with its
        // head within 2 of TeamBase.
        for (int i = 0; i < 600 && !ai.BackToBase; i++) SnakeScene.Step();
        Assert.Equal(3, ai.nailPurchased);
        for (int i = 0; i < 600 && ai.BackToBase; i++) SnakeScene.Step();
        Assert.Equal(0, ai.nailPurchased);
        Assert.True(ToHead(SnakeScene.TeamBase) < 2);
    }

    [Fact]
    public void AiWandersTracksTailsWithin20AndDropsAGoneOne()
    {
        Engine.Reset();
        SnakeScene.Build();
        AiControl ai = SnakeScene.Ai;
        // Every tail is moved 40 units away in z, so the AI does not track and simply moves more
        // than 1 unit.
        foreach (GameObject tail in SnakeScene.Tails) tail.transform.position += new Vector3(0, 0, 40);
        Vector3 start = SnakeScene.Head.transform.position;
        Host.Tap(new Vector3(540, 960, 0));
        Engine.Run(1);
        Assert.False(ai.tracking);
        Assert.True(Vector3.Distance(start, SnakeScene.Head.transform.position) > 1);
        GameObject near = SnakeScene.Tails[0];
        // A tail 5 units from the head is tracked within one frame. Destroying it clears tracking
        // within three frames, with nailPurchased then at 1.
        near.transform.position = SnakeScene.Head.transform.position + new Vector3(5, 0, 0);
        Engine.Step();
        Assert.True(ai.tracking && ai.Target == near);
        Object.Destroy(near);
        Engine.Step(3);
        Assert.False(ai.tracking);
        Assert.Equal(1, ai.nailPurchased);
    }

    [Fact]
    public void BodyPartsFollowAndAddBodyPartAddsOne()
    {
        Engine.Reset();
        SnakeScene.Build();
        AiControl ai = SnakeScene.Ai;
        Transform part = new GameObject("Body4").transform;
        part.position = new Vector3(20, 0, 5);
        // After 1 s there are five parts, the added one is within 1 of BodyParts[3], and
        // BodyParts[1] is within 0.5 of the head.
        ai.AddBodyPart(part);
        Engine.Run(1);
        Assert.Equal(5, ai.BodyParts.Count);
        Assert.True(Vector3.Distance(part.position, ai.BodyParts[3].position) < 1);
        Assert.True(ToHead(ai.BodyParts[1].gameObject) < 0.5f);
    }
}
