using UnityEngine;

public class AIBehaviour : MonoBehaviour
{
    public int killnumber;
}
