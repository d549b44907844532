/// <summary>
/// Static facade over the string storage inherited from GameState, as Flags is over the flags.
/// Every property reads and writes one fixed key through GetString and SetString, so the values
/// are saved with GameState.Strings. A missing key reads as "".
/// </summary>
public class Strings : GameState
{
    /// <summary>
    /// The scene of the bed the player last slept in; empty until the first sleep.
    /// </summary>
    public static string SleepScene { get { return GetString("Sleep Scene"); } set { SetString("Sleep Scene", value); } }

    /// <summary>
    /// The one scene where the clown car is parked.
    /// </summary>
    public static string ClownCarScene { get { return GetString("Clown Car Scene"); } set { SetString("Clown Car Scene", value); } }

    /// <summary>
    /// The name of the TV's current channel; empty when none was stored.
    /// </summary>
    public static string TVChannel { get { return GetString("TV Channel"); } set { SetString("TV Channel", value); } }

    /// <summary>
    /// The cassette lying on the church floor; "" means no tape.
    /// </summary>
    public static string ChurchFloorCassette { get { return GetString("Church Floor Cassette"); } set { SetString("Church Floor Cassette", value); } }
}
