/// <summary>
/// Anything the cursor can hover and click. Cursor counts a world hit only when it carries one of
/// these, and hands it the action it held when clicked.
/// </summary>
public interface IClickable
{
    /// <summary>
    /// True to fire on press; most clickables fire on release.
    /// </summary>
    bool OnMouseDown { get; }

    /// <summary>
    /// A disabled clickable counts as nothing hovered and is not clicked.
    /// </summary>
    bool Disabled { get; }

    CursorHovers CursorHoverAnimation { get; }

    /// <summary>
    /// True to show the hover animation even while an item or action is held.
    /// </summary>
    bool OverrideCursorAnimation { get; }

    /// <summary>
    /// Called with the cursor's action when clicked; Cursor ignores the result.
    /// </summary>
    bool HandleClick(string action);
}
