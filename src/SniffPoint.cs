/*
 * Lets Eughh sniff at this spot while Dropsy is current and stands within 160 horizontally and 90
 * vertically of it, with the flag conditions met and control not blocked. Eughh stops following,
 * walks here and then keeps a sniff animation and sound going, barking every five seconds when the
 * barker flags allow. The static currentSniffer lets only one point hold Eughh at a time; leaving
 * the area stops the audio, ends the sniff and restores following.
 */
using System.Linq;
using UnityEngine;

public class SniffPoint : MonoBehaviour
{
  public string[] FlagsMustBeOn;
  public string[] FlagsMustBeOff;
  public Directions Direction;

  public bool Barker = false;
  public string[] BarkerFlagsMustBeOn;
  public string[] BarkerFlagsMustBeOff;

  static SniffPoint currentSniffer;
  bool arrived = false;

  float barkTimer = 0f;

  void Awake()
  {
    // this fixes a glitch where if you used it in a run and exited and re-entered the room,
    // it would not allow you to use it again
    currentSniffer = null;
  }

  void Update()
  {
    if (Director.BlockControl || !Eughh.IsAvailable)
    {
      return;
    }

    var x = transform.position.x;
    var y = transform.position.y;

    var px = Player.Dropsy.transform.position.x;
    var py = Player.Dropsy.transform.position.y;

    // Example: a point at (0,0) activates for Dropsy at (150,-80) but not at (160,0), because the
    // bounds are strict.
    var activate = (
      Player.Current == Player.Dropsy &&
      (currentSniffer == null || currentSniffer == this) &&
      (px < x + 160 && px > x - 160 && py < y + 90 && py > y - 90) &&
      !FlagsMustBeOn.Any(f => !Flags.Get(f)) &&
      !FlagsMustBeOff.Any(f => Flags.Get(f))
    );

    var barker = (
      Barker &&
      !BarkerFlagsMustBeOn.Any(f => !Flags.Get(f)) &&
      !BarkerFlagsMustBeOff.Any(f => Flags.Get(f))
    );

    if (activate && !Director.BlockControl)
    {
      currentSniffer = this;
      Player.Eughh.shouldFollow = false;

      if (!arrived)
      {
        Player.Eughh.walker.WalkTo(transform.position, Direction, () => arrived = true);
      }
      else
      {
        // barkTimer only advances after arrival and is not reset on leaving, so a later visit can
        // bark sooner.
        if (barker) barkTimer += Time.deltaTime;

        if (barkTimer >= 5.0f)
        {
          Player.Eughh.audioSource.Stop();
          Player.Eughh.manager.PlayCustom("Bark");
          barkTimer = 0f;
        }

        // Sniff restarts whenever neither Sniff nor Bark is playing, so it resumes after each
        // bark.
        if (Player.Eughh.controller.CurrentName != "Sniff" && Player.Eughh.controller.CurrentName != "Bark")
        {
          Player.Eughh.manager.PlayCustom("Sniff");

          if (Settings.Sound)
            Player.Eughh.audioSource.PlayOneShot(Resources.Load<AudioClip>("Audio/Sounds/new sounds/companion sounds/" + "eughh-sniff"));
        }
      }
    }
    else if (currentSniffer == this)
    {
      Player.Eughh.audioSource.Stop();
      arrived = false;
      currentSniffer = null;
      Player.Eughh.shouldFollow = true;

      if (Player.Eughh.controller.CurrentName == "Sniff")
      {
        Player.Eughh.manager.StopCustom();
      }
    }
  }
}
