/// <summary>
/// A component that reacts to game events. Clickable, ClickSprite and Button find every such
/// component on their target and call it; type is the event ("Arrive", "Click", "SceneStart",
/// "Dialogue Finished", a UI button's event name...), and action is what the cursor held ("Click",
/// "Hug", an inventory item name, or a companion's name).
/// </summary>
public interface IHandleEvents
{
    EventResponse HandleEvent(string type, string action);
}
