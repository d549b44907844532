/*
 * Gives the alien character its click, hug and item responses, each of which queues a script on
 * Director instead of acting at once. HandleEvent answers only "Arrive" events and sends each
 * action to one private handler. Flags.BoughtAlienCall limits coin trades to one, and
 * Flags.DropsyHasGivenRings decides whether a hug succeeds. ReceiveRings sets that flag only when
 * its queued script reaches the hug, so hugs asked for before then still take the refusal path.
 * Start must run before any event, because the handlers read the cached animation manager and hug
 * point.
 */
using UnityEngine;

public class BehaviourAlienDude : MonoBehaviour, IHandleEvents
{
    private Walker walker;
    private AnimationManager manager;
    public Sprite CoinSprite;
    public Sprite RingsSprite;
    private Transform hugpoint;


    private void Start()
    {
        walker = gameObject.GetComponent<Walker>();
        manager = gameObject.GetComponent<AnimationManager>();
        // GameObject.Find needs an active object with this name in the scene; if there is none it
        // returns null and reading .transform throws.
        hugpoint = GameObject.Find("AlienDudeHugPoint").transform;
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive")
        {
            // A coin is accepted by substring, so any action name containing "Coin" matches. After
            // the call is bought, a coin action fails this test and the rings test, and the event
            // is returned as Unhandled.
            if (action == "Click") Talk();
            else if (action == "Hug") Hug();
            else if (action.Contains("Coin") && !Flags.BoughtAlienCall) ReceiveCoin(action);
            else if (action == "Rings") ReceiveRings();
            else return EventResponse.Unhandled;
            return EventResponse.Handled;
        }
        else return EventResponse.Unhandled;
    }
    
    private void Talk()
    {
        Director.Enqueue(
            Dialogue2.ScriptPlay("Buy An Alien Call?", gameObject)
        );
    }
    
    /// <summary>
    /// The outcome depends only on the rings flag, so this hug succeeds every time once
    /// ReceiveRings has finished.
    /// </summary>
    private void Hug()
    {
        if (Flags.DropsyHasGivenRings)
        {
            Director.Enqueue(
                Player.Dropsy.walker.ScriptWalkTo(hugpoint.position.x, hugpoint.position.y, Directions.None),
                ScriptEvent.Do(() =>
                {
                    Player.Dropsy.manager.PlayCustom("Hug Success Side");
                    manager.PlayCustom("Hug");
                })
            );
        }
        else
        {
            Director.Enqueue(
                Dialogue2.ScriptPlay("Dislike Dropsy", gameObject),
                Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight, () =>
                {
                    Player.Dropsy.manager.PlayCustom("Sad Sigh");
                    Dropsy.SoundSad();
                })
            );
        }
    }
    
    private void ReceiveCoin(string coinName)
    {
        // The exact action string is removed, so whichever coin item was used is the one taken
        // from the inventory.
        Inventory.Remove(coinName);
        // The flag is set now rather than inside the queue, so a second coin offered before this
        // script plays is already refused by HandleEvent.
        Flags.BoughtAlienCall = true;
        Dropsy d = Player.Dropsy;
        Director.Enqueue(
            ScriptEvent.Do(() => d.GiveObject(CoinSprite)).Until(d.manager.NotPlayingCustom),
            Dialogue2.ScriptPlay("Give Alien Call", gameObject),
            ScriptEvent.Do(() =>
            {
                Inventory.Add("Alien Call");
                SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
            })
        );
    }

    /// <summary>
    /// The rings leave the inventory at once, but both flags change only in the final queued step,
    /// after the hand-over, the dialogue and the walk to the hug point.
    /// </summary>
    private void ReceiveRings()
    {
        Inventory.Remove("Rings");
        Dropsy d = Player.Dropsy;
        Director.Enqueue(
            ScriptEvent.Do(() => d.GiveObject(RingsSprite)).Until(d.manager.NotPlayingCustom),
            Dialogue2.ScriptPlay("Give Me Rings?", gameObject),
            Player.Dropsy.walker.ScriptWalkTo(hugpoint.position.x, hugpoint.position.y, Directions.None),
            ScriptEvent.Do(() =>
            {
                Player.Dropsy.manager.PlayCustom("Hug Success Side");
                manager.PlayCustom("Hug");
                Flags.DropsyHasGivenRings = true;
                Flags.HuggedAlienDude = true;
            })
        );
    }
}
