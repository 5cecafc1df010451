/*
 * Drives a game-selection menu where each OnGame handler loads one scene, while Start shows the
 * saved coin count and loads the record array. The Service cached from the main camera serves
 * Cdkey, OnGame2 and OnGame5. Update and OnGame5 share one gate on CommentAppear and record slot
 * 6.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class JYSJDZZscript : MonoBehaviour {
    Service service;
    public Button CoinAddBtn;
    public Text CoinShowText;
    public GameObject Game5Lock;
    int _Coin;

    void Start () {
        // Loads 10 ints saved under TheRecordNumber, each defaulting to 0; slot 6 gates the fifth
        // game.
        GlobalValue.TheRecordNumber= PlayerPrefsExtend.GetIntArray ("TheRecordNumber", 0, 10);
        service = GameObject.Find("Main Camera").GetComponent<Service>();
        _Coin = PlayerPrefs.GetInt ("Coin",0);
        CoinShowText.text = _Coin.ToString();
        if(!Service.UnityEditor)
        {
        }
    }
	void Update () {
		if(GlobalValue.CommentAppear==1){
			if(GlobalValue.TheRecordNumber[6]==0){
				Game5Lock.SetActive (true);
			}else{
				Game5Lock.SetActive (false);
			}
		}else{
			Game5Lock.SetActive (false);
		}
	}

    public void Cdkey()
    {
        service.CallCdkey();
    }

    public void OnGame1()
    {
        SceneManager.LoadScene("JYMainMenu");
    }
    public void OnGame2()
    {
        service.CallUIType();
        SceneManager.LoadScene("__BubbleBeeIntroStatic");
    }
    public void OnGame3()
    {
        SceneManager.LoadScene("MainMenu");
    }
    public void OnGame4()
    {
        SceneManager.LoadScene("LXZZ");
    }
    public void OnGame5()
    {
	// With CommentAppear at 1 and slot 6 still 0, the button calls CallComment(2) instead of
	// loading MNMainMenu; any other case loads directly, matching the lock shown in Update.
	if(GlobalValue.CommentAppear==1){
			if(GlobalValue.TheRecordNumber[6]==0){
				service.CallComment(2);
			}else{
				SceneManager.LoadScene ("MNMainMenu");
			}
		}else{
			SceneManager.LoadScene ("MNMainMenu");
		}
    }
    public void OnGame6()
    {
        SceneManager.LoadScene("EnterName");
    }
}
