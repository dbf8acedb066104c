/// <summary>
/// Three axis choices with explicit values: both, horizontal or vertical.
/// </summary>
public enum AxisOptions
{
    Both = 0,
    Horizontal = 1,
    Vertical = 2
}
