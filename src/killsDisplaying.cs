using UnityEngine;
using UnityEngine.UI;

public class killsDisplaying : MonoBehaviour
{
    public Text txt1;
    public Text txt2;
    public Text txt3;
    public Text leveltxt;
    // Start is called before the first frame update
    void Start()
    {
        // levelnum is read only once, at Start.
        leveltxt.text = "第 " + KGlobal.levelnum.ToString() + " 关";
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame because the counters are plain static fields with no change
        // notification.
        txt1.text = "           总淘汰 : " + KGlobal.KillsNumber.ToString();
        txt2.text = "           已击败 : " + KGlobal.PlayerKillsNumber.ToString();
        txt3.text = "             复活机会 : " + KGlobal.revivenum.ToString();
    }
}
