/*
 * Requests an interstitial ad as soon as this object awakes, by getting the current Android
 * activity through UnityPlayer and calling its Java method show_Inter_Ad. The DllImport
 * declarations use the __Internal library name, which binds them to native functions linked into
 * the player itself.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class Win : MonoBehaviour
{

    [DllImport("__Internal")]
    private static extern void show_Inter_Video_Ad(int str);

    [DllImport("__Internal")]
    private static extern void show_Cm_Dialog(int index);

    [DllImport("__Internal")]
    private static extern void check_Budan_Now(int str);

    [DllImport("__Internal")]
    private static extern void SDKPay(int index1, int index2);

    [DllImport("__Internal")]
    private static extern void in_Maps_Screen();
    [DllImport("__Internal")]
    private static extern void in_Game_Screen();
    [DllImport("__Internal")]
    private static extern void get_Show_Video_Button();
    [DllImport("__Internal")]
    private static extern void get_Show_Cm_Button();
    [DllImport("__Internal")]
    private static extern void show_Ex_Dialog();
    [DllImport("__Internal")]
    private static extern void get_NoTest_BL();
    [DllImport("__Internal")]
    private static extern void check_Budan_Now();
    [DllImport("__Internal")]
    private static extern void get_Show_Ad_Level();
    [DllImport("__Internal")]
    private static extern void show_Inter_Ad();
    [DllImport("__Internal")]
    private static extern void checkSendFlag_Again();
    [DllImport("__Internal")]
    private static extern void showToast(string str);
    [DllImport("__Internal")]
    private static extern void gameExit();
    [DllImport("__Internal")]
    private static extern void JD_MoreGame();
    [DllImport("__Internal")]
    private static extern void get_UI_Type();
    
    /// <summary>
    /// Awake runs once per instance, when the object is first active, which is at scene load if the
    /// object starts active.
    /// </summary>
    void Awake()
    {
      
        CallShowAds();
    }

    public void CallShowAds()
    {
        // AndroidJavaClass needs an Android player; elsewhere the lookup fails before the call is
        // made.
        AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject AJO = ajc.GetStatic<AndroidJavaObject>("currentActivity");
        AJO.Call("show_Inter_Ad");

    }
}
