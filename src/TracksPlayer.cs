using UnityEngine;

/// <summary>
/// Plays a looping playlist on one AudioSource, for MusicPlayer's music and ambience channels.
/// Update, called every frame, starts the next track whenever the source has gone quiet, so the
/// list plays round and round until the tracks are cleared. A clip given to Play interrupts the
/// list; when it ends the list carries on, and a looping one plays again whenever the source has
/// gone quiet (the music turned off and on) until Stop, SetTracks or another Play. ShouldFadeOut
/// fades the source out over about a second and holds it silent while it stays set.
/// </summary>
public class TracksPlayer
{
    /// <summary>
    /// Whether Update may start tracks; MusicPlayer sets it from the sound settings every frame.
    /// </summary>
    public bool shouldPlay;

    /// <summary>
    /// While set, the source fades to silence and stops, and no track is started.
    /// </summary>
    public bool ShouldFadeOut;

    /// <summary>
    /// The playlist. Setting it directly changes what Update starts next without stopping the
    /// current clip; Tracks.Empty stops the list from starting again.
    /// </summary>
    public AudioClip[] tracks = Tracks.Empty;

    /// <summary>
    /// Volume lost per second while fading, so a full fade takes about a second.
    /// </summary>
    private const float FadeSpeed = 1f;

    private readonly AudioSource source;

    /// <summary>
    /// The index in tracks of the track to start next.
    /// </summary>
    private int next;

    /// <summary>
    /// True while the source holds a track of the playlist rather than a clip given to Play.
    /// </summary>
    private bool playingList;

    /// <summary>
    /// The looping clip given to Play, started again by Update in place of the list.
    /// </summary>
    private AudioClip looped;

    public TracksPlayer(AudioSource source)
    {
        this.source = source;
    }

    /// <summary>
    /// Gives the player a new playlist; null means none. The same clips as the list already
    /// playing keep playing where they are, so rooms that share music play on across a scene
    /// change. A different list, or the same one after Play or Stop, stops the current clip and
    /// starts again from its first track on the next Update.
    /// </summary>
    public void SetTracks(AudioClip[] newTracks)
    {
        if (newTracks == null)
        {
            newTracks = Tracks.Empty;
        }
        if (playingList && SameClips(newTracks, tracks))
        {
            tracks = newTracks;
            return;
        }
        tracks = newTracks;
        next = 0;
        Stop();
    }

    /// <summary>
    /// Plays clip at once in place of whatever was playing, looping it if asked. A clip that does
    /// not loop is followed by the playlist when it ends.
    /// </summary>
    public void Play(AudioClip clip, bool loop)
    {
        if (clip == null)
        {
            Stop();
            return;
        }
        source.clip = clip;
        source.loop = loop;
        source.Play();
        playingList = false;
        looped = loop ? clip : null;
    }

    /// <summary>
    /// Stops the current clip. The playlist is kept, so the next Update starts its next track
    /// unless the tracks are cleared as well.
    /// </summary>
    public void Stop()
    {
        source.Stop();
        playingList = false;
        looped = null;
    }

    public void Update()
    {
        if (ShouldFadeOut)
        {
            if (source.isPlaying)
            {
                source.volume = System.Math.Max(0, source.volume - FadeSpeed * Time.deltaTime);
                if (source.volume <= 0)
                {
                    source.Stop();
                }
            }
            return;
        }

        source.volume = 1;

        if (shouldPlay && !source.isPlaying && looped != null)
        {
            Play(looped, true);
        }
        if (!shouldPlay || source.isPlaying || tracks == null || tracks.Length == 0)
        {
            return;
        }
        PlayNext();
    }

    /// <summary>
    /// Starts the next track of the list, wrapping round at the end and passing over empty
    /// entries. A list of one track loops on the source itself.
    /// </summary>
    private void PlayNext()
    {
        for (int tried = 0; tried < tracks.Length; tried++)
        {
            AudioClip clip = tracks[next % tracks.Length];
            next = (next + 1) % tracks.Length;
            if (clip == null)
            {
                continue;
            }
            source.clip = clip;
            source.loop = tracks.Length == 1;
            source.Play();
            playingList = true;
            return;
        }
    }

    /// <summary>
    /// True when both lists hold the same clips in the same order.
    /// </summary>
    private static bool SameClips(AudioClip[] a, AudioClip[] b)
    {
        if (ReferenceEquals(a, b))
        {
            return true;
        }
        if (a == null || b == null || a.Length != b.Length)
        {
            return false;
        }
        for (int i = 0; i < a.Length; i++)
        {
            if (!ReferenceEquals(a[i], b[i]))
            {
                return false;
            }
        }
        return true;
    }
}
