/*
 * Drives a cassette player for each scene: the tape name and playing flag are kept in game state
 * under keys prefixed with the scene name. Update shows either the tape slot or the buttons,
 * starts looping the tape's music when playback begins and returns to room music when it stops.
 * HandleEvent changes that state from button events and then runs Update at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TapePlayer : MonoBehaviour, IHandleEvents {

  AnimationController controller;

  bool playing;

  GameObject TapeArea;
  GameObject PlayButton;
  GameObject StopButton;
  GameObject EjectButton;

  /// <summary>
  /// Example: in a scene named Lobby, the tape is stored under "Lobby Tape Player Tape".
  /// </summary>
  string prefix { get { return SceneManager.GetActiveScene().name + " Tape Player "; } }
  public string Tape { get { return GameState.GetString(prefix + "Tape"); } set { GameState.SetString(prefix + "Tape", value); } }
  public bool Playing { get { return Flags.Get(prefix + "Playing"); } set { Flags.Set(prefix + "Playing", value); } }
  public bool HasTape { get { return !string.IsNullOrEmpty(Tape); } }

  void Start () {
    TapeArea = transform.Find("Tape Area").gameObject;
    PlayButton = transform.Find("Play Button").gameObject;
    StopButton = transform.Find("Stop Button").gameObject;
    EjectButton = transform.Find("Eject Button").gameObject;
    controller = transform.GetComponent<AnimationController>();
  }

  void Update () {
    bool hasTape = HasTape;
    bool play = Playing;

    TapeArea.SetActive(!hasTape);
    PlayButton.SetActive(hasTape);
    StopButton.SetActive(hasTape);
    EjectButton.SetActive(hasTape);

    // At night, once the band has its job, the player in the city record store stays silent
    // without changing the saved flag.
    if (Flags.BandHasJob == true && Clock.CurrentTime == TimeOfDay.Night) {
      if (SceneManager.GetActiveScene().name.ToLower() == "city record store") {
        play = false;
      }
    }

    // The local playing field tracks what the music player is actually doing, so music calls
    // happen only on a change.
    if (play && !playing) {
      playing = true;
      MusicPlayer.LoopMusic(Resources.Load("Audio/Music/Cassettes/" + Tape, typeof(AudioClip)) as AudioClip);
    } else if (playing && !play) {
      playing = false;
      MusicPlayer.PlayRoomTracks();
    }

    controller.Play(playing ? "Playing" : hasTape ? "Stopped" : "Ejected");
  }

  public EventResponse HandleEvent (string type, string action) {
    if (type == "Click" && string.IsNullOrEmpty(Tape)) Insert(action);
    else if (type == "Play") Playing = true;
    else if (type == "Stop") Playing = false;
    else if (type == "Eject") Eject();
    else return EventResponse.Unhandled;

    Update();

    return EventResponse.Handled;
  }

  void Insert (string tape) {
    // Only items whose name contains Cassette are taken from the inventory.
    if (tape.Contains("Cassette") == true) {
      Inventory.Remove(tape);
      Tape = tape;
    }
  }

  void Eject () {
    if (string.IsNullOrEmpty(Tape) == true) return;
    Inventory.Add(Tape);
    Tape = "";

    Playing = false;
    if (playing) MusicPlayer.PlayRoomTracks();
  }
}
