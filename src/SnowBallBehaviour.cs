using UnityEngine;

public class SnowBallBehaviour : MonoBehaviour
{
    public Vector3 ShotAngle;
}
