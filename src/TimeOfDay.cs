/// <summary>
/// The time of day from the clock: hours 21 to 3 are Night, 4 to 6 Dawn, 7 to 17 Day and 18 to 20
/// Dusk. None means no time, no override or no constraint. Only equality is used, never order.
/// </summary>
public enum TimeOfDay
{
    None,
    Dawn,
    Day,
    Dusk,
    Night
}
