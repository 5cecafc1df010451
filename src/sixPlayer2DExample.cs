/*
 * Each frame, turns the object's up axis along the joystick direction and moves it across the XY
 * plane at moveSpeed units per second.
 */
using UnityEngine;

public class sixPlayer2DExample : MonoBehaviour
{
    public sixJoystick joystick;  //摇杆
    public float moveSpeed = 8f;

    void Update()
    {
        Vector3 dir = Vector3.right * joystick.Horizontal + Vector3.up * joystick.Vertical;
        if (dir != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(Vector3.forward, dir);
            transform.Translate(dir * moveSpeed * Time.deltaTime, Space.World);
        }
    }
}
