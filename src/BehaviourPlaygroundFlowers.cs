/*
 * Handles the dead flower bed that Eughh digs up and Dropsy replants, with progress kept in
 * FlowerHasBeenDug and FlowerHasBeenPlanted. HandleEvent refuses everything once the flower is
 * planted and allows digging and planting only at dusk or night; in daytime it hands off to the
 * flower girl's reactions. Update keeps the sprites and clickability in step with the flags.
 */
using UnityEngine;

public class BehaviourPlaygroundFlowers : MonoBehaviour, IHandleEvents
{
  private Clickable clickable;
  private SpriteRenderer dead;
  private SpriteRenderer alive;
  private GameObject flowergirl;

  private void Awake()
  {
    this.clickable = this.GetComponent<Clickable>();
    this.dead = this.transform.Find("Sprite-Dead").GetComponent<SpriteRenderer>();
    this.alive = this.transform.Find("Sprite-Alive").GetComponent<SpriteRenderer>();
    this.flowergirl = GameObject.Find("Flower Girl");
  }

  private void Start()
  {
  }

  private void Update()
  {
    // The dead sprite shows only before digging; after planting, the live sprite appears and
    // clicks are turned off.
    this.dead.enabled = !Flags.FlowerHasBeenDug && !Flags.FlowerHasBeenPlanted;
    this.alive.enabled = Flags.FlowerHasBeenPlanted;
    this.clickable.Disabled = Flags.FlowerHasBeenPlanted;
  }

  public EventResponse HandleEvent(string type, string action)
  {
    // This check comes before the event type, so a planted bed handles nothing at all.
    if (Flags.FlowerHasBeenPlanted)
      return EventResponse.Unhandled;
    bool isDuskOrNight = Clock.CurrentTime == TimeOfDay.Dusk || Clock.CurrentTime == TimeOfDay.Night;
    if (!(type == "Arrive"))
      return EventResponse.Unhandled;
    if (action == "Click")
    {
      Player.Dropsy.EnqueueShrug();
      if (!Flags.FlowerHasBeenDug)
        Director.Enqueue(Dialogue2.ScriptPlay("I Can Dig!", Player.Eughh.gameObject));
    }
    else if (action == "Eughh")
    {
      if (isDuskOrNight)
        this.DigFlowers();
      else
        this.flowergirl.GetComponent<BehaviourPlaygroundGirl>().CryAboutDigging();
    }
    else if (action == "Flower with Soil" && Flags.FlowerHasBeenDug)
    {
      if (isDuskOrNight)
        this.PlantFlower();
      else
        this.GirlWantsLiveFlower();
    }
    else
      Player.FireEvent("Shrug", null);
    // The shrug fallback also reaches this line, so any arrival here, including a soil flower
    // before digging, counts as handled.
    return EventResponse.Handled;
  }

  private void DigFlowers() => Director.Enqueue(Player.Eughh.walker.ScriptWalkTo(this.transform.position.x + 10f, this.transform.position.y + 8f), Player.Eughh.manager.ScriptedPlayCustom("Dig"), ScriptEvent.Do(() => Flags.FlowerHasBeenDug = true));

  private void PlantFlower() => Director.Enqueue(Player.Dropsy.manager.ScriptedPlayCustom("Put Down"), ScriptEvent.Do(() =>
  {
    Flags.FlowerHasBeenPlanted = true;
    Inventory.Remove("Flower with Soil");
    Dropsy.SoundDelighted();
    SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
  }), Player.Dropsy.manager.ScriptedPlayCustom("Dance"));

  private void GirlWantsLiveFlower() => Director.Enqueue(ScriptEvent.Do(() =>
  {
    this.flowergirl.GetComponent<AnimationManager>().PlayCustom("Ponder");
    Dialogue2.Play("Think About Live Flower", this.flowergirl);
  }));
}
