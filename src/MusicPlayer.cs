/*
 * Keeps a single music player alive across scene loads and drives a music track and an ambience
 * track through two TracksPlayer instances. The static methods route play, loop and track changes
 * to the surviving instance. Each frame it copies the Music and Sound settings onto the players,
 * stops any source whose setting is off, and passes the global FadeOut flag to both players.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {

	public AudioSource musicSource;
	public AudioSource ambience1Source;
	
	private TracksPlayer music;
	private TracksPlayer ambience1;
	
	public static bool FadeOut;

	static MusicPlayer first;

	/// <summary>
	/// The first player that woke; until then, looked up by search on every access.
	/// </summary>
	static MusicPlayer inst { get { return first != null ? first : FindObjectOfType<MusicPlayer>(); } }

	void Awake () {
		// A later player, such as one placed in a newly loaded scene, destroys itself so that only
		// the first survives. Before first is set, inst falls back to a search.
		if(inst != null && inst != this) { Destroy(gameObject); return; }
		first = this;
		
		DontDestroyOnLoad(gameObject);
		
		music = new TracksPlayer(musicSource);
		ambience1 = new TracksPlayer(ambience1Source);
	}

	void Update () {
		if(music != null) music.shouldPlay = Settings.Music;
		if(ambience1 != null) ambience1.shouldPlay = Settings.Sound;
		
		if(!Settings.Music && musicSource.isPlaying) musicSource.Stop();
		if(!Settings.Sound && ambience1Source.isPlaying) ambience1Source.Stop();
		
		if(music != null) music.ShouldFadeOut = ambience1.ShouldFadeOut = FadeOut;

		music.Update();
		ambience1.Update();
	}

	public static void PlayMusic (AudioClip clip) {
		if(Settings.Music && inst.music != null) inst.music.Play(clip, false);
	}
	
	public static void StopMusic () {
		if(inst?.music != null) {
			inst.music.Stop();
			inst.music.tracks = Tracks.Empty;
		}
	}
	
	public static void LoopMusic (AudioClip clip) {
		// Unlike PlayMusic, this does not check whether music is null.
		if(Settings.Music) inst.music.Play(clip, true);
	}
	
	public static void PlayTracks (AudioClip[] music=null, AudioClip[] ambience1=null, AudioClip[] ambience2=null) {
		if(inst?.music != null) inst.music.SetTracks(music);
		if(inst?.ambience1 != null) inst.ambience1.SetTracks(ambience1);
	}
	
	public static void PlayRoomTracks () {
		// The room's track lists come from the Tracks component in the loaded scene. The ambience
		// list is chosen by the clock's current time.
		var tracks = FindObjectOfType<Tracks>();
		if(inst?.music != null) inst.music.SetTracks(tracks.Music);
		if(inst?.ambience1 != null) inst.ambience1.SetTracks(tracks.Ambience1(Clock.CurrentTime));
	}

}
