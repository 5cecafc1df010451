using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The hub (GameStart1): "Main Camera" carries Service and JYSJDZZscript; the Canvas holds the coins, the
/// game 5 lock, the information panel and the shop. The games it opens are built as far as the back button
/// needs: their music and a Service; MNMainMenu's camera also carries its MNGlobal with two level locks.
/// </summary>
public static class HubScene
{
    public static GameObject MainCamera, Game5Lock, Information, Buy1;
    public static Service Service;
    public static JYSJDZZscript Hub;

    public static void Build()
    {
        Engine.Builders["GameStart1"] = Build;
        Game<BGMusic>("EnterName");
        Game<GameBGM>("MainMenu");
        Game<JYGameBGM>("JYMainMenu");
        Game<MNGameBGM>("MNMainMenu", cam => cam.AddComponent<MNGlobal>().LevelLocks = new[] { Host.Make("LevelLock1"), Host.Make("LevelLock2") });
        Engine.Build("GameStart1", () =>
        {
            MainCamera = Host.Make("Main Camera", tag: "MainCamera");
            MainCamera.AddComponent<Camera>();
            Service = MainCamera.AddComponent<Service>();
            Hub = MainCamera.AddComponent<JYSJDZZscript>();
            Transform canvas = Host.Make("Canvas").transform;
            Hub.CoinShowText = Host.Make("CoinShowText", canvas).AddComponent<Text>();
            Hub.CoinAddBtn = Host.Make("CoinAddBtn", canvas).AddComponent<Button>();
            Hub.Game5Lock = Game5Lock = Host.Make("Game5Lock", canvas);
            Information = Host.Make("Information", canvas);
            Information.SetActive(false);
            Transform shop = Host.Make("Shop", Host.Make("MainMenuBackground", canvas).transform).transform;
            Buy1 = Host.Make("Buy1", Host.Make("Commodity1", Host.Make("MainMenuShop(Clone)", shop).transform).transform);
            Buy1.AddComponent<Button>();
        });
    }

    // A game the hub opens: its music, kept across loads, and a Service for the back button.
    static void Game<T>(string scene, System.Action<GameObject> camera = null) where T : Component
    {
        Engine.Builders[scene] = () =>
        {
            GameObject cam = Host.Make("Main Camera");
            cam.AddComponent<Service>();
            camera?.Invoke(cam);
            Host.Make(typeof(T).Name).AddComponent<T>();
        };
    }

    public static void Play()
    {
        Engine.Step(2);
        Say("coins shown: " + Hub.CoinShowText.text);
        Phone("GetValueOfCommentCallback(\"1\")");
        Service.GetValueOfCommentCallback("1");
        Engine.Step();
        Say("game 5 locked: " + Game5Lock.activeSelf);
        Hub.OnGame5();
        Engine.Step();
        Say("OnGame5 asked for a review, scene still " + SceneManager.GetActiveScene().name);
        Service.CallPay2(2);
        Engine.Run(1);
        Say("CallPay2 unanswered for 1 s, coins: " + PlayerPrefs.GetInt("Coin"));
        Phone("GetCmCallback(\"true\")");
        Service.GetCmCallback("true");
        Engine.Step();
        Say("game 5 locked: " + Game5Lock.activeSelf + ", record slot 6: " + PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10)[6]);
        Hub.OnGame5();
        Engine.Step(2);
        Say("opened " + SceneManager.GetActiveScene().name + ", its music playing: " + (MNGameBGM.instance != null));
        Object.FindObjectOfType<Service>().GameExit();
        Engine.Step(2);
        Say("back button: scene " + SceneManager.GetActiveScene().name + ", MNMainMenu music playing: " + (MNGameBGM.instance != null));
    }

    static void Say(string line) => System.Console.WriteLine("[hub] " + line);

    // The phone's answer, made here by the example itself: the activity stand-in never answers.
    static void Phone(string call) => System.Console.WriteLine("[example answers as the phone] " + call);
}
