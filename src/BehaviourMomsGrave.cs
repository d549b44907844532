/*
 * Handles the mother's grave, where Dropsy places a birthday drawing and a dirty sock. HandleEvent
 * routes arrivals to a closeup, a hug or the placing methods, which queue a put-down animation and
 * then set the matching flag. Update stops Dropsy from leaving while only one item is placed, and
 * the achievement check runs only once both flags are true.
 */
using UnityEngine;

public class BehaviourMomsGrave : MonoBehaviour, IHandleEvents
{
  private Transform closeup;

  private void Awake() => this.closeup = GameObject.Find("Grave Closeup").transform;

  private void Update()
  {
    // The equality test skips both the nothing-placed and both-placed cases; with exactly one item
    // placed and Dropsy past x = -160, he is stopped and walked back to -165, and Eughh names the
    // missing item.
    if (Player.Dropsy.transform.position.x <= -160.0 || Flags.DropsyHasPlacedDrawing == Flags.DropsyHasPlacedSock || Director.BlockControl)
      return;
    Player.Dropsy.walker.Stop();
    Director.Enqueue(Player.Dropsy.walker.ScriptWalkTo(-165f, Player.Dropsy.transform.position.y, Directions.None), Player.Eughh.walker.ScriptWalkTo(-205f, -60f, Directions.Right), Dialogue2.ScriptPlay(Flags.DropsyHasPlacedDrawing ? "Place Sock Too" : "Place Drawing Too", Player.Eughh.gameObject));
  }

  public EventResponse HandleEvent(string type, string action)
  {
    if (!(type == "Arrive"))
      return EventResponse.Unhandled;
    if (action == "Click")
      CloseupWindow.Show(this.closeup);
    else if (action == "Hug")
      this.Hug();
    else if (action == "Birthday Drawing")
      this.PlaceDrawing();
    else if (action == "Dirty Sock")
      this.PlaceSock();
    else
      return EventResponse.Unhandled;
    return EventResponse.Handled;
  }

  private void Hug() => Director.Enqueue(Player.Dropsy.manager.ScriptedPlayCustom("Hug Success Low"), ScriptEvent.Do(() => Flags.HuggedGrave = true));

  private void PlaceDrawing()
  {
    CloseupWindow.Close();
    Director.Enqueue(Player.Dropsy.manager.ScriptedPlayCustom("Put Down"), ScriptEvent.Do(() =>
    {
      Flags.DropsyHasPlacedDrawing = true;
      Inventory.Remove("Birthday Drawing");
      // The other flag shows which placement completes the pair: the second item plays the somber
      // cue and the first plays the discovery cue.
      SoundPlayer.Play(Flags.DropsyHasPlacedSock ? "Audio/Sounds/UISounds/incidental-puzzle-somber" : "Audio/Sounds/UISounds/incidental-discovery");
      CloseupWindow.Show(this.closeup);
      if (!Flags.DropsyHasPlacedDrawing || !Flags.DropsyHasPlacedSock)
        return;
      Achievements.CheckHappyBirthday();
    }));
  }

  private void PlaceSock()
  {
    CloseupWindow.Close();
    Director.Enqueue(Player.Dropsy.manager.ScriptedPlayCustom("Put Down"), ScriptEvent.Do(() =>
    {
      Flags.DropsyHasPlacedSock = true;
      Inventory.Remove("Dirty Sock");
      SoundPlayer.Play(Flags.DropsyHasPlacedDrawing ? "Audio/Sounds/UISounds/incidental-puzzle-somber" : "Audio/Sounds/UISounds/incidental-discovery");
      CloseupWindow.Show(this.closeup);
      if (!Flags.DropsyHasPlacedDrawing || !Flags.DropsyHasPlacedSock)
        return;
      Achievements.CheckHappyBirthday();
    }));
  }
}
