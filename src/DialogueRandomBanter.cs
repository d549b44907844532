/*
 * Now and then plays a random entry of options, but only after its flag check passes. It stops its
 * own banter whenever the Director blocks control or any other dialogue is playing. While nothing
 * is playing, the timer counts down, and at zero a new option starts if no peer Dialogue2 is
 * playing. While its pick plays, the timer is held at 3, so the next pick comes at least three
 * seconds after this one ends.
 */
using UnityEngine;
using System.Linq;
using Random = System.Random;

/// <summary>
/// Now and then plays a randomly picked one of some sets of dialogue.
/// </summary>
public class DialogueRandomBanter : MonoBehaviour
{
  Dialogue2 playing;
  Dialogue2[] peers;
  float timer;

  void Awake()
  {
    peers = gameObject.GetComponents<Dialogue2>();
    timer = StartingOffset;
  }

  void Update()
  {
    if (!string.IsNullOrEmpty(EnabledByFlag) && !Flags.Get(EnabledByFlag) || !string.IsNullOrEmpty(DisabledByFlag) && Flags.Get(DisabledByFlag))
    {
      return;
    }

    // Interrupt if any dialogue is running
    if (Director.BlockControl || gameObject.GetComponents<Dialogue>().Any(d=>d.IsPlaying) || gameObject.GetComponents<Dialogue2>().Any(d=>d.IsPlaying && d!=playing))
    {
      Stop();
      return;
    }

    if (playing == null)
    {
      timer -= Time.deltaTime;
      if (timer <= 0)
      {
        // peers was filled in Awake, so only Dialogue2 components present at that point are
        // checked.
        if (!peers.Any(p => p.IsPlaying))
        {
          PlayNew();
        }
      }
    }
    else
    {
      if (playing.IsPlaying) 
      {
        timer = 3;
      }
      else 
      {
        playing = null;
      }
    }
  }

  void PlayNew()
  {
    // With an empty options array, nothing plays and playing stays null.
    if (options.Length == 0) return;
    playing = options[new Random().Next(options.Length)];
    playing.Play();
  }

  void Stop()
  {
    // While control is blocked, the timer is left as it was rather than reset to 3.
    if (!Director.BlockControl)
    {
      timer = 3;
    }
    if (playing != null) playing.Stop();
    playing = null;
  }

  public float StartingOffset = 1;
  public Dialogue2[] options;
  public string EnabledByFlag;
  public string DisabledByFlag;
}
