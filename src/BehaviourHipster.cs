/*
 * Drives a hipster character who reacts to clicks, hugs and the "Rare Album" item when Dropsy
 * arrives. HandleEvent answers only "Arrive" events and routes them to TakeAlbum, Talk or Hug, and
 * each of these queues scripted steps on Director. Flags.HipsterHasRareAlbum is the shared state:
 * TakeAlbum's script sets it at the end, Update reads it every frame to switch to happy
 * animations, and Talk and Hug read it to pick their reactions.
 */
using UnityEngine;

public class BehaviourHipster : MonoBehaviour, IHandleEvents
{
  private Walker walker;
  private AnimationManager manager;
  public Sprite GiveAlbum;

  private void Start()
  {
    this.walker = this.gameObject.GetComponent<Walker>();
    this.manager = this.gameObject.GetComponent<AnimationManager>();
  }

  private void Update()
  {
    // This runs every frame, so once the album flag turns true the happy animations replace
    // whatever TakeAlbum left, including the "Shock" talking animation.
    if (!Flags.HipsterHasRareAlbum)
      return;
    this.manager.IdleAnimation = "Idle Happy";
    this.manager.TalkingAnimation = "Talk Happy";
  }

  public EventResponse HandleEvent(string type, string action)
  {
    if (!(type == "Arrive"))
      return EventResponse.Unhandled;
    if (action == "Rare Album")
      this.TakeAlbum();
    else if (action == "Click")
      this.Talk();
    else if (action == "Hug")
      this.Hug();
    else
      return EventResponse.Unhandled;
    return EventResponse.Handled;
  }

  private void TakeAlbum()
  {
    this.manager.TalkingAnimation = "Shock";
    // The steps run in this order: Dropsy hands over the album and the queue waits for his
    // animation to finish, then the thanks line, then a mutual hug whose end sets HuggedHipster,
    // and last the album is removed and the flag is set.
    Director.Enqueue(ScriptEvent.Do(Player.Dropsy.GiveItem, "Rare Album").Until(Player.Dropsy.manager.NotPlayingCustom), 0.5f, Dialogue2.ScriptPlay("Thanks For Record", this.gameObject), ScriptEvent.Do(() =>
    {
      Player.Dropsy.manager.PlayCustom("Hug Success Side", () => Flags.HuggedHipster = true);
      this.manager.PlayCustom("Hug");
    }), ScriptEvent.Do(() =>
    {
      Inventory.Remove("Rare Album");
      SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
      Flags.HipsterHasRareAlbum = true;
    }));
  }

  private void Talk()
  {
    if (Flags.HipsterHasRareAlbum)
    {
      Director.Enqueue(Dialogue2.ScriptPlay("Clowns Are Awesome!", this.gameObject));
    }
    else
    {
      // BandHasJob is only checked while the album has not been given; after that, the album line
      // takes priority.
      if (Flags.BandHasJob)
      {
        Director.Enqueue(Dialogue2.ScriptPlay("Rock 'n Roll", this.gameObject));
        return;
      }
      Director.Enqueue(Dialogue2.ScriptPlay("Hate Clowns", this.gameObject), Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight, () =>
      {
        Player.Dropsy.manager.PlayCustom("Sad Sigh");
        Dropsy.SoundSad();
      }));
    }
  }

  private void Hug()
  {
    if (Flags.HipsterHasRareAlbum)
      Director.Enqueue(ScriptEvent.Do(() =>
      {
        Player.Dropsy.manager.PlayCustom("Hug Success Side", () => Flags.HuggedHipster = true);
        this.manager.PlayCustom("Hug");
      }));
    else
      Director.Enqueue(Dialogue2.ScriptPlay("Hate Clowns", this.gameObject), Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight, () =>
      {
        Player.Dropsy.manager.PlayCustom("Sad Sigh");
        Dropsy.SoundSad();
      }));
  }
}
