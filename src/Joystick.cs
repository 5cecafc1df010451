using UnityEngine;

/// <summary>
/// On-screen joystick over the whole screen: the drag from where the pointer went down, over
/// HandleRange pixels, gives Horizontal and Vertical in -1..1, zero while the pointer is up.
/// </summary>
public class Joystick : MonoBehaviour
{
    public JoystickMode joystickMode = JoystickMode.AllAxis;
    public float HandleRange = 150;
    Vector3 downPosition;

    public float Horizontal => Direction().x;
    public float Vertical => Direction().y;

    // The mode's position: 0 all axes, 1 horizontal only, 2 vertical only.
    protected virtual int Mode => (int)joystickMode;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            downPosition = Input.mousePosition;
        }
    }

    Vector3 Direction()
    {
        if (!Input.GetMouseButton(0) || Input.GetMouseButtonDown(0))
        {
            return Vector3.zero;
        }
        Vector3 drag = Vector3.ClampMagnitude((Input.mousePosition - downPosition) / HandleRange, 1);
        return new Vector3(Mode == 2 ? 0 : drag.x, Mode == 1 ? 0 : drag.y, 0);
    }
}
