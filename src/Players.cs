/// <summary>
/// The four playable characters. GameState.Scenes and GameState.Positions hold an entry for each.
/// </summary>
public enum Players
{
    Dropsy,
    Eughh,
    Birdy,
    Mousy
}
