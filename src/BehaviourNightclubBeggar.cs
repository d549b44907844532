/*
 * Runs a beggar who accepts any coin and then leaves for good. Start removes him if
 * Flags.NightclubBeggarWasGivenCoin is set, and after the preacher has changed it keeps him only
 * outside night. Arrive events go to Click, Hug or ReceiveCoin, and ReceiveCoin queues the give,
 * thanks and walk-off steps.
 */
using UnityEngine;

public class BehaviourNightclubBeggar : MonoBehaviour, IHandleEvents
{
  public Transform WalkoffPoint;
  private Walker walker;
  private AnimationManager manager;
  public Sprite CoinSprite;

  private void Start()
  {
    this.walker = this.gameObject.GetComponent<Walker>();
    this.manager = this.gameObject.GetComponent<AnimationManager>();
    if (Flags.NightclubBeggarWasGivenCoin)
      Object.Destroy(this.gameObject);
    if (!Flags.PreacherHasChanged)
      return;
    this.gameObject.SetActive(Clock.CurrentTime != TimeOfDay.Night);
  }

  public EventResponse HandleEvent(string type, string action) => type == "Arrive" ? this.Arrive(action) : EventResponse.Unhandled;

  private EventResponse Arrive(string action)
  {
    if (action == "Click")
      this.Click();
    else if (action == "Hug")
      this.Hug();
    else if (action.Contains("Coin"))
      this.ReceiveCoin(action);
    else
      return EventResponse.Unhandled;
    return EventResponse.Handled;
  }

  private void Click() => Dialogue2.Find("Beg", this.gameObject).Play();

  private void Hug()
  {
    this.manager.PlayCustom("No");
    Dialogue2.Find("Beggar Angry", this.gameObject).Play();
    Player.Dropsy.EnqueueScared();
  }

  private void ReceiveCoin(string coinName)
  {
    // Any action containing "Coin" is accepted, and the item with that exact name is removed.
    Inventory.Remove(coinName);
    // The flag is set immediately, before the queued scene plays, so the beggar is removed on any
    // later Start.
    Flags.NightclubBeggarWasGivenCoin = true;
    Dropsy dropsy = Player.Dropsy;
    Dialogue2 thanks = Dialogue2.Find("Beggar Thank You", this.gameObject);
    // The thanks step ends only when both his animation and the dialogue are finished; the
    // walk-off then destroys him when he reaches WalkoffPoint.
    Director.Enqueue(ScriptEvent.Do(() => dropsy.GiveObject(this.CoinSprite)).Until(dropsy.manager.NotPlayingCustom), ScriptEvent.Do(() =>
    {
      thanks.Play();
      this.manager.PlayCustom("Thank You");
    }).Until(() => this.manager.NotPlayingCustom() && thanks.IsFinished()), this.walker.ScriptWalkTo(this.WalkoffPoint.transform.position.x, this.WalkoffPoint.transform.position.y, Directions.None, () => Object.Destroy(this.gameObject)), ScriptEvent.Do(() => SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve")), ScriptEvent.Do(Dropsy.SoundDelighted));
  }
}
