/// <summary>
/// Facing directions. The names are used as animation names ("Shoot " + direction), so they must
/// not change. As compass angles, measured clockwise from up, Up is 0, UpRight 45, Right 90 and so
/// on round to UpLeft 315 (see Util.AngleFromDirection). None means no facing was asked for.
/// </summary>
public enum Directions
{
    None,
    Up,
    UpRight,
    Right,
    DownRight,
    Down,
    DownLeft,
    Left,
    UpLeft
}
