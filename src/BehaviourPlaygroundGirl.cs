/*
 * Runs the flower girl, whose mood follows the flower bed flags: she is sad until
 * FlowerHasBeenPlanted and dancing after. HandleEvent routes arrivals to the talk, hug, Eughh and
 * item handlers, each of which chooses lines from the flags. CryAboutDigging is public and is
 * called by the flower bed when Eughh tries to dig in daytime. FlowerGirlShownFlowers, set when
 * she is shown the soil flower, decides whether she sobs or ponders at that attempt.
 */
using UnityEngine;

public class BehaviourPlaygroundGirl : MonoBehaviour, IHandleEvents
{
  private AnimationManager manager;
  private Walker walker;
  private Transform hugpoint;

  private void Start()
  {
    this.manager = this.GetComponent<AnimationManager>();
    this.walker = this.GetComponent<Walker>();
    this.hugpoint = GameObject.Find("FlowerGirlHugPoint").transform;
    // This is read only when the scene starts, so planting changes her animations the next time
    // the scene starts.
    if (Flags.FlowerHasBeenPlanted)
    {
      this.manager.IdleAnimation = "Dancing";
      this.manager.TalkingAnimation = "Talk";
    }
    else
    {
      this.manager.IdleAnimation = "Sad";
      this.manager.TalkingAnimation = "Talk Sad";
    }
  }

  public EventResponse HandleEvent(string type, string action)
  {
    if (!(type == "Arrive"))
      return EventResponse.Unhandled;
    if (action == "Click")
      this.Talk();
    else if (action == "Hug")
      this.Hug();
    else if (action == "Flower")
      this.GiveCutFlower();
    else if (action == "Flower with Soil")
      this.GiveSoilFlower();
    else if (action == "Eughh")
      this.TalkEughh();
    else
      return EventResponse.Unhandled;
    return EventResponse.Handled;
  }

  /// <summary>
  /// Picks one of three lines: planted gives the happy line, dug but not planted asks where the
  /// flower is, and anything else gives the dead flower line.
  /// </summary>
  private void Talk() => Director.Enqueue(Dialogue2.ScriptPlay(Flags.FlowerHasBeenPlanted ? "Happy About Miracle Flower" : (Flags.FlowerHasBeenDug && !Flags.FlowerHasBeenPlanted ? "Where Is My Flower?" : "Dead Flower"), this.gameObject));

  private void TalkEughh()
  {
    if (Flags.FlowerHasBeenPlanted)
      Director.Enqueue(this.manager.ScriptedPlayCustom("Pet Doggie"));
    else if (Flags.FlowerHasBeenDug && !Flags.FlowerHasBeenPlanted)
      Director.Enqueue(Player.Eughh.manager.ScriptedPlayCustom("Bark"), Dialogue2.ScriptPlay("Where Is My Flower?", this.gameObject));
    else
      Director.Enqueue(Player.Eughh.manager.ScriptedPlayCustom("Bark"), Dialogue2.ScriptPlay("Dead Flower", this.gameObject));
  }

  public void CryAboutDigging()
  {
    // Once she has seen the live flower, she ponders instead of sobbing and scaring Dropsy.
    if (Flags.FlowerGirlShownFlowers)
    {
      Director.Enqueue(ScriptEvent.Do(() => this.manager.PlayCustom("Ponder")), Dialogue2.ScriptPlay("Think About Live Flower", this.gameObject));
    }
    else
    {
      this.manager.TalkingAnimation = "Sobbing";
      Director.Enqueue(Dialogue2.ScriptPlay("Yell About Digging Up Flower", this.gameObject));
      Player.Dropsy.EnqueueScared();
    }
  }

  private void Hug()
  {
    if (Flags.FlowerHasBeenPlanted)
      Director.Enqueue(Player.Dropsy.walker.ScriptWalkTo(this.hugpoint.position.x, this.hugpoint.position.y, Directions.Left, () =>
      {
        Player.Dropsy.manager.PlayCustom("Hug Success Low");
        this.manager.PlayCustom("Hugged");
      }), 2, ScriptEvent.Do(() => Flags.HuggedFlowerGirl = true));
    else
    {
      Director.Enqueue(Dialogue2.ScriptPlay("Dead Flower", this.gameObject));
      Player.Dropsy.EnqueueNo();
    }
  }

  private void GiveCutFlower() => Director.Enqueue(ScriptEvent.Do(Player.Dropsy.GiveItem, "Flower").Until(Player.Dropsy.manager.NotPlayingCustom), ScriptEvent.Do(() => this.manager.TalkingAnimation = "Sobbing"), Dialogue2.ScriptPlay("Sad About Given Dead Flower", this.gameObject));

  private void GiveSoilFlower()
  {
    // The flag is set immediately rather than in the queued script, so a later dig attempt in the
    // same scene already sees it.
    Flags.FlowerGirlShownFlowers = true;
    Director.Enqueue(ScriptEvent.Do(Player.Dropsy.GiveItem, "Flower with Soil").Until(Player.Dropsy.manager.NotPlayingCustom), ScriptEvent.Do(() => this.manager.PlayCustom("Ponder")), Dialogue2.ScriptPlay("Think About Live Flower", this.gameObject));
  }
}
