using UnityEngine;

/// <summary>
/// The music and ambience of one room, set in the scene. MusicPlayer finds it when a room starts
/// and hands its lists to the persistent players. The ambience is chosen by the time of day.
/// </summary>
public class Tracks : MonoBehaviour
{
    /// <summary>
    /// The empty list: nothing to play.
    /// </summary>
    public static AudioClip[] Empty = new AudioClip[0];

    public AudioClip[] Music = new AudioClip[0];

    public AudioClip[] Dawn = new AudioClip[0];
    public AudioClip[] Day = new AudioClip[0];
    public AudioClip[] Dusk = new AudioClip[0];
    public AudioClip[] Night = new AudioClip[0];

    /// <summary>
    /// The ambience list for the given time of day; None, or a list left unset, gives Empty.
    /// </summary>
    public AudioClip[] Ambience1(TimeOfDay time)
    {
        AudioClip[] clips;
        switch (time)
        {
            case TimeOfDay.Dawn: clips = Dawn; break;
            case TimeOfDay.Day: clips = Day; break;
            case TimeOfDay.Dusk: clips = Dusk; break;
            case TimeOfDay.Night: clips = Night; break;
            default: clips = null; break;
        }
        return clips ?? Empty;
    }
}
