using UnityEngine;
using UnityEngine.UI;


public class PlayerNameTexting : MonoBehaviour
{
   
    Text nameText;
    // Start is called before the first frame update
    void Start()
    {
        nameText = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Reads the saved name every frame and falls back to the default when none is stored.
        nameText.text = PlayerPrefs.GetString("SixName", "帅帅的我");
    }
}
