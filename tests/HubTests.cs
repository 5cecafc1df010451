/*
 * Tests a hub menu scene whose JYSJDZZscript shows the coin count and opens six games, and whose
 * Service talks to the phone. Outgoing calls are recorded as strings in AndroidJavaObject.Calls,
 * and the phone's answers are fed back by calling Service callbacks with string arguments. Start
 * clears the GlobalValue fields, Service order numbers, KGlobal.revivenum and the four music
 * singletons before it builds, since those statics outlive a scene, and each test calls
 * Engine.Reset first. Grants are checked in PlayerPrefs and in the coin text, and scene loads in
 * Engine.Loads, the latest via [^1].
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HubTests
{
    static Service S => HubScene.Service;
    static JYSJDZZscript Hub => HubScene.Hub;
    static string Coins => Hub.CoinShowText.text;
    static string LastCall => AndroidJavaObject.Calls[^1];
    /// <summary>
    /// Reads the stored ten-entry int array TheRecordNumber with a default of 0. Slot 6 turns 1
    /// once a review is granted, and slot 0 turns 1 after the first paid grant.
    /// </summary>
    static int Slot(int i) => PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10)[i];

    // Resets the statics the hub rests on, builds it and runs its first frame.
    static void Start()
    {
        GlobalValue.TheRecordNumber = new int[10];
        GlobalValue.CommentAppear = GlobalValue.VideoAppear = GlobalValue.GetNoTest_BL = GlobalValue.GetShowAdsLevel = 0;
        // UITypeAppear starts at 1. Under it, backing out of Game5 leads to GameStart1, and
        // BackButtonLeavesEachSceneByItsRule sets it to 2 to reach GameStart2.
        GlobalValue.UITypeAppear = 1;
        Service.order_num1 = Service.order_num2 = 99;
        KGlobal.revivenum = 0;
        BGMusic.instance = null; GameBGM.instance = null; JYGameBGM.instance = null; MNGameBGM.instance = null;
        HubScene.Build();
        Engine.Step();
    }

    [Fact]
    public void FirstRunStoresAndShowsHundredCoins()
    {
        Engine.Reset(); Start();
        // A first run stores 100 coins. After the pref is changed to 250, reloading GameStart1 and
        // running two frames shows 250, so the text is read again from the pref on load.
        Assert.Equal(100, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("100", Coins);
        PlayerPrefs.SetInt("Coin", 250);
        SceneManager.LoadScene("GameStart1"); Engine.Step(2);
        Assert.Equal("250", Coins);
    }

    [Fact]
    public void Game5AsksForAReviewUntilGrantedAlsoAfterARestart()
    {
        Engine.Reset(); Start();
        Assert.False(HubScene.Game5Lock.activeSelf);
        // With CommentAppear at 1 the Game5 lock shows after one frame. OnGame5 then asks for
        // show_Cm_Dialog(2) and loads nothing.
        GlobalValue.CommentAppear = 1; Engine.Step();
        Assert.True(HubScene.Game5Lock.activeSelf);
        Hub.OnGame5(); Engine.Step();
        Assert.Equal("show_Cm_Dialog(2)", LastCall);
        Assert.Empty(Engine.Loads);
        // A true answer hides the lock and stores 1 in slot 6.
        S.GetCmCallback("true"); Engine.Step();
        Assert.False(HubScene.Game5Lock.activeSelf);
        Assert.Equal(1, Slot(6));
        // Clearing the in-memory array and reloading still leaves the lock hidden, so the stored
        // pref restores it, and OnGame5 then loads MNMainMenu.
        GlobalValue.TheRecordNumber = new int[10];
        SceneManager.LoadScene("GameStart1"); Engine.Step(2);
        Assert.False(HubScene.Game5Lock.activeSelf);
        Hub.OnGame5(); Engine.Step();
        Assert.Equal("MNMainMenu", Engine.Loads[^1]);
    }

    [Fact]
    public void EachGameButtonLoadsItsGame()
    {
        Engine.Reset(); Start();
        System.Action[] games = { () => Hub.OnGame1(), () => Hub.OnGame2(), () => Hub.OnGame3(), () => Hub.OnGame4(), () => Hub.OnGame5(), () => Hub.OnGame6() };
        string[] scenes = { "JYMainMenu", "__BubbleBeeIntroStatic", "MainMenu", "LXZZ", "MNMainMenu", "EnterName" };
        for (int i = 0; i < 6; i++)
        {
            AndroidJavaObject.Calls.Clear();
            games[i](); Engine.Step();
            Assert.Equal(scenes[i], Engine.Loads[^1]);
            // Only OnGame2, at index 1, asks the phone for get_UI_Type(). The hub is reloaded
            // after each button, so every button starts from GameStart1.
            Assert.Equal(i == 1, AndroidJavaObject.Calls.Contains("get_UI_Type()"));
            SceneManager.LoadScene("GameStart1"); Engine.Step(2);
        }
    }

    [Fact]
    public void ShopGrantsOnlyOnThePhonesAnswer()
    {
        Engine.Reset(); Start();
        System.Action[] pays = { () => S.CallPay1(1), () => S.CallPay2(2), () => S.CallPay3(3), () => S.CallPay4(4), () => S.CallPay5(5), () => S.CallPay9(9) };
        int[] grants = { 500, 1000, 5000, 10000, 20000 };
        int coins = 100;
        for (int i = 0; i < 5; i++)
        {
            // A false answer changes neither the coins nor slot 0.
            pays[i](); Engine.Run(1);
            S.GetPayCallback("false");
            Assert.Equal(coins, PlayerPrefs.GetInt("Coin"));
            Assert.Equal(i == 0 ? 0 : 1, Slot(0));
            // Each true answer adds its grant: 100 goes to 600, 1600, 6600, 16600 and then 36600.
            S.GetPayCallback("true");
            coins += grants[i];
            Assert.Equal(coins.ToString(), Coins);
        }
        // CallPay9 only sends SDKPay(9, 9); no grant is answered for it. Each pay call sends its
        // own number twice.
        pays[5]();
        Assert.Equal(new[] { "SDKPay(1, 1)", "SDKPay(2, 2)", "SDKPay(3, 3)", "SDKPay(4, 4)", "SDKPay(5, 5)", "SDKPay(9, 9)" }, AndroidJavaObject.Calls.FindAll(c => c.StartsWith("SDKPay")));
        Assert.False(HubScene.Buy1.activeSelf);
        // A Budan answer of 0 grants nothing and one of 2 adds 1000, so 36600 becomes 37600.
        S.GetBudanCallback("0");
        Assert.Equal(coins, PlayerPrefs.GetInt("Coin"));
        S.GetBudanCallback("2");
        Assert.Equal((coins + 1000).ToString(), Coins);
    }

    [Fact]
    public void VideoRewardsOnThePhonesAnswer()
    {
        // 7 from the snake scene, whose camera carries Service beside GWBGlobal.
        Engine.Reset();
        SnakeScene.Build(); Engine.Step();
        PlayerPrefs.SetInt("CurrentCharGWB", 3);
        GWBGlobal snake = Object.FindObjectOfType<GWBGlobal>();
        Object.FindObjectOfType<Service>().CallVideo(7);
        Assert.Equal("show_Inter_Video_Ad(7)", LastCall);
        Object.FindObjectOfType<Service>().GetVideoCallback("true");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentCharlock3"));
        Assert.False(snake.LockText.gameObject.activeSelf);

        Engine.Reset(); Start();
        // Video 1 gives nothing on false. Videos 1, 9 and 13 answered true together take the coins
        // from 100 to 600, NumberTime to 4 and revivenum to 1.
        S.CallVideo(1); Engine.Run(1);
        S.GetVideoCallback("false");
        Assert.Equal(100, PlayerPrefs.GetInt("Coin"));
        S.GetVideoCallback("true");
        foreach (int n in new[] { 9, 13 })
        {
            S.CallVideo(n);
            S.GetVideoCallback("true");
        }
        Assert.Equal(600, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(4, PlayerPrefs.GetInt("NumberTime"));
        Assert.Equal(1, KGlobal.revivenum);

        // 99 from MNMainMenu as OnGame5 opens it.
        Hub.OnGame5(); Engine.Step(2);
        MNGlobal levels = Object.FindObjectOfType<MNGlobal>();
        Assert.True(levels.LevelLocks[0].activeSelf);
        Object.FindObjectOfType<Service>().CallVideo(99);
        Object.FindObjectOfType<Service>().GetVideoCallback("true");
        Assert.Equal(1, PlayerPrefs.GetInt("UnLock1"));
        Assert.False(levels.LevelLocks[0].activeSelf);
        Assert.True(levels.LevelLocks[1].activeSelf);
    }

    [Fact]
    public void RedeemCodeAddsFiveHundredPerStep()
    {
        Engine.Reset(); Start();
        // Each redeem step is worth 500: ID 3 takes 100 to 1600, and ID 10 adds 5000 to reach
        // 6600.
        Hub.Cdkey(); Engine.Run(1);
        Assert.Equal("show_Ex_Dialog()", LastCall);
        Assert.Equal("100", Coins);
        S.GetEx_ID("3");
        Assert.Equal("1600", Coins);
        S.GetEx_ID("10");
        Assert.Equal(6600, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void ValuesFromThePhoneGoToGlobalValue()
    {
        Engine.Reset(); Start();
        // The first hub frame asks the phone for exactly these two values, in this order.
        Assert.Equal(new[] { "get_Show_Video_Button()", "get_Show_Cm_Button()" }, AndroidJavaObject.Calls);
        // Each callback parses its string into the matching GlobalValue field.
        S.GetValueOfVideoCallback("1"); S.GetValueOfCommentCallback("2"); S.GetPercentCallback("30"); S.GetShowAdsLevel("4"); S.GetUIType("2");
        Assert.Equal((1, 2, 30, 4, 2), (GlobalValue.VideoAppear, GlobalValue.CommentAppear, GlobalValue.GetNoTest_BL, GlobalValue.GetShowAdsLevel, GlobalValue.UITypeAppear));
    }

    [Fact]
    public void BackButtonLeavesEachSceneByItsRule()
    {
        Engine.Reset(); Start();
        // Opens a scene, checks that its music singleton exists, then calls GameExit and checks
        // that the singleton is gone and the expected scene was loaded.
        void Back(System.Action open, System.Func<MonoBehaviour> music, string to)
        {
            open(); Engine.Step();
            Assert.True(music() != null);
            Object.FindObjectOfType<Service>().GameExit(); Engine.Step();
            Assert.True(music() == null);
            Assert.Equal(to, Engine.Loads[^1]);
        }
        // Reloading EnterName after OnGame6 keeps a single BGMusic object, which Back then expects
        // GameExit to clear.
        Hub.OnGame6(); Engine.Step();
        BGMusic music = BGMusic.instance;
        SceneManager.LoadScene("EnterName"); Engine.Step(2);
        Assert.Single(Engine.Objects, o => o.name == "BGMusic");
        Back(() => { }, () => music, "GameStart1");
        Back(() => Hub.OnGame3(), () => GameBGM.instance, "GameStart1");
        Back(() => Hub.OnGame1(), () => JYGameBGM.instance, "GameStart1");
        // GameExit called from the hub itself asks the phone for gameExit().
        S.GameExit();
        Assert.Equal("gameExit()", LastCall);
        GlobalValue.UITypeAppear = 2;
        Back(() => Hub.OnGame5(), () => MNGameBGM.instance, "GameStart2");

        Engine.Builders["2PlayerModeMenu"] = () => Host.Make("Main Camera").AddComponent<Service>();
        SceneManager.LoadScene("2PlayerModeMenu"); Engine.Step();
        Object.FindObjectOfType<Service>().GameExit(); Engine.Step();
        Assert.Equal("JYMainMenu", Engine.Loads[^1]);

        GameObject back = null;
        Engine.Builders["LXZZ"] = () =>
        {
            Host.Make("Main Camera").AddComponent<Service>();
            back = Host.Make("Back", Host.Make("Canvas1").transform);
            back.SetActive(false);
        };
        // In LXZZ, GameExit reloads LXZZ while Back is inactive and goes to GameStart2 once Back
        // is active, with UITypeAppear still 2.
        SceneManager.LoadScene("LXZZ"); Engine.Step(2);
        Object.FindObjectOfType<Service>().GameExit(); Engine.Step();
        Assert.Equal("LXZZ", Engine.Loads[^1]);
        back.SetActive(true);
        Object.FindObjectOfType<Service>().GameExit(); Engine.Step();
        Assert.Equal("GameStart2", Engine.Loads[^1]);
    }

    [Fact]
    public void InfoShowsAndEachCallReachesThePhone()
    {
        Engine.Reset(); Start();
        S.OpenInfo();
        Assert.True(HubScene.Information.activeSelf);
        AndroidJavaObject.Calls.Clear();
        // Each of the eight calls records one string, in call order.
        S.OpenMoreGame(); S.CallShowToast("hi"); S.CallInMenu(); S.CallInGame(); S.CallShowAds(); S.CallShowAdsLevel(); S.CallGetNoTest_BL(); S.CallBudan();
        Assert.Equal(new[] { "JD_MoreGame()", "showToast(hi)", "in_Maps_Screen()", "in_Game_Screen()", "show_Inter_Ad()", "get_Show_Ad_Level()", "get_NoTest_BL()", "check_Budan_Now()" }, AndroidJavaObject.Calls);
    }
}
