using UnityEngine;

public class revive : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        // Cleared whenever the scene starts; only OnReviveButton sets it to 1.
        PlayerPrefs.SetInt("revive", 0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnReviveButton()
    {
        PlayerPrefs.SetInt("revive", 1);
        gameObject.SetActive(false);
    }
}
