/// <summary>
/// The same joystick, set with sixJoystickMode.
/// </summary>
public class sixJoystick : Joystick
{
    public sixJoystickMode sixjoystickMode = sixJoystickMode.AllAxis;

    protected override int Mode => (int)sixjoystickMode;
}
