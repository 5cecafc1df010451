using UnityEngine;

public class GetThisName : MonoBehaviour
{
    // The name its label shows.
    public string ThisName;
}
