// Stand-in for the on-screen joystick asset (the source of AxisOptions and JoystickType): no drawing,
// only the drag offset that the game reads as an axis.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public float handleRange = 1f;
    public AxisOptions axisOptions = AxisOptions.Both;
    public JoystickType joystickType = JoystickType.Fixed;

    private Vector2 input = Vector2.zero;

    public float Horizontal => axisOptions == AxisOptions.Vertical ? 0f : input.x;

    /// <summary>HOST: the handle is dragged this far from the joystick's centre.</summary>
    public void OnDrag(Vector2 offset)
    {
        input = new Vector2(Mathf.Clamp(offset.x / handleRange, -1f, 1f), Mathf.Clamp(offset.y / handleRange, -1f, 1f));
    }

    /// <summary>HOST: the handle is let go and springs back.</summary>
    public void OnPointerUp()
    {
        input = Vector2.zero;
    }
}
