/*
 * Each frame, moves the object across the XZ plane from joystick input and faces it along the
 * stick; with no input, rotation and position stay unchanged.
 */
using UnityEngine;

public class sixPlayer3DExample : MonoBehaviour
{
    public sixJoystick joystick;
    public float moveSpeed = 8f;

    void Update()
    {
        Vector3 dir = Vector3.right * joystick.Horizontal + Vector3.forward * joystick.Vertical;
        if (dir != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(dir);
            transform.Translate(dir * moveSpeed * Time.deltaTime, Space.World);
        }
    }
}
