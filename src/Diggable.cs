/*
 * A dig spot that deactivates once its DigFlag is set. It is not clickable while the current
 * player is Mousy or Birdy. On an "Arrive" event, a click makes Dropsy shrug and queues Eughh's
 * bark and the "I Can Dig!" dialogue. Eughh arriving queues the dig animation followed by
 * Revealed. Any other action fires "Shrug".
 */
using UnityEngine;

/// <summary>
/// A burial spot that the dog can dig up.
/// </summary>
public class Diggable : MonoBehaviour, IHandleEvents
{
  public string DigFlag;
  public AudioClip revealSound;

  Clickable clickable;

  void Awake()
  {
    clickable = gameObject.GetComponent<Clickable>();
  }

  void Update()
  {
    // An empty DigFlag never triggers this hiding.
    if (!string.IsNullOrEmpty(DigFlag) && Flags.Get(DigFlag))
    {
      gameObject.SetActive(false);
    }

    if (clickable != null)
    {
      clickable.Disabled = Player.Current == Player.Mousy || Player.Current == Player.Birdy;
    }
  }

  public EventResponse HandleEvent(string type, string action)
  {
    if (type == "Arrive")
    {
      if (action == "Click")
      {
        Player.Dropsy.EnqueueShrug();
        Director.Enqueue(
            ScriptEvent.Do(()=>Player.Eughh.manager.PlayCustom("Bark"))
          , Dialogue2.ScriptPlay("I Can Dig!", Player.Eughh.gameObject)
        );
      }
      else if (action == "Eughh")
      {
        Director.Enqueue(
            Player.Eughh.manager.ScriptedPlayCustom("Dig")
          , ScriptEvent.Do(Revealed)
        );
      }
      else
      {
        Player.FireEvent("Shrug");
      }

      // Every Arrive is reported as handled, whatever the action.
      return EventResponse.Handled;
    }

    return EventResponse.Unhandled;
  }

  void Revealed()
  {
    if (revealSound != null)
    {
      SoundPlayer.PlayClip(revealSound);
    }

    // The flag is set before deactivation, so the Update check keeps the object hidden whenever
    // this component later runs with the flag on.
    Flags.Set(DigFlag, true);
    gameObject.SetActive(false);
    Achievements.CheckTreasureHunter();
  }
}
