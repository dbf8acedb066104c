/// <summary>
/// Three joystick kinds with explicit values: fixed, floating or dynamic.
/// </summary>
public enum JoystickType
{
    Fixed = 0,
    Floating = 1,
    Dynamic = 2
}
