/*
 * Three separate enums list the same three joystick axis modes, valued 0 to 2.
 */
using UnityEngine;
public enum JoystickMode
{
		AllAxis,
		Horizontal,
		Vertical
}


public enum MNJoystickMode
{
		AllAxis,
		Horizontal,
		Vertical
}


public enum sixJoystickMode
{
		AllAxis,
		Horizontal,
		Vertical
}
