using UnityEngine;

public class PDGlobal : MonoBehaviour
{
    // Enemies knocked out this match.
    public static int KillsNumber;

    void Awake()
    {
        KillsNumber = 0;
    }
}
