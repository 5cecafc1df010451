using UnityEngine;
using UnityEngine.UI;

public class LoseGameUI : MonoBehaviour
{
    public Text textName;
    public Text textnum;
    public Text killnum;
    // Start is called before the first frame update
    void Start()
    {
        killnum.text = "击败：" + KGlobal.PlayerKillsNumber;
        textName.text = "被【" + KGlobal.ByKillName + "】击败";
        // The rank counts down from 11 by knockouts so far: with 4 knockouts the player is shown
        // 7th.
        textnum.text = "第" + (11-KGlobal.KillsNumber).ToString() + "名";
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Back()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("EnterName");
    }
}
