/// <summary>
/// The cursor animation shown over a clickable; the name is played as the animation. Cross is the
/// default when nothing clickable is hovered, and Exit hotspots keep the held action.
/// </summary>
public enum CursorHovers
{
    Cross,
    Arrow,
    Hand,
    Exit
}
