/*
 * Shows the round's outcome for the name saved under PDName, falling back to a fixed default name,
 * and can return to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinnerText : MonoBehaviour
{
    Text txt;
    // Start is called before the first frame update
    void Start()
    {
        txt = GetComponent<Text>();
    }

    public void gotomainmenu()
    {
        SceneManager.LoadScene("WXGMainMenu");
        // LoadScene finishes in a later frame, so the AudioManager lookup still finds the object
        // in the current scene.
        Destroy(GameObject.Find("AudioManager"));
    }

    void Update()
    {
        // Re-evaluated every frame; equal counts show the win line, and any other count shows the
        // eliminated line.
        if (Camera.main.GetComponent<WCameraFollow>().PlayersAmount == PDGlobal.KillsNumber)
        {
            txt.text = "[" + PlayerPrefs.GetString("PDName", "外星狗") + "] 赢了比赛 !";

        }
        else
        {

            txt.text = "[" + PlayerPrefs.GetString("PDName", "外星狗") + "] 被淘汰了";
        }


    }
}
