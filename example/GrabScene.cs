/*
 * Builds the "PDGame" grab match and a minimal "Paudium" scene, then plays the match by scripted
 * pointer drags. Build stores six character prefabs on the camera's follow component, and Play
 * expects one spawned PDPlayerMovement to exist. Each pass of Play's loop picks the nearest free
 * enemy and drags toward it. It then waits up to 60 frames for a grab, holds for 0.3 s, releases
 * to throw, and lets the throw play for 1.5 s. While the player is carried or in flight, the loop
 * only steps frames and logs the pickup and landing once each.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The grab-and-throw match: the camera spawns the chosen character on a 12 x 12 arena with three
/// enemies, each with a name label.
/// </summary>
public static class GrabScene
{
    /// <summary>
    /// Set by Build; Play and the final log read Enemies and Winner.
    /// </summary>
    public static WCameraFollow Follow;
    public static GameObject[] Enemies;
    public static PDTrackGameObject[] Labels;
    public static PDTrackGameObject PlayerLabel;
    public static Text Winner;

    // The spawned character.
    public static PDPlayerMovement Player => Object.FindObjectOfType<PDPlayerMovement>();

    /// <summary>A fighter: body and box standing on the arena, "Chr_v001" with its Animator.</summary>
    static GameObject Fighter(string name, Vector3 position, string tag)
    {
        // EnemyBehaviour.Start finds the Animator through the child name "Chr_v001", so that name
        // must stay as it is.
        GameObject go = Host.Make(name, null, position, tag);
        go.AddComponent<Rigidbody>();
        // A 1 x 2 x 1 box centred at y 1 rests with its bottom at y 0, the top of the arena.
        go.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        Animator anim = Host.Make("Chr_v001", go.transform).AddComponent<Animator>();
        anim.avatar = new Avatar { name = name + "Avatar" };
        return go;
    }

    static GameObject Character(int n)
    {
        GameObject go = Fighter("Char" + n, new Vector3(0, 1, 0), "Player");
        go.AddComponent<PDPlayerMovement>().Speed = 6;
        Host.Make("NameHandler", go.transform, new Vector3(0, 2.5f, 0), "OurPlayerNameHandler");
        // Six prefabs are made this way, char1 to char6; Play finds whichever one gets spawned.
        return Engine.Prefab(go);
    }

    static Text Label(string name, string text)
    {
        Text label = Host.Make(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static void Build()
    {
        Engine.Build("PDGame", () =>
        {
            GameObject cam = Host.Make("Main Camera", null, new Vector3(0, 10, -9), "MainCamera");
            cam.transform.rotation = Quaternion.Euler(50, 0, 0);
            cam.AddComponent<UnityEngine.Camera>();
            Follow = cam.AddComponent<WCameraFollow>();
            // These offsets match the camera's build position of (0, 10, -9).
            Follow.Yoffset = 10;
            Follow.Zoffset = -9;
            Follow.char1 = Character(1);
            Follow.char2 = Character(2);
            Follow.char3 = Character(3);
            Follow.char4 = Character(4);
            Follow.char5 = Character(5);
            Follow.char6 = Character(6);
            Follow.Continuebutton = Host.Make("Continue");
            Follow.Continuebutton.SetActive(false);
            Follow.SizeUp = Host.Make("SizeUp");
            Follow.SizeUp.AddComponent<Image>().color = new Color(1, 1, 1, 0);

            Host.Make("PDGlobal").AddComponent<PDGlobal>();
            // The box is centred at y -0.5 and is 1 high, so its top is y 0. It spans x and z from
            // -6 to 6. EnemyBehaviour's landing check looks for the "Arena" tag.
            Host.Make("Arena", null, new Vector3(0, -0.5f, 0), "Arena").AddComponent<BoxCollider>().size = new Vector3(12, 1, 12);
            Host.Make("Joystick").AddComponent<Joystick>();

            string[] names = { "小红", "大黄", "阿蓝" };
            // Each spot is 4 units from the centre on x and z, inside the 6-unit half-width; names
            // and spots pair by index.
            Vector3[] spots = { new Vector3(4, 1, -4), new Vector3(-4, 1, 4), new Vector3(4, 1, 4) };
            Enemies = new GameObject[3];
            Labels = new PDTrackGameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // "Target" is one of the two tags EnemyBehaviour.Nearest searches.
                Enemies[i] = Fighter("Enemy" + i, spots[i], "Target");
                Enemies[i].AddComponent<NavMeshAgent>();
                Enemies[i].AddComponent<EnemyBehaviour>();
                // The label follows this child, 2.5 units above the enemy, with a further offset
                // of 30.
                GameObject handler = Host.Make("Name", Enemies[i].transform, new Vector3(0, 2.5f, 0));
                handler.AddComponent<GetThisName>();
                Labels[i] = Label("Label" + i, names[i]).gameObject.AddComponent<PDTrackGameObject>();
                Labels[i].TrackObject = handler;
                Labels[i].Offset = new Vector3(0, 30, 0);
            }
            PlayerLabel = Label("OurPlayerName", "外星狗").gameObject.AddComponent<PDTrackGameObject>();
            Winner = Label("WinnerText", "");
            Winner.gameObject.AddComponent<WinnerText>();
        });
        // Play's loop watches Engine.Loads for this name, so loading this scene ends the match
        // run.
        Engine.Builders["Paudium"] = () => Host.Make("Podium");
    }

    /// <summary>
    /// Drags the player at the nearest enemy until it holds one, carries it a moment and releases to
    /// throw; again, until "Paudium" loads, the player is out or a minute passes.
    /// </summary>
    public static void Play()
    {
        PDPlayerMovement player = Player;
        Vector3 centre = new Vector3(540, 960, 0);
        bool carried = false;
        // The loop stops on the podium load, when the player is deactivated (out), or at 60 s of
        // game time.
        while (!Engine.Loads.Contains("Paudium") && player.gameObject.activeSelf && Time.time < 60)
        {
            GameObject enemy = null;
            foreach (GameObject e in Enemies)
            {
                // Only active enemies with no parent count, which skips any enemy being carried. A
                // tie keeps the earlier one in the array.
                if (e.activeSelf && e.transform.parent == null && (enemy == null || Distance(e, player) < Distance(enemy, player))) enemy = e;
            }
            // With no free enemy, or while the player cannot walk because it is carried or flying,
            // the loop only advances a frame.
            if (enemy == null || !player.Walk)
            {
                if (player.transform.parent != null && !carried) Debug.Log("[grabbed] " + player.transform.parent.name + " picks up the player");
                // This stays true until the player walks again, so the pickup line prints once per
                // carry.
                carried |= player.transform.parent != null;
                Engine.Step();
                continue;
            }
            if (carried) Debug.Log("[landed] the player is back on the arena and walks");
            carried = false;
            // World x and z map to screen x and y. For example, an enemy at (4, 1, -4) and the
            // player at (0, 1, 0) give (106, 0, -106), so the drag ends near (646, 854).
            Vector3 to = (enemy.transform.position - player.transform.position).normalized * 150;
            // Five frames of interpolation give six pressed steps, and the pointer stays down
            // afterwards.
            Host.Drag(centre, centre + new Vector3(to.x, to.z, 0), 5);
            // The loop waits at most 60 frames, and stops early on a grab or when the player stops
            // walking.
            for (int i = 0; i < 60 && player.Walk && !player.HaveSomethingInTheHand; i++) Engine.Step();
            if (player.HaveSomethingInTheHand)
            {
                Debug.Log("[grab] the player picks up " + player.CollectedGameObject.name);
                Engine.Run(0.3f);
                Host.Release();
                Debug.Log("[throw] the player throws " + player.CollectedGameObject.name);
                Engine.Run(1.5f);
            }
            else
            {
                // Releasing with no grab means the next drag starts with a fresh press.
                Host.Release();
            }
        }
        Debug.Log("[match] knockouts " + PDGlobal.KillsNumber + ", player scale " + player.transform.localScale.x + ", " + Winner.text);
    }

    /// <summary>
    /// The second argument is a Component so that the PDPlayerMovement can be passed straight in.
    /// </summary>
    static float Distance(GameObject a, Component b) => Vector3.Distance(a.transform.position, b.transform.position);
}
