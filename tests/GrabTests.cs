/*
 * Drives an arena scene built by GrabScene, where a player picks up targets and throws them,
 * through a simulated engine that advances only on Engine.Step, Run or RunUntil, with touch input
 * coming from Host drags, taps and releases. Start resets the engine, can store a character choice
 * in PlayerPrefs, builds the scene, runs one frame and then freezes every enemy from index lively
 * upward. The tests read Player, Enemies, Follow, Labels and Winner from GrabScene, and read
 * animation states as the integer CurrentStat. Call order matters: each check comes after the
 * frames that produce the state it reads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static GrabScene;

public class GrabTests
{
    // Builds the scene, runs a frame; the enemies from index lively on stay still and harmless.
    static PDPlayerMovement Start(int lively, int character = 0)
    {
        Engine.Reset();
        // A character of 0 leaves CurrentChar untouched, and the first test shows this spawns
        // Char1.
        if (character > 0) PlayerPrefs.SetInt("CurrentChar", character);
        Build();
        Engine.Step();
        // The freeze runs after the first Step, so all three enemies have run one frame. Start(1)
        // keeps enemy 0 active and freezes enemies 1 and 2, while Start(0) freezes all three by
        // turning off both EnemyBehaviour and NavMeshAgent.
        for (int i = lively; i < 3; i++)
        {
            E(i).enabled = false;
            Enemies[i].GetComponent<NavMeshAgent>().enabled = false;
        }
        return Player;
    }

    static EnemyBehaviour E(int i) => Enemies[i].GetComponent<EnemyBehaviour>();

    /// <summary>
    /// Reads CurrentStat from the Animator on the child Chr_v001, which both the player and the
    /// enemy models carry, for example 5 on the player and 8 on the enemy while it is held.
    /// </summary>
    static int Anim(Component c) => c.transform.Find("Chr_v001").GetComponent<Animator>().GetInteger("CurrentStat");

    // 150 px is a full joystick.
    static void DragRight(float px) => Host.Drag(new Vector3(540, 960, 0), new Vector3(540 + px, 960, 0), 5);

    static void RunUntil(System.Func<bool> done)
    {
        // Runs at most 600 frames and stops early once done holds. The assertion afterwards makes
        // a condition that is never reached fail the test instead of leaving the loop silently.
        for (int i = 0; i < 600 && !done(); i++) Engine.Step();
        Assert.True(done());
    }

    [Fact]
    public void StartSpawnsTheChosenCharacterFollowsItCountsTargets()
    {
        Assert.Equal("Char1(Clone)", Start(0).gameObject.name);
        // The second Start builds a new scene with CurrentChar set to 3, and it must still hold
        // exactly one PDPlayerMovement.
        PDPlayerMovement player = Start(0, 3);
        Assert.Equal("Char3(Clone)", player.gameObject.name);
        Assert.Single(Engine.Objects, go => go.GetComponent<PDPlayerMovement>() != null);
        Assert.Same(player.transform, Follow.FollowedObject);
        // PlayersAmount is still 0 at 0.7 s and 3 by 0.9 s, so the count is taken between those
        // times.
        Engine.Run(0.7f);
        Assert.Equal(0, Follow.PlayersAmount);
        Engine.Run(0.2f);
        Assert.Equal(3, Follow.PlayersAmount);
        // After 3 s the follower has moved to the player's x of 3 and sits at z -9, to one
        // decimal.
        player.transform.position = new Vector3(3, 1, 0);
        Engine.Run(3);
        Assert.Equal(3, Follow.transform.position.x, 1);
        Assert.Equal(-9, Follow.transform.position.z, 1);
    }

    [Fact]
    public void TouchingATargetPicksItUpAndReleasingThrowsIt()
    {
        PDPlayerMovement player = Start(0);
        GameObject enemy = Enemies[0];
        // The enemy is placed 1.5 units to the player's right. A 40 px drag, short of the 150 px
        // full joystick, walks the player into it.
        enemy.transform.position = new Vector3(1.5f, 1, 0);
        DragRight(40);
        RunUntil(() => player.HaveSomethingInTheHand);
        BoxCollider box = enemy.GetComponent<BoxCollider>();
        Assert.Same(player.transform, enemy.transform.parent);
        Assert.True(E(0).IsInHand && !E(0).Walk && E(0).WhoShootedMe == player.gameObject);
        Assert.False(enemy.GetComponent<NavMeshAgent>().enabled || box.enabled);
        // Right after the pickup the player shows state 5 and the enemy 8. After 1.05 s they show
        // 6 and 9, with the enemy at a fixed offset above the player.
        Assert.Equal((5, 8), (Anim(player), Anim(enemy.transform)));
        Engine.Run(1.05f);
        Assert.Equal(new Vector3(0.015f, 2.2f, 0), enemy.transform.localPosition);
        Assert.Equal((6, 9), (Anim(player), Anim(enemy.transform)));

        // Releasing throws the enemy: it is unparented, its body is no longer kinematic, and it
        // moves up faster than 6 and right faster than 4.
        Host.Release();
        Rigidbody body = enemy.GetComponent<Rigidbody>();
        Assert.Equal(7, Anim(player));
        Assert.True(enemy.transform.parent == null && !body.isKinematic && body.velocity.y > 6 && body.velocity.x > 4);
        // The box collider stays off for at least 0.15 s of flight.
        Engine.Run(0.15f);
        Assert.False(box.enabled);
        float rise = body.velocity.y;
        // A tap during the flight lowers the upward speed within one frame.
        Host.Tap(new Vector3(540, 960, 0));
        Engine.Step();
        Assert.True(body.velocity.y < rise);
        // After 0.1 s more the collider is back on while the player still counts as holding; one
        // second later the hand is empty.
        Engine.Run(0.1f);
        Assert.True(box.enabled && player.HaveSomethingInTheHand);
        Engine.Run(1);
        Assert.False(player.HaveSomethingInTheHand);
    }

    [Fact]
    public void NoGrabWhenTheTargetsHandIsFullAndNoShoveOffTheArena()
    {
        PDPlayerMovement player = Start(0);
        // Enemy 0 is marked as already holding something and its agent is turned back on. The full
        // 150 px drag then pushes the player at it for 2 s.
        E(0).HaveSomethingInTheHand = true;
        Enemies[0].GetComponent<NavMeshAgent>().enabled = true;
        player.transform.position = new Vector3(3, 1, 0);
        Enemies[0].transform.position = new Vector3(4.5f, 1, 0);
        DragRight(150);
        Engine.Run(2);
        Assert.True(!player.HaveSomethingInTheHand && Enemies[0].transform.parent == null);
        // The enemy stays above y 0.9 and at x 6 or less, so it was neither picked up nor shoved
        // off the arena.
        Assert.True(Enemies[0].transform.position.y > 0.9f && Enemies[0].transform.position.x <= 6);
    }

    [Fact]
    public void EnemiesWalkAtNearestThrowThePlayerWhoLandsAndWalks()
    {
        PDPlayerMovement player = Start(1);
        GameObject enemy = Enemies[0];
        // Only enemy 0 stays active; Start(1) left it unfrozen.
        for (int i = 1; i < 3; i++) Enemies[i].SetActive(false);
        float before = Vector3.Distance(enemy.transform.position, player.transform.position);
        // Within 12 frames the enemy closes more than 0.6 units and shows walk state 2.
        Engine.Step(12);
        Assert.True(Vector3.Distance(enemy.transform.position, player.transform.position) < before - 0.6f);
        Assert.Equal(2, Anim(enemy.transform));

        // Walk on the player drops when the enemy grabs it. The player is then parented to the
        // enemy, kinematic and in state 8.
        RunUntil(() => !player.Walk);
        Assert.Same(enemy.transform, player.transform.parent);
        Assert.True(E(0).HaveSomethingInTheHand && player.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(8, Anim(player));
        // Once thrown, the player shows state 9 without walking, then walks again at a height of
        // about 1.
        RunUntil(() => player.transform.parent == null);
        Assert.True(Anim(player) == 9 && !player.Walk);
        RunUntil(() => player.Walk);
        Assert.Equal(1, player.transform.position.y, 1);

        // An enemy that the player throws onto the arena lands, stays there and walks at the nearest fighter.
        player = Start(0);
        enemy = Enemies[0];
        Enemies[2].SetActive(false);
        player.transform.position = new Vector3(-5, 1, -3);
        enemy.transform.position = new Vector3(-3.5f, 1, -3);
        DragRight(40);
        RunUntil(() => player.HaveSomethingInTheHand);
        // Enemy 0 is frozen by Start(0) and is turned back on only after it has been picked up.
        E(0).enabled = true;
        Engine.Run(0.3f);
        Host.Release();
        // After landing the enemy walks with its agent on and isjump off. It then closes more than
        // 2 units in 1 s and stays inside |x|, |z| < 6 for 4 s, with no knockout counted.
        RunUntil(() => E(0).Walk);
        Assert.True(enemy.GetComponent<NavMeshAgent>().enabled && !E(0).isjump);
        before = Vector3.Distance(enemy.transform.position, player.transform.position);
        Engine.Run(1);
        Assert.True(Vector3.Distance(enemy.transform.position, player.transform.position) < before - 2);
        Engine.Run(4);
        Assert.True(enemy.activeSelf && PDGlobal.KillsNumber == 0);
        Assert.True(System.Math.Abs(enemy.transform.position.x) < 6 && System.Math.Abs(enemy.transform.position.z) < 6);
    }

    [Fact]
    public void KnockoutsCountGrowThePlayerEndTheMatchPlayerOutAsksAnAd()
    {
        PDPlayerMovement player = Start(0);
        Engine.Run(1);
        // The enemies run for one second before they are turned back on.
        for (int i = 0; i < 3; i++) E(i).enabled = true;
        float yoffset = WCameraFollow.newyoffset;
        // A y of -4.1 counts as out. Enemy 0 credits the player and enemy 1 credits enemy 2, so
        // both drop out and KillsNumber reaches 2.
        E(0).WhoShootedMe = player.gameObject;
        Enemies[0].transform.position = new Vector3(8, -4.1f, 0);
        E(1).WhoShootedMe = Enemies[2];
        Enemies[1].transform.position = new Vector3(8, -4.1f, 4);
        Engine.Run(0.5f);
        Assert.True(PDGlobal.KillsNumber == 2 && !Enemies[0].activeSelf && !Enemies[1].activeSelf);
        // Only enemy 0 names the player. Afterwards the player's scale reads 1.1 and the camera
        // offset reads 1.05 times its earlier value.
        Assert.Equal(1.1f, player.transform.localScale.x, 3);
        Assert.Equal(yoffset * 1.05f, WCameraFollow.newyoffset, 3);
        Assert.Empty(AndroidJavaObject.Calls);

        // The player out.
        player.transform.position = new Vector3(0, -4.1f, 0);
        Engine.Run(0.5f);
        Assert.True(Follow.Continuebutton.activeSelf && !player.gameObject.activeSelf);
        Assert.Equal(new[] { "show_Inter_Ad()" }, AndroidJavaObject.Calls);
        Assert.Empty(Engine.Loads);
        // Once the last enemy falls too, three frames later Paudium loads.
        Enemies[2].transform.position = new Vector3(8, -4.1f, 0);
        Engine.Step(3);
        Assert.Equal(new[] { "Paudium" }, Engine.Loads);
    }

    [Fact]
    public void LabelsTrackNameAndLeaveTargetsWinnerTextShowsResult()
    {
        PDPlayerMovement player = Start(0);
        WinnerText winner = Winner.GetComponent<WinnerText>();
        PDTrackGameObject label = Labels[0];
        GameObject handler = label.TrackObject;
        GetThisName named = handler.GetComponent<GetThisName>();
        // A label sits at the screen point of its tracked handler plus its Offset.
        Assert.Equal(Camera.main.WorldToScreenPoint(handler.transform.position) + label.Offset, label.transform.position);
        // The player label has no target at 0.45 s and tracks the player's NameHandler by 0.55 s.
        Engine.Run(0.45f);
        Assert.Null(PlayerLabel.TrackObject);
        Engine.Run(0.1f);
        Assert.Same(player.transform.Find("NameHandler").gameObject, PlayerLabel.TrackObject);
        // ThisName is still null then and is filled within a further 0.5 s, when Winner also shows
        // an out line.
        Assert.Null(named.ThisName);
        Engine.Run(0.5f);
        Assert.Equal("小红", named.ThisName);
        Assert.Equal("[外星狗] 被淘汰了", Winner.text);

        // Deactivating enemy 0 destroys its label within one frame; the test checks this with
        // Unity's overloaded null comparison.
        Enemies[0].SetActive(false);
        Engine.Step();
        Assert.True(label == null);
        // With KillsNumber at 3, Winner switches to a win line built from the stored PDName.
        PlayerPrefs.SetString("PDName", "小明");
        PDGlobal.KillsNumber = 3;
        Engine.Step();
        Assert.Equal("[小明] 赢了比赛 !", Winner.text);

        // gotomainmenu loads WXGMainMenu and removes the AudioManager that DontDestroyOnLoad kept
        // across loads.
        Object.DontDestroyOnLoad(new GameObject("AudioManager"));
        winner.gotomainmenu();
        Engine.Step();
        Assert.Contains("WXGMainMenu", Engine.Loads);
        Assert.Null(GameObject.Find("AudioManager"));
    }

    [Fact]
    public void AnimationIdleBelowPoint2WalkByStyleDrawnEveryFewSeconds()
    {
        PDPlayerMovement player = Start(0);
        // State 1 is the idle state before any drag.
        Assert.Equal(1, Anim(player));
        HashSet<int> states = new HashSet<int>();
        // A 6 px drag is held for 1200 frames. The states seen are a subset of {2, 3, 4} and
        // number more than one, so the walk state changes while the drag is held.
        DragRight(6);
        for (int i = 0; i < 1200; i++) { Engine.Step(); states.Add(Anim(player)); }
        Assert.Subset(new HashSet<int> { 2, 3, 4 }, states);
        Assert.True(states.Count > 1);
        Host.Release();
        Engine.Step();
        Assert.Equal(1, Anim(player));
        // Held at the joystick's centre while falling, the player keeps its facing.
        Quaternion facing = player.transform.rotation;
        player.transform.position = new Vector3(0, 4, 0);
        Host.Drag(new Vector3(540, 960, 0), new Vector3(540, 960, 0), 3);
        Assert.Equal(facing, player.transform.rotation);
    }
}
