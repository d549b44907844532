/*
 * Runs the pet grave, where Eughh digs, Dropsy sets Birdy's mother in, and Eughh fills it in.
 * Three flags, DugPetGrave, BirdysMomSetInGrave and BirdysMomIsBuried, hold the progress:
 * HandleEvent checks them to pick a step, the queued scripts set them, and Update shows one sprite
 * per flag every frame.
 */
using UnityEngine;

public class BehaviourPetGrave : MonoBehaviour, IHandleEvents
{
  private AnimationManager manager;
  private SpriteRenderer graveopen;
  private SpriteRenderer gravemom;
  private SpriteRenderer gravefilled;

  private void Start()
  {
    this.manager = this.GetComponent<AnimationManager>();
    this.graveopen = GameObject.Find("Grave Open").GetComponent<SpriteRenderer>();
    this.gravemom = GameObject.Find("Grave Mom").GetComponent<SpriteRenderer>();
    this.gravefilled = GameObject.Find("Grave Filled").GetComponent<SpriteRenderer>();
  }

  private void Update()
  {
    this.graveopen.enabled = Flags.DugPetGrave;
    this.gravemom.enabled = Flags.BirdysMomSetInGrave;
    this.gravefilled.enabled = Flags.BirdysMomIsBuried;
  }

  public EventResponse HandleEvent(string type, string action)
  {
    if (!(type == "Arrive"))
      return EventResponse.Unhandled;
    // The branch order matters: "Eughh" digs only before the grave is dug, and buries only after
    // the mother is set in and not yet buried, so between those stages "Eughh" is unhandled.
    if (action == "Eughh" && !Flags.DugPetGrave)
      this.DigGrave();
    else if (action == "Birdy's Mom" && Flags.DugPetGrave)
      this.SetMom();
    else if (action == "Click")
    {
      Player.Dropsy.EnqueueShrug();
      if (!Flags.DugPetGrave)
        Director.Enqueue(Dialogue2.ScriptPlay("I Can Dig!", Player.Eughh.gameObject));
    }
    else if (action == "Eughh" && Flags.BirdysMomSetInGrave && !Flags.BirdysMomIsBuried)
      this.BuryMom();
    else
      return EventResponse.Unhandled;
    return EventResponse.Handled;
  }

  private void DigGrave() => Director.Enqueue(Player.Eughh.walker.ScriptWalkTo(this.transform.position.x + 8f, this.transform.position.y + 8f), Player.Eughh.manager.ScriptedPlayCustom("Dig"), ScriptEvent.Do(() => Flags.DugPetGrave = true));

  private void SetMom()
  {
    Director.Enqueue(Player.Dropsy.manager.ScriptedPlayCustom("Put Down"), ScriptEvent.Do(() =>
    {
      Inventory.Remove("Birdy's Mom");
      Flags.BirdysMomSetInGrave = true;
    }));
    // When Eughh is available and enabled, the burial is queued right after the put-down, so it
    // runs after BirdysMomSetInGrave is set, even though that flag is set inside a queued step.
    if (!Eughh.IsAvailable || !Player.Eughh.Enabled)
      return;
    this.BuryMom();
  }

  private void BuryMom() => Director.Enqueue(Player.Eughh.walker.ScriptWalkTo(this.transform.position.x + 8f, this.transform.position.y + 8f, Directions.Left), Player.Eughh.manager.ScriptedPlayCustom("Dig"), ScriptEvent.Do(() =>
  {
    SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzle-somber");
    Flags.BirdysMomIsBuried = true;
    // Dropsy turns left while Birdy walks to (200, -32) and plays "Help"; Birdy's dialogue and her
    // walk to Dropsy, ending in the hug, follow in the queue.
    Player.Dropsy.walker.TurnTo(Directions.Left);
    Player.Birdy.walker.WalkTo(200f, -32f, Directions.Right, (System.Action) (() => Player.Birdy.manager.PlayCustom("Help")));
  }), 2, Dialogue2.ScriptPlay("Like Dropsy", GameObject.Find("Birdy")), Player.Birdy.walker.ScriptWalkTo(Player.Dropsy.transform.position.x, Player.Dropsy.transform.position.y, Directions.None, () => Player.Dropsy.manager.PlayCustom("Hug Birdy")), 3);
}
