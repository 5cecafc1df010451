/*
 * Connects the game to the native Android activity for payments, videos, review prompts, exchange
 * codes and exit. Each Call method fetches UnityPlayer.currentActivity and invokes a Java method
 * by name. The answers arrive later as strings passed to the matching Get method, which parses
 * them and updates PlayerPrefs, GlobalValue or the UI. The statics order_num, order_num1 and
 * order_num2 carry which purchase, video or review request is pending from the Call to its
 * callback, so a new request of the same kind replaces the old one. Coins persist under the
 * PlayerPrefs key "Coin".
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Runtime.InteropServices;

public class Service : MonoBehaviour
{
    // 在C#中进行对 Java 代码接口引用IOS的Objective-C代码
    public static Service instance;
    public static bool UnityEditor = false;
    /// <summary>
    /// Last coin total computed by a reward method, reused for the on-screen coin text.
    /// </summary>
    private int _Coin;

    [DllImport("__Internal", EntryPoint = "show_Inter_Video_Ad")]
    private static extern void show_Inter_Video_Ad(int str);
    [DllImport("__Internal", EntryPoint = "show_Cm_Dialog")]
    private static extern void show_Cm_Dialog(int index);
    [DllImport("__Internal", EntryPoint = "check_Budan_Now")]
    private static extern void check_Budan_Now(int str);
    [DllImport("__Internal", EntryPoint = "SDKPay")]
    private static extern void SDKPay(int index1, int index2);
    [DllImport("__Internal", EntryPoint = "in_Maps_Screen")]
    private static extern void in_Maps_Screen();
    [DllImport("__Internal", EntryPoint = "in_Game_Screen")]
    private static extern void in_Game_Screen();
    [DllImport("__Internal", EntryPoint = "get_Show_Video_Button")]
    private static extern void get_Show_Video_Button();
    [DllImport("__Internal", EntryPoint = "get_Show_Cm_Button")]
    private static extern void get_Show_Cm_Button();
    [DllImport("__Internal", EntryPoint = "show_Ex_Dialog")]
    private static extern void show_Ex_Dialog();
    [DllImport("__Internal", EntryPoint = "get_NoTest_BL")]
    private static extern void get_NoTest_BL();
    [DllImport("__Internal", EntryPoint = "check_Budan_Now")]
    private static extern void check_Budan_Now();
    [DllImport("__Internal", EntryPoint = "get_Show_Ad_Level")]
    private static extern void get_Show_Ad_Level();
    [DllImport("__Internal", EntryPoint = "show_Inter_Ad")]
    private static extern void show_Inter_Ad();
    [DllImport("__Internal", EntryPoint = "checkSendFlag_Again")]
    private static extern void checkSendFlag_Again();
    [DllImport("__Internal", EntryPoint = "showToast")]
    private static extern void showToast(string str);
    [DllImport("__Internal", EntryPoint = "gameExit")]
    private static extern void gameExit();
    [DllImport("__Internal", EntryPoint = "JD_MoreGame")]
    private static extern void JD_MoreGame();
    [DllImport("__Internal", EntryPoint = "get_UI_Type")]
    private static extern void get_UI_Type();

    /// <summary>
    /// Pending request ids: order_num for purchases, order_num1 for videos, order_num2 for reviews;
    /// each is set back to 99 after a successful reward.
    /// </summary>
    static private int order_num = 99;
    static public int order_num1 = 99;
    static public int order_num2 = 99;

    GameObject Back;
    GameObject BackmenuButton;

    void Awake()
    {
        // First launch only: seeds the stored coin balance with 100.
        int initialCoin = 100;
        if (!PlayerPrefs.HasKey("Coin"))
        {
            PlayerPrefs.SetInt("Coin", initialCoin);
            PlayerPrefs.Save();
        }

        // Loads the shared record array that purchase and review rewards later mark and save back.
        GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);

        // Resets the time scale to normal speed whenever this object wakes.
        Time.timeScale = 1;

        // Unless the static UnityEditor flag has been set true, asks the native side at startup
        // whether the video and review buttons should show.
        if (!UnityEditor)
        {
            CallVideoAppeared();
            CallCommentAppeared();
        }
    }

    void Start()
    {
        // Caches the LXZZ Back object, which GameExit checks before leaving that scene.
        if (SceneManager.GetActiveScene().name == "LXZZ")
        {
            GameObject Canvas1 = GameObject.Find("Canvas1");
            Back = Canvas1.transform.Find("Back").gameObject;
        }
    }

    //传参数Pay智能机点击
    public void CallPay1(int index)
    {
        //调用Android Studio原生代码接口SDKPay   PayOrderNumber一定不能重复，要不然会支付失败
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The id is set before the native call so GetPayCallback can tell which pack was bought;
        // this variant sends index as both arguments.
        order_num = 1;
        jo.Call("SDKPay", index, index);
    }

    public void CallPay2(int index)
    {
        //调用Android Studio原生代码接口SDKPay   PayOrderNumber一定不能重复，要不然会支付失败
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 2;
        // Here the second argument is the pack id itself, so CallPay2 through CallPay9 differ only
        // in the id they record and send.
        jo.Call("SDKPay", index, order_num);
    }

    public void CallPay3(int index)
    {
        //调用Android Studio原生代码接口SDKPay   PayOrderNumber一定不能重复，要不然会支付失败
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 3;
        jo.Call("SDKPay", index, order_num);
    }

    public void CallPay4(int index)
    {
        //调用Android Studio原生代码接口SDKPay   PayOrderNumber一定不能重复，要不然会支付失败
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 4;
        jo.Call("SDKPay", index, order_num);
    }

    public void CallPay5(int index)
    {
        //调用Android Studio原生代码接口SDKPay   PayOrderNumber一定不能重复，要不然会支付失败
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 5;
        jo.Call("SDKPay", index, order_num);
    }

    public void CallPay9(int index)
    {
        //调用Android Studio原生代码接口SDKPay   PayOrderNumber一定不能重复，要不然会支付失败
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 9;
        jo.Call("SDKPay", index, order_num);
    }

    public void GetPayCallback(string str)
    {
        // bool.Parse accepts only true or false in any letter case and throws otherwise; a false
        // answer changes nothing and leaves the pending id set.
        bool answer = bool.Parse(str);
        if (answer)
        {
            // Pack 1 adds 500 coins, marks record slot 0 and hides its Buy1 button; pack 2 adds
            // 1000, 3 adds 5000, 4 adds 10000 and 5 adds 20000. For example, 100 coins plus pack 3
            // gives 5100.
            if (order_num == 1)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
                PlayerPrefs.SetInt("Coin", _Coin);
                GlobalValue.TheRecordNumber[0] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
                GameObject Canvas = GameObject.Find("Canvas");
                // The lookup path requires the main menu shop to have been instantiated under
                // Canvas.
                Canvas.transform.Find("MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1").gameObject.SetActive(false);
            }
            else if (order_num == 2)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num == 3)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num == 4)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 10000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num == 5)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 20000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            // Needs a JYSJDZZscript component on this same object.
            gameObject.GetComponent<JYSJDZZscript>().CoinShowText.text = _Coin.ToString();
            // 99 matches no branch above, so a repeated success callback does not pay the same
            // pack twice.
            order_num = 99;
        }

    }


    public void CallInMenu()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("in_Maps_Screen");
    }

    public void CallInGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("in_Game_Screen");
    }

    //播插屏视频点击
    public void CallVideo(int num)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Stored so GetVideoCallback knows which reward the video was for.
        order_num1 = num;
        jo.Call("show_Inter_Video_Ad", order_num1);
    }

    public void GetVideoCallback(string str)
    {
        bool answer = bool.Parse(str);
        if (answer)
        {
            if (order_num1 == 1)
            {
                // This reward is saved, but the coin text is not refreshed here.
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num1 == 2)
            {
            }
            else if (order_num1 == 3)
            {
            }
            else if (order_num1 == 4)
            {
            }
            else if (order_num1 == 5)
            {
            }
            else if (order_num1 == 6)
            {
            }
            else if (order_num1 == 7)
            {
                // The key is built from the selected character id, so id 3 reads CurrentCharlock3.
                // A missing key reads 0, which counts as locked, and character 1 is skipped.
                if (PlayerPrefs.GetInt("CurrentCharlock" + PlayerPrefs.GetInt("CurrentCharGWB", 1)) == 0 && PlayerPrefs.GetInt("CurrentCharGWB", 1) != 1)
                {
                    PlayerPrefs.SetInt("CurrentCharlock" + PlayerPrefs.GetInt("CurrentCharGWB", 1), 1);
                    transform.GetComponent<GWBGlobal>().LockText.gameObject.SetActive(false);
                }
            }
            else if (order_num1 == 8)
            {
            }
            else if (order_num1 == 9)
            {
                // Adds 4 to NumberTime, starting from 0 if the key is missing.
                PlayerPrefs.SetInt("NumberTime", PlayerPrefs.GetInt("NumberTime") + 4);
            }
            else if (order_num1 == 10)
            {
            }
            else if (order_num1 == 99)
            {
                // Unlocks the next entry: with CurrentUnlock at 2 this sets UnLock3 to 1 and
                // CurrentUnlock to 3, then MNGlobal redraws the locks. Because 99 is also the
                // starting and reset value, a success that arrives with no CallVideo since the
                // last reward also lands here.
                PlayerPrefs.SetInt("UnLock" + (PlayerPrefs.GetInt("CurrentUnlock") + 1), 1);
                PlayerPrefs.SetInt("CurrentUnlock", PlayerPrefs.GetInt("CurrentUnlock") + 1);
                gameObject.GetComponent<MNGlobal>().RefreshLocks();
            }
            else if (order_num1 == 12)
            {
            }
            else if (order_num1 == 13) //复活
            {
                KGlobal.revivenum++;
            }
            order_num1 = 99;
        }
    }

    //评论点击
    public void CallComment(int num)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Stored so GetCmCallback knows which review reward to grant.
        order_num2 = num;
        jo.Call("show_Cm_Dialog", order_num2);
    }

    public void GetCmCallback(string str)
    {
        bool answer = bool.Parse(str);
        if (answer)
        {
            // Review reward 1 adds 5000 coins; reward 2 hides Game5Lock and marks slot 6 of
            // TheRecordNumber.
            if (order_num2 == 1)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
                PlayerPrefs.SetInt("Coin", _Coin);

            }
            else if (order_num2 == 2)
            {
                gameObject.GetComponent<JYSJDZZscript>().Game5Lock.SetActive(false);
                GlobalValue.TheRecordNumber[6] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
            }
            order_num2 = 99;
            // Asks again whether the review button should still show; the answer comes back
            // through GetValueOfCommentCallback.
            CallCommentAppeared();
        }
    }
    //播视频是否出现
    public void CallVideoAppeared() 
    {
        // Query only: the native side answers through GetValueOfVideoCallback, which stores the
        // number in GlobalValue.VideoAppear.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Video_Button");
    }
    // 得到播视频是否出现
    public void GetValueOfVideoCallback(string str)
    {
        // int.Parse throws on anything but a plain integer; the value is stored unchanged for
        // other scripts to read.
        int answer = int.Parse(str);
        GlobalValue.VideoAppear = answer;
    }

    //评论是否出现
    public void CallCommentAppeared()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Cm_Button");
    }

    public void GetValueOfCommentCallback(string str)
    {
        int answer = int.Parse(str);
        GlobalValue.CommentAppear = answer;
    }

    // 兑换码
    public void CallCdkey()
    {
        // Opens the native exchange dialog; the chosen id returns through GetEx_ID.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Ex_Dialog");
    }

    //得到兑换码里返回的类型
    public void GetEx_ID(string str)
    {
        // Ids 1 through 10 each add 500 times the id, so id 4 adds 2000; the total is then saved
        // and shown.
        int answer = int.Parse(str);
        if (answer == 1)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
        }
        else if (answer == 2)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
        }
        else if (answer == 3)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 1500;
        }
        else if (answer == 4)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 2000;
        }
        else if (answer == 5)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 2500;
        }
        else if (answer == 6)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 3000;
        }
        else if (answer == 7)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 3500;
        }
        else if (answer == 8)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 4000;
        }
        else if (answer == 9)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 4500;
        }
        else if (answer==10)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
        }
        PlayerPrefs.SetInt("Coin", _Coin);
        gameObject.GetComponent<JYSJDZZscript>().CoinShowText.text = _Coin.ToString();
    }

    //拿到本金百分比
    public void CallGetNoTest_BL()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The reply arrives through GetPercentCallback and is stored in GlobalValue.GetNoTest_BL.
        jo.Call("get_NoTest_BL");
    }
    //得到本金百分⽐
    public void GetPercentCallback(string str)
    {
        int answer = int.Parse(str);
        GlobalValue.GetNoTest_BL = answer;
    }

    public void CallBudan()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("check_Budan_Now");
    }

    // java调⽤Unity方法
    public void GetBudanCallback(string str)
    {
        int answer = int.Parse(str);
        // A nonzero answer is taken as a pack id and replayed through GetPayCallback as a success;
        // for example, 2 adds 1000 coins. Zero does nothing.
        if (answer != 0)
        {
            order_num = answer;
            GetPayCallback("true");
        }
    }

    // 查询广告是否显示
    public void CallShowAdsLevel()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Ad_Level");
    }

    // 广告是否显示答复
    public void GetShowAdsLevel(string str)
    {
        int answer = int.Parse(str);
        GlobalValue.GetShowAdsLevel = answer;
    }

    //展示广告
    public void CallShowAds()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Inter_Ad");
    }

    //再次核对
    public void CallCheckAgain()
    {
    }

    public void CallShowToast(string str0)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Passes the text straight to the native showToast method.
        jo.Call("showToast", str0);
    }

    // 游戏返回
    public void GameExit()
    {
        // Each menu scene first destroys its music singleton's object, then loads GameStart1 or
        // GameStart2 according to UITypeAppear; with any other UITypeAppear value no scene loads.
        if (SceneManager.GetActiveScene().name == "EnterName")
        {
            Destroy(BGMusic.instance.gameObject);
            if (GlobalValue.UITypeAppear == 1)
            {
                SceneManager.LoadScene("GameStart1");
            }
            else if (GlobalValue.UITypeAppear == 2)
            {
                SceneManager.LoadScene("GameStart2");
            }
        }
        else if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            Destroy(GameBGM.instance.gameObject);
            if (GlobalValue.UITypeAppear == 1)
            {
                SceneManager.LoadScene("GameStart1");
            }
            else if (GlobalValue.UITypeAppear == 2)
            {
                SceneManager.LoadScene("GameStart2");
            }
        }
        else if (SceneManager.GetActiveScene().name == "JYMainMenu")
        {
            // The branches below read the UITypeAppear value already stored; CallUIType's reply
            // changes it only when GetUIType runs.
            CallUIType();
            Destroy(JYGameBGM.instance.gameObject);
            if (GlobalValue.UITypeAppear == 1)
            {
                SceneManager.LoadScene("GameStart1");
            }
            else if (GlobalValue.UITypeAppear == 2)
            {
                SceneManager.LoadScene("GameStart2");
            }
        }
        else if (SceneManager.GetActiveScene().name == "1PlayerModeMenu" || SceneManager.GetActiveScene().name == "2PlayerModeMenu")
        {
            // The one-player and two-player mode menus go back to JYMainMenu without touching any
            // music object.
            SceneManager.LoadScene("JYMainMenu");
        }
        else if (SceneManager.GetActiveScene().name == "MNMainMenu")
        {
            Destroy(MNGameBGM.instance.gameObject);
            if (GlobalValue.UITypeAppear == 1)
            {
                SceneManager.LoadScene("GameStart1");
            }
            else if (GlobalValue.UITypeAppear == 2)
            {
                SceneManager.LoadScene("GameStart2");
            }
        }
        else if (SceneManager.GetActiveScene().name == "LXZZ")
        {
            // In LXZZ the exit happens only while the cached Back object is active; otherwise the
            // call does nothing.
            if (Back.activeSelf)
            {
                if (GlobalValue.UITypeAppear == 1)
                {
                    SceneManager.LoadScene("GameStart1");
                }
                else if (GlobalValue.UITypeAppear == 2)
                {
                    SceneManager.LoadScene("GameStart2");
                }
            }
        }
        else if (SceneManager.GetActiveScene().name == "GameStart1" || SceneManager.GetActiveScene().name == "GameStart2")
        {
            // From either start scene the request goes to the native gameExit method.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("gameExit");
        }
    }

    // 更多游戏
    public void OpenMoreGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("JD_MoreGame");
    }

    // 转换类型
    public void CallUIType()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_UI_Type");
    }

    // 得到UI类型的答复
    public void GetUIType(string str)
    {

        int answer = int.Parse(str);
        GlobalValue.UITypeAppear = answer;
    }

    // 信息
    public void OpenInfo()
    {
        // Activates the Information child of the object named Canvas.
        GameObject Canvas = GameObject.Find("Canvas");

        GameObject Info = Canvas.transform.Find("Information").gameObject;


        if (Info != null)
        {
            Info.SetActive(true);
        }
    }
}
