/*
 * Hands the song clip to MusicPlayer.LoopMusic once, on the first Update.
 */
using UnityEngine;


public class PlayMusicLoop : MonoBehaviour
{
  public AudioClip song;

  protected bool played = false;

  void Update()
  {
    if (played)
      return;

    played = true;
    MusicPlayer.LoopMusic(song);
  }
}
