/*
 * Tests a snowball arena built by SnowballScene: the player and four opponents grow balls, throw
 * them to knock each other back, and anyone who falls counts as out. KGlobal statics hold counts,
 * the level and revives. Start presets them, builds, and stops each opponent's ball tweens unless
 * aiThrows is set, then runs one frame. Out drops an object to y -5 and steps once, which the
 * scene treats as a knockout. Phone calls are read from AndroidJavaObject.Calls and scene loads
 * from Engine.Loads.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = SnowballScene;

public class SnowballTests
{
    // Unless aiThrows, the opponents' balls never grow: they never throw.
    static void Start(int revives = 0, bool aiThrows = false)
    {
        Engine.Reset();
        KGlobal.revivenum = revives;
        KGlobal.levelnum = 3;
        // KillsNumber is preset to 9 and the revive pref to 1, yet the tests read both as 0 after
        // Start, so the build resets them.
        KGlobal.KillsNumber = 9;
        PlayerPrefs.SetInt("revive", 1);
        S.Build();
        // DOKill stops the tweens on each opponent's Sphere, which keeps those balls from growing.
        foreach (GameObject ai in S.AI) if (!aiThrows) ai.transform.Find("Sphere").DOKill();
        Engine.Step();
    }

    static OurPlayerMovement Player => S.Player.GetComponent<OurPlayerMovement>();
    static AIBehaviour Ai(int i) => S.AI[i].GetComponent<AIBehaviour>();

    static void Out(GameObject go)
    {
        go.transform.position = new Vector3(25, -5, 0);
        Engine.Step();
    }

    [Fact]
    public void Match_CountsTargetsAndShowsWinSortedWhenAllAreOut()
    {
        Start();
        Assert.Equal(0, KGlobal.KillsNumber);
        Engine.Run(0.5f);
        Assert.Equal(4, KGlobal.NumberOfPlayer);
        // The kills are given out of order. After the fourth opponent is out, Win shows and
        // KGlobal.AI is sorted ascending by killnumber, so {3, 1, 2, 0} becomes 0, 1, 2, 3.
        int[] kills = { 3, 1, 2, 0 };
        for (int i = 0; i < 4; i++) Ai(i).killnumber = kills[i];
        for (int i = 0; i < 3; i++) Out(S.AI[i]);
        Assert.False(S.Win.activeSelf);
        Out(S.AI[3]);
        Assert.True(S.Win.activeSelf);
        Assert.Equal(new[] { 0, 1, 2, 3 }, UnityEngine.Object.FindObjectOfType<KGlobal>().AI.Select(a => a.GetComponent<AIBehaviour>().killnumber));
        Assert.Equal(new[] { "show_Inter_Ad()", "show_Inter_Ad()" }, AndroidJavaObject.Calls);
    }

    [Fact]
    public void Player_DragMovesFacingIt_ReleaseThrowsOnlyAGrownBall()
    {
        Start();
        Transform ball = S.Player.transform.Find("Sphere");
        // A 300 px left drag gives Horizontal -1, moves the player below x 24 and faces it along
        // -x. The release throws nothing, since the ball has not grown, so the same Sphere stays a
        // child.
        Host.Drag(S.Centre, S.Centre - new Vector3(300, 0, 0), 30);
        Assert.Equal(-1, S.Joystick.Horizontal, 3);
        Assert.True(S.Player.transform.position.x < 24);
        Assert.Equal(-Vector3.right, S.Player.transform.forward);
        Host.Release();
        Assert.Equal(0, S.Joystick.Horizontal);
        Assert.Same(ball, S.Player.transform.Find("Sphere"));

        // In Vertical mode a right-down drag leaves x velocity at 0 and faces the player along -z.
        // The release then throws the grown ball along -z at a speed of 16.
        S.Joystick.joystickMode = JoystickMode.Vertical;
        Host.Drag(S.Centre, S.Centre + new Vector3(100, -100, 0), 90);
        Assert.Equal(0, S.Player.GetComponent<Rigidbody>().velocity.x, 3);
        Assert.Equal(-Vector3.forward, S.Player.transform.forward);
        Host.Release();
        Assert.Null(ball.parent);
        Assert.Equal(-Vector3.forward, ball.GetComponent<SnowBallBehaviour>().ShotAngle);
        Assert.Equal(-16, ball.GetComponent<Rigidbody>().velocity.z, 1);
        // A new Sphere starts with its collider off and grows past 0.25, while the thrown ball
        // stops growing, has its collider on by 0.5 s and is destroyed by 2 s.
        Transform next = S.Player.transform.Find("Sphere");
        Assert.False(next.GetComponent<BoxCollider>().enabled);
        float grown = ball.localScale.z;
        Engine.Run(0.5f);
        Assert.Equal(grown, ball.localScale.z);
        Assert.True(next.localScale.z > 0.25f);
        Assert.True(ball.GetComponent<BoxCollider>().enabled);
        Engine.Run(1.5f);
        Assert.True(ball == null);
    }

    [Fact]
    public void Knockouts_BallKnocksBackAndTheThrowerIsCredited()
    {
        Start();
        // The ball that hits opponent 0 stops it, credits the player, pushes it along +z faster
        // than 3 and leaves no free ball behind. StopMoving clears within 1 s.
        S.AI[0].transform.position = new Vector3(25, 0.5f, -4);
        Host.Drag(S.Centre, S.Centre + new Vector3(0, 30, 0), 90);
        Host.Release();
        Engine.Step(10);
        Assert.True(Ai(0).StopMoving);
        Assert.Same(S.Player, Ai(0).WhoShootedMe);
        Assert.True(S.AI[0].GetComponent<Rigidbody>().velocity.z > 3);
        Assert.DoesNotContain(Engine.Objects, o => o.GetComponent<SnowBallBehaviour>() != null && o.transform.parent == null);
        Engine.Run(1);
        Assert.False(Ai(0).StopMoving);

        // Knocking it out sets both kill counters to 1, shows SizeUp and raises the camera offset
        // to 18 × 1.1 = 19.8. After 2 s SizeUp hides and the player's scale is 1.5.
        Out(S.AI[0]);
        Assert.False(S.AI[0].activeSelf);
        Assert.Equal(1, KGlobal.KillsNumber);
        Assert.Equal(1, KGlobal.PlayerKillsNumber);
        Assert.True(S.SizeUp.activeSelf);
        Assert.Equal(18 * 1.1f, KCameraFollow.newyoffset, 3);
        Engine.Run(2);
        Assert.False(S.SizeUp.activeSelf);
        Assert.Equal(1.5f, S.Player.transform.localScale.x, 3);

        // A knockout credited to opponent 2 raises that opponent's killnumber.
        Ai(1).WhoShootedMe = S.AI[2];
        Out(S.AI[1]);
        Assert.Equal(1, Ai(2).killnumber);
        Assert.Equal(2, KGlobal.KillsNumber);
    }

    [Fact]
    public void Opponents_RollAtTheNearestAndThrowGrownBalls()
    {
        Start(aiThrows: true);
        Transform[] balls = S.AI.Select(a => a.transform.Find("Sphere")).ToArray();
        Vector3 from = S.AI[3].transform.position;
        // Waits at most 120 frames for opponent 0's ball to leave it, by which point the ball has
        // grown to about 0.4.
        for (int f = 0; f < 120 && balls[0].parent != null; f++) Engine.Step();
        Assert.InRange(balls[0].localScale.z, 0.4f, 0.41f);
        // Opponent 3 has moved toward opponent 2 and faces it, with a dot product above 0.99.
        Vector3 to = S.AI[2].transform.position - S.AI[3].transform.position;
        Assert.True(to.magnitude < (S.AI[2].transform.position - from).magnitude);
        Assert.True(Vector3.Dot(S.AI[3].transform.forward, to.normalized) > 0.99f);
        for (int i = 0; i < 4; i++)
        {
            Assert.Null(balls[i].parent);
            Assert.Same(S.AI[i], balls[i].GetComponent<SnowBallBehaviour>().Carrier);
            Assert.Equal(S.AI[i].transform.forward, balls[i].GetComponent<SnowBallBehaviour>().ShotAngle);
            // Each opponent's thrown ball records the opponent as Carrier and its forward as
            // ShotAngle, and a new Sphere appears as child 1.
            Assert.Equal("Sphere", S.AI[i].transform.GetChild(1).name);
        }
    }

    [Fact]
    public void PlayerOut_RespawnsWhileRevivesLastThenLoses()
    {
        Start(revives: 1);
        // With one revive left, going out respawns the player at (25, 0.55, 0), shows SizeUp1 for
        // under 5 s and uses the revive up.
        Out(S.Player);
        Assert.Equal(new Vector3(25, 0.55f, 0), S.Player.transform.position);
        Assert.True(S.SizeUp1.activeSelf);
        Assert.Equal(0, KGlobal.revivenum);
        Engine.Run(5);
        Assert.False(S.SizeUp1.activeSelf);

        // Without revives the player is deactivated, the killer's label text is stored and one ad
        // is asked for. The next frame fills LoseUI, and Back loads EnterName.
        KGlobal.KillsNumber = 3;
        Player.WhoShootedMe = S.AI[1];
        Out(S.Player);
        Assert.False(S.Player.activeSelf);
        Assert.Equal(S.Labels[1].text, KGlobal.ByKillName);
        Assert.Equal(new[] { "show_Inter_Ad()" }, AndroidJavaObject.Calls);
        Engine.Step();
        Assert.Equal("被【" + S.Labels[1].text + "】击败", S.LoseUI.textName.text);
        Assert.Equal("第8名", S.LoseUI.textnum.text);
        Assert.Equal("击败：0", S.LoseUI.killnum.text);
        S.LoseUI.Back();
        Engine.Step();
        Assert.Equal(new[] { "EnterName" }, Engine.Loads);
    }

    [Fact]
    public void Hud_ShowsCountersAndReviveButtonSetsItsPref()
    {
        Start(revives: 2);
        // The default of 9 reads 0, so the build wrote the revive pref.
        Assert.Equal(0, PlayerPrefs.GetInt("revive", 9));
        KGlobal.PlayerKillsNumber = 1;
        Engine.Step();
        // The HUD shows level 3, KillsNumber, PlayerKillsNumber and revivenum in fixed,
        // space-padded texts.
        Assert.Equal("第 3 关", S.Hud.leveltxt.text);
        Assert.Equal("           总淘汰 : 0", S.Hud.txt1.text);
        Assert.Equal("           已击败 : 1", S.Hud.txt2.text);
        Assert.Equal("             复活机会 : 2", S.Hud.txt3.text);
        // The revive button stores 1 and hides its own object.
        S.Revive.GetComponent<revive>().OnReviveButton();
        Assert.Equal(1, PlayerPrefs.GetInt("revive"));
        Assert.False(S.Revive.activeSelf);
    }

    [Fact]
    public void Labels_PickNonEmptyNamesFromTheFileAndNameTheirTargets()
    {
        Start();
        string[] names = System.IO.File.ReadAllLines(System.AppContext.BaseDirectory + "Resources/OurListOfNames.txt");
        Text[] more = new Text[60];
        // Adds 60 more name labels. Only the first has no TrackObject, and its text stays empty,
        // while all the others take a line from the names file.
        Engine.Build("snowball", () =>
        {
            for (int i = 0; i < more.Length; i++)
            {
                GameObject go = new GameObject("Name");
                more[i] = go.AddComponent<Text>();
                go.AddComponent<KGenerateNameForTopBoth>();
                go.AddComponent<KTrackGameObject>().TrackObject = i > 0 ? S.Player : null;
            }
        });
        Engine.Step();
        Assert.Equal("", more[0].text);
        Assert.All(more.Skip(1).Concat(S.Labels), t => Assert.Contains(t.text, names));
        for (int i = 0; i < 4; i++)
        {
            // Each opponent's first child is renamed to its label's text, and the label sits 60 px
            // above that child's screen point.
            GameObject body = S.AI[i].transform.GetChild(0).gameObject;
            Assert.Equal(S.Labels[i].text, body.name);
            Assert.Equal(UnityEngine.Camera.main.WorldToScreenPoint(body.transform.position) + new Vector3(0, 60, 0), S.Labels[i].transform.position);
        }
        // The player's name starts as a fixed default and takes the SixName pref within one frame.
        Assert.Equal("帅帅的我", S.PlayerName.text);
        PlayerPrefs.SetString("SixName", "小明");
        Engine.Step();
        Assert.Equal("小明", S.PlayerName.text);
    }

    [Fact]
    public void Camera_EasesTowardPlayerAndGrownOffsetsAndPulsesSizeUp()
    {
        Start();
        // From the origin, one second brings the camera within 5 of (25, Yoffset, -28), and
        // Yoffset eases toward the new offset of 20.
        S.Camera.transform.position = Vector3.zero;
        KCameraFollow.newyoffset = 20;
        Engine.Run(1);
        Assert.True(Vector3.Distance(S.Camera.transform.position, new Vector3(25, S.Camera.Yoffset, -28)) < 5);
        Assert.True(S.Camera.Yoffset > 19.9f);

        // DoSize scales SizeUp to 1.2 at full alpha by 0.3 s, and by 2.8 s it is back to scale 1
        // with alpha 0.
        S.Camera.DoSize();
        Engine.Run(0.3f);
        Transform pulse = S.Camera.SizeUp.transform;
        Assert.Equal(1.2f, pulse.localScale.x, 3);
        Assert.Equal(1, pulse.GetComponent<Image>().color.a);
        Engine.Run(2.5f);
        Assert.Equal(1, pulse.localScale.x, 3);
        Assert.Equal(0, pulse.GetComponent<Image>().color.a);
    }
}
