/*
 * Holds match-wide state in static fields that other scripts read and update, and decides when a
 * match is won. Start resets the counters and starts a coroutine that counts the objects tagged
 * Target after half a real-time second. Until that count is done, Done stays true, so Update does
 * nothing. Once KillsNumber equals the count, Update runs once: it sorts AI by kill count, calls
 * the Android activity, and activates WinGameUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class KGlobal : MonoBehaviour
{
    public static bool GameStart;
    public static string ByKillName;
    /// <summary>
    /// Compared with NumberOfPlayer in Update to detect the win; this class only resets it.
    /// </summary>
    public static int KillsNumber;
    public static int PlayerKillsNumber;
    public static GameObject[] AIKillsNumber;
    /// <summary>
    /// Set by CountTargets to the number of Target-tagged objects present at that moment; objects
    /// spawned later are not counted.
    /// </summary>
    public static int NumberOfPlayer;
    /// <summary>
    /// Incremented by OurPlayerMovement.Scale, which grows the player faster while this is 3 or
    /// less.
    /// </summary>
    public static int addnum;
    public static int addnum1;
    /// <summary>
    /// Decremented by OurPlayerMovement on each fall respawn; Start does not reset it.
    /// </summary>
    public static int revivenum;
    public static int levelnum;
    public GameObject WinGameUI;
    /// <summary>
    /// Starts true so Update cannot declare a win before CountTargets has counted the players.
    /// </summary>
    bool Done = true;
    /// <summary>
    /// Sorted in place by Update into ascending killnumber order when the match is won.
    /// </summary>
    public GameObject[] AI;
    /// <summary>
    /// Native functions bound by entry-point name from code linked into the app itself
    /// (__Internal).
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "show_Inter_Video_Ad")]
    private static extern void show_Inter_Video_Ad(int str);

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "show_Cm_Dialog")]
    private static extern void show_Cm_Dialog(int index);

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "check_Budan_Now")]
    private static extern void check_Budan_Now(int str);

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "SDKPay")]
    private static extern void SDKPay(int index1, int index2);

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "in_Maps_Screen")]
    private static extern void in_Maps_Screen();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "in_Game_Screen")]
    private static extern void in_Game_Screen();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "get_Show_Video_Button")]
    private static extern void get_Show_Video_Button();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "get_Show_Cm_Button")]
    private static extern void get_Show_Cm_Button();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "show_Ex_Dialog")]
    private static extern void show_Ex_Dialog();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "get_NoTest_BL")]
    private static extern void get_NoTest_BL();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "check_Budan_Now")]
    private static extern void check_Budan_Now();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "get_Show_Ad_Level")]
    private static extern void get_Show_Ad_Level();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "show_Inter_Ad")]
    private static extern void show_Inter_Ad();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "checkSendFlag_Again")]
    private static extern void checkSendFlag_Again();


    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "showToast")]
    private static extern void showToast(string str);

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "gameExit")]
    private static extern void gameExit();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "JD_MoreGame")]
    private static extern void JD_MoreGame();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "get_UI_Type")]
    private static extern void get_UI_Type();
    // Start is called before the first frame update
    void Start()
    {
        // Statics keep their values across scene loads, so each match resets them here; revivenum
        // and levelnum are left as they are.
        addnum = 0; addnum1 = 0;
        // Default killer name that LoseGameUI shows when no shooter is recorded.
        ByKillName = "自己";
        KillsNumber = 0;
        PlayerKillsNumber = 0;
        NumberOfPlayer = 0;
        StartCoroutine("CountTargets");
    }
    IEnumerator CountTargets()
    {
        // The wait is in real time, so a zero timeScale does not hold up the count.
        yield return new WaitForSecondsRealtime(0.5f);
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag("Target"))
        {
            NumberOfPlayer++;
        }
        // Arms the win check in Update.
        Done = false;
    }
    void CallshowAd()
    {
        // Reaches the running activity through UnityPlayer.currentActivity and invokes its
        // show_Inter_Ad Java method, so this needs an Android build.
        AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jo.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call("show_Inter_Ad");
    }
    // Update is called once per frame
    void Update()
    {
        // Fires only on exact equality: with 5 targets it triggers when KillsNumber reaches 5.
        // Setting Done first keeps the block to a single run.
        if (NumberOfPlayer == KillsNumber && Done == false)
        {
            Done = true;
            int size = AI.Length;  
            // Bubble sort: each pass pushes the highest killnumber to the end, so kills 3,1,2
            // become 1,3,2 and then 1,2,3. Every AI entry must carry an AIBehaviour.
            for (int pass = 0; pass < size - 1; ++pass)  
            {  
                for (int i = 0; i < size - 1 - pass; ++i)  
                {  
                    if (AI[i].GetComponent<AIBehaviour>().killnumber> AI[i + 1].GetComponent<AIBehaviour>().killnumber)  
                    {  
                        GameObject temp1 = AI[i+1];
                        AI[i+1] = AI[i];
                        AI[i] = temp1;
                    }  
                }  
            }
            CallshowAd();
            WinGameUI.SetActive(true);
           }

    }
}
