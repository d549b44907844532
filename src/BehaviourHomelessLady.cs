/*
 * Stages a homeless woman in one of three states chosen from flags when the scene starts: chasing
 * a mouse to its hole, sitting hungry there, or asleep at the bed. Start picks the state, or
 * removes her once Flags.PreacherHasChanged is set. HandleEvent routes arrivals to the talk, hug
 * and sandwich handlers, which queue Director scripts. The script in GiveSandwich sets
 * Flags.HomelessLadyHasEaten; Update turns that flag into the visible hole, bed and blocker, and
 * Talk and Hugged read it to choose their lines.
 */
using UnityEngine;

public class BehaviourHomelessLady : MonoBehaviour, IHandleEvents
{
  private Walker walker;
  private AnimationManager manager;
  private GameObject mouseHole;
  private GameObject bedblocker;
  private GameObject bed;
  /// <summary>
  /// This is where she sits hungry and where the mouse chase ends; bedSpot is where she sleeps and
  /// where she walks after eating.
  /// </summary>
  private Vector3 holeSpot = new Vector3(-125f, -75f, 0.0f);
  private Vector3 bedSpot = new Vector3(-56f, -32f, 0.0f);

  private void Start()
  {
    if (Flags.PreacherHasChanged)
    {
      Object.Destroy(this.gameObject);
    }
    else
    {
      this.walker = this.gameObject.GetComponent<Walker>();
      this.manager = this.gameObject.GetComponent<AnimationManager>();
      // The idle animation is chosen once here; GiveSandwich overrides it later during the eating
      // script.
      this.manager.IdleAnimation = Flags.HomelessLadyHasEaten ? "Idle" : "Sit Hungry";
      this.bedblocker = GameObject.Find("Bed Blocker");
      this.mouseHole = GameObject.Find("MouseHole");
      this.bed = GameObject.Find("Bed");
      // Only visits before the mouse steals the sandwich play the chase cutscene; later visits go
      // straight to the resting pose that matches the current flag.
      if (!Flags.MouseHasStolenSandwich)
        this.ChaseMouse();
      else if (!Flags.HomelessLadyHasEaten)
        this.BeHungry();
      else
        this.BeSleeping();
    }
  }

  private void Update()
  {
    // Waits while a script holds control, so the hole and bed only appear after the eating
    // sequence has finished; does nothing once Start has removed her.
    if (Director.BlockControl || Flags.PreacherHasChanged)
      return;
    this.mouseHole.SetActive(Flags.HomelessLadyHasEaten);
    this.bed.SetActive(Flags.HomelessLadyHasEaten);
    this.bedblocker.SetActive(!Flags.HomelessLadyHasEaten);
  }

  public EventResponse HandleEvent(string type, string action)
  {
    if (!(type == "Arrive"))
      return EventResponse.Unhandled;
    if (action == "Click")
      this.Talk();
    else if (action == "Hug")
      this.Hugged();
    else if (action == "Sandwich")
      this.GiveSandwich();
    else if (action == "Tomato" || action.Contains("Coin"))
      Director.Enqueue(Dialogue2.ScriptPlay("Want Sandwich", this.gameObject));
    // Every "Arrive" action reaches this line, including ones no branch matched, so unknown items
    // are swallowed instead of passed on.
    return EventResponse.Handled;
  }

  private void ChaseMouse()
  {
    // The chase starts at the same height as holeSpot; the camera follows her to the hole and
    // returns to the current player once she is sitting.
    this.transform.position = new Vector3(0.0f, -75f, 0.0f);
    this.walker.SetDirection(Directions.Left);
    Director.Enqueue(ScriptEvent.Do(() => CameraSystem.Follow(this.transform, false)), this.walker.ScriptWalkTo(this.holeSpot, Directions.Right), Dialogue2.ScriptPlay("Hungry", this.gameObject), ScriptEvent.Do(this.BeHungry), ScriptEvent.Do(() => CameraSystem.Follow(Player.Current.transform, false)));
  }

  private void BeHungry()
  {
    this.transform.position = this.holeSpot;
    this.walker.SetDirection(Directions.Right);
    this.transform.position = this.holeSpot;
    this.manager.PlayCustom("Sit Hungry");
  }

  private void BeSleeping()
  {
    this.walker.SetDirection(Directions.Right);
    this.transform.position = this.bedSpot;
    this.manager.PlayCustom("Sleep");
  }

  private void Talk()
  {
    this.walker.SetDirection(Directions.Right);
    // Stopping the custom animation breaks her out of the sit or sleep loop so she can face Dropsy
    // while she talks.
    this.manager.StopCustom();
    if (!Flags.HomelessLadyHasEaten)
      Director.Enqueue(Dialogue2.ScriptPlay("Hungry", this.gameObject));
    else
      Director.Enqueue(Dialogue2.ScriptPlay("Love Dropsy", this.gameObject));
  }

  private void Hugged()
  {
    this.walker.SetDirection(Directions.Right);
    this.manager.StopCustom();
    if (!Flags.HomelessLadyHasEaten)
      Director.Enqueue(Dialogue2.ScriptPlay("Hungry", this.gameObject), Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight, () =>
      {
        Player.Dropsy.manager.PlayCustom("Sad Sigh");
        Dropsy.SoundSad();
      }));
    else
      Director.Enqueue(Player.Dropsy.walker.ScriptTurnTo(Directions.Left), ScriptEvent.Do(() =>
      {
        this.manager.PlayCustom("Hugged");
        Player.Dropsy.manager.PlayCustom("Hug Success Low");
      }).Until(Player.Dropsy.manager.NotPlayingCustom).Finally(() =>
      {
        Flags.HuggedHomelessLady = true;
        this.manager.StopCustom();
      }));
  }

  private void GiveSandwich()
  {
    this.walker.SetDirection(Directions.Right);
    // These animations are set before the eaten check, so they apply even when she has already
    // eaten and the rest of the method is skipped.
    this.manager.WalkingAnimation = "Walk";
    this.manager.IdleAnimation = "Idle";
    if (Flags.HomelessLadyHasEaten)
      return;
    // The order is: Dropsy gives the sandwich and the queue waits for his animation, then her
    // thanks, a hug that sets HuggedHomelessLady, her walk to the bed, and the eating step that
    // sets the eaten flag, and finally Dropsy's delight and dance.
    Director.Enqueue(ScriptEvent.Do(Player.Dropsy.GiveItem, "Sandwich").Until(Player.Dropsy.manager.NotPlayingCustom).Finally(() =>
    {
      Inventory.Remove("Sandwich");
      this.manager.StopCustom();
    }), Dialogue2.ScriptPlay("Love Dropsy", this.gameObject), Player.Dropsy.walker.ScriptTurnTo(Directions.Left), ScriptEvent.Do(() =>
    {
      this.manager.PlayCustom("Hugged");
      Player.Dropsy.manager.PlayCustom("Hug Success Low");
    }).Until(Player.Dropsy.manager.NotPlayingCustom).Finally(() =>
    {
      Flags.HuggedHomelessLady = true;
      this.manager.StopCustom();
    }), this.walker.ScriptWalkTo(this.bedSpot, Directions.Right), ScriptEvent.Do(() =>
    {
      SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
      this.manager.PlayCustom("Eat");
      this.manager.IdleAnimation = "Eat";
      // Update responds to this flag once Director releases control, showing the mouse hole and
      // bed and hiding the blocker.
      Flags.HomelessLadyHasEaten = true;
    }), 1f, ScriptEvent.Do(Dropsy.SoundDelighted), Player.Dropsy.manager.ScriptedPlayCustom("Dance"));
  }
}
