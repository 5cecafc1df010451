/*
 * Names eight movement modes: two linear, then both circular directions in each plane.
 */
using UnityEngine;

public enum eMoveMethod
{
    LeftRight,
    UpDown,
    CircularXY_Clockwise,
    CircularXY_CounterClockwise,
    CircularXZ_Clockwise,
    CircularXZ_CounterClockwise,
    CircularYZ_Clockwise,
    CircularYZ_CounterClockwise
}
