using UnityEngine;

public class EnemyBehaviour : MonoBehaviour
{
    public bool HaveSomethingInTheHand;
    public bool Walk = true;
    public bool isjump;
    public GameObject WhoShootedMe;
    public bool IsInHand;

    public void PickedUpAnimationTrigger()
    {
    }
}
