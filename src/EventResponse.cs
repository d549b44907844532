/// <summary>
/// The result of an IHandleEvents handler. Clickable and ClickSprite run handlers in component
/// order: Blocked or Completed stops the loop and is returned at once, otherwise Handled wins over
/// Unhandled. Unhandled lets the event go on down the normal chain (for an "Arrive", the player
/// shrugs); Blocked makes the player say "No"; Completed means the click was consumed and the real
/// event comes later, as when UseWalkToPoint starts a walk and "Arrive" fires on arrival.
/// </summary>
public enum EventResponse
{
    Unhandled,
    Handled,
    Blocked,
    Completed
}
