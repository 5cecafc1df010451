/*
 * Builds the "snowball" match and plays it with pointer drags. One inactive-physics ball serves as
 * the prefab: the player and each of four AI opponents get a copy as a child, and their movement
 * scripts keep the prefab for later balls. The canvas holds the grow effects, the lose screen, the
 * joystick, one tracking name label per opponent, the win screen, the HUD and the revive button.
 * KGlobal gets its own copy of the AI array and the win screen. Play runs until the win or lose
 * screen turns active, no opponent remains active, or 60 s of game time pass. Each round waits 2.5
 * s, then drags toward the nearest active opponent and releases.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The snowball match: the Arena, the camera, the player and four opponents with their balls and name
/// labels, the joystick, KGlobal with the win screen, the HUD, the revive button and the lose screen.
/// </summary>
public static class SnowballScene
{
    public static GameObject Player, Win, Lose, SizeUp, SizeUp1, Revive;
    /// <summary>
    /// Indexes pair the AI fighters with their name labels.
    /// </summary>
    public static GameObject[] AI = new GameObject[4];
    public static Text[] Labels = new Text[4];
    public static KCameraFollow Camera;
    public static Joystick Joystick;
    public static LoseGameUI LoseUI;
    public static killsDisplaying Hud;
    public static Text PlayerName;
    /// <summary>
    /// Every drag in Play starts from this point.
    /// </summary>
    public static readonly Vector3 Centre = new Vector3(540, 960, 0);

    static Text Label(string name, Transform parent) => Host.Make(name, parent).AddComponent<Text>();

    static GameObject Fighter(string name, Vector3 position, string tag)
    {
        // A BoxCollider on an otherwise empty object is a unit cube, so a fighter placed at y 0.55
        // sits just above the arena's top.
        GameObject go = Host.Make(name, null, position, tag);
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>();
        return go;
    }

    public static void Build()
    {
        Engine.Build("snowball", () =>
        {
            GameObject arena = Host.Make("Arena", null, new Vector3(25, -0.5f, 0), "Arena");
            // Centred at y -0.5 with a y scale of 1, the arena's top is at y 0. It spans x 10 to
            // 40 and z -15 to 15.
            arena.transform.localScale = new Vector3(30, 1, 30);
            arena.AddComponent<BoxCollider>();
            GameObject ball = Host.Make("Sphere", null, new Vector3(0, 0, 1.6f));
            ball.transform.localScale = Vector3.one * 0.2f;
            // The prefab is shrunk to 0.2 with frozen physics and its collider off. AIBehaviour
            // throws a ball once its z scale passes 0.4.
            ball.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            ball.AddComponent<BoxCollider>().enabled = false;
            ball.AddComponent<SnowBallBehaviour>();
            Engine.Prefab(ball);

            Transform canvas = Host.Make("Canvas").transform;
            SizeUp = Host.Make("sizeUp", canvas);
            SizeUp.SetActive(false);
            SizeUp1 = Host.Make("sizeUp1", canvas);
            SizeUp1.SetActive(false);
            Lose = Host.Make("Lose", canvas);
            LoseUI = Lose.AddComponent<LoseGameUI>();
            LoseUI.killnum = Label("LoseKills", Lose.transform);
            LoseUI.textName = Label("LoseBy", Lose.transform);
            LoseUI.textnum = Label("LoseRank", Lose.transform);
            Lose.SetActive(false);

            Player = Fighter("Player", new Vector3(25, 0.55f, -8), "Player");
            // The player's ball is a copy of the prefab made as its child.
            Object.Instantiate(ball, Player.transform);
            OurPlayerMovement player = Player.AddComponent<OurPlayerMovement>();
            player.Speed = 8;
            player.newball = ball;
            player.sizeUp = SizeUp;
            player.sizeUp1 = SizeUp1;
            player.lose = Lose;

            GameObject cam = Host.Make("Main Camera", null, new Vector3(25, 18, -28), "MainCamera");
            cam.AddComponent<UnityEngine.Camera>();
            cam.transform.rotation = Quaternion.Euler(42, 0, 0);
            Camera = cam.AddComponent<KCameraFollow>();
            // The camera starts 20 units behind the player in z and about 17.5 above it, pitched
            // down 42 degrees.
            Camera.FollowedObject = Player.transform;
            Camera.SizeUp = Host.Make("SizeUp", canvas);
            Camera.SizeUp.AddComponent<Image>().color = new Color(1, 1, 1, 0);

            Joystick = Host.Make("Joystick", canvas).AddComponent<Joystick>();
            Vector3[] at = { new Vector3(16, 0.55f, 10), new Vector3(24, 0.55f, 12), new Vector3(32, 0.55f, 10), new Vector3(28, 0.55f, 4) };
            for (int i = 0; i < AI.Length; i++)
            {
                AI[i] = Fighter("AI" + i, at[i], "Target");
                // Body is made before the ball copy, so it is child 0, which the label below
                // tracks.
                Host.Make("Body", AI[i].transform);
                Object.Instantiate(ball, AI[i].transform);
                AIBehaviour ai = AI[i].AddComponent<AIBehaviour>();
                ai.Speed = 3;
                ai.newball = ball;
                Labels[i] = Label("Name", canvas);
                Labels[i].gameObject.AddComponent<KGenerateNameForTopBoth>();
                KTrackGameObject track = Labels[i].gameObject.AddComponent<KTrackGameObject>();
                track.TrackObject = AI[i].transform.GetChild(0).gameObject;
                // The label is drawn 60 above the tracked child's position.
                track.Offset = new Vector3(0, 60, 0);
            }

            Win = Host.Make("WinGameUI", canvas);
            Win.AddComponent<Win>();
            Win.SetActive(false);
            KGlobal global = Host.Make("KGlobal").AddComponent<KGlobal>();
            // The array is cloned, so KGlobal's copy is a separate array holding the same
            // fighters.
            global.AI = (GameObject[])AI.Clone();
            global.WinGameUI = Win;

            Hud = Host.Make("HUD", canvas).AddComponent<killsDisplaying>();
            Hud.txt1 = Label("Kills", Hud.transform);
            Hud.txt2 = Label("PlayerKills", Hud.transform);
            Hud.txt3 = Label("Revives", Hud.transform);
            Hud.leveltxt = Label("Level", Hud.transform);
            Revive = Host.Make("Revive", canvas);
            Revive.AddComponent<Button>();
            Revive.AddComponent<revive>();
            PlayerName = Label("PlayerName", canvas);
            PlayerName.gameObject.AddComponent<PlayerNameTexting>();
        });
    }

    /// <summary>Waits for the ball to grow, then drags toward the nearest opponent and releases (the throw),
    /// until the win or lose screen shows or a minute passes.</summary>
    public static void Play()
    {
        Engine.Step();
        while (Time.time < 60 && !Win.activeSelf && !Lose.activeSelf)
        {
            // The 2.5 s wait comes before each throw, giving the held ball time to grow.
            Engine.Run(2.5f);
            GameObject target = null;
            foreach (GameObject ai in AI)
            {
                // Only active opponents count, and a tie keeps the earlier one.
                if (ai.activeSelf && (target == null || Distance(ai) < Distance(target))) target = ai;
            }
            // With every opponent hidden, there is nothing left to throw at.
            if (target == null) break;
            Vector3 to = target.transform.position - Player.transform.position;
            // The drag is always 60 long, with world x and z mapped to screen x and y. For
            // example, the player at (25, _, -8) and a target at (16, _, 10) give (-9, 18), so the
            // drag ends near (513, 1014).
            Host.Drag(Centre, Centre + new Vector3(to.x, to.z, 0).normalized * 60, 12);
            Host.Release();
        }
    }

    /// <summary>
    /// Measures from an opponent to the player's current position.
    /// </summary>
    static float Distance(GameObject ai) => Vector3.Distance(ai.transform.position, Player.transform.position);
}
