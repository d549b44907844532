/*
 * Handles a second placement of the signature character, where hugs play in place with no walk. It
 * reads StoopGirlAskedForSignature but never sets it. Before the request, talking or hugging only
 * gives a "Scary Clown" brush-off. Giving the signed tape hugs and then sets HuggedStoopGirl2 and
 * StoopGirlHasSignature.
 */
using UnityEngine;

public class BehaviourStoopGirlTwo : MonoBehaviour, IHandleEvents
{
    private Walker walker;
    private AnimationManager manager;
    public Sprite GiveSignature;

    private void Start()
    {
        walker = gameObject.GetComponent<Walker>();
        manager = gameObject.GetComponent<AnimationManager>();
    }

    private void Update()
    {
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive")
        {
            if (action == "Signature Tape Signed") GiveSignedTape();
            else if (action == "Click") Talk();
            else if (action == "Hug") Hug();
            else return EventResponse.Unhandled;
            return EventResponse.Handled;
        }
        return EventResponse.Unhandled;
    }
    
    private void GiveSignedTape()
    {
        // The hug starts right after the two dialogue lines, and the tape removal and flag changes
        // wait for the 2.5 entry after it.
        Director.Enqueue(
            ScriptEvent.Do(Player.Dropsy.GiveItem, "Signature Tape Signed").Until(Player.Dropsy.manager.NotPlayingCustom),
            0.1f,
            Dialogue2.ScriptPlay("Bassist Signature?", gameObject),
            Dialogue2.ScriptPlay("Thank You!", gameObject),
            ScriptEvent.Do(() =>
            {
                Player.Dropsy.manager.PlayCustom("Hug Success Side");
                manager.PlayCustom("Hug");
            }),
            2.5,
            ScriptEvent.Do(() =>
            {
                Inventory.Remove("Signature Tape Signed");
                SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
                Flags.HuggedStoopGirl2 = true;
                Flags.StoopGirlHasSignature = true;
            })
        );
    }
    
    private void Talk()
    {
        // The signature state is checked first, so a player who has both flags gets the friendly
        // line.
        if (Flags.StoopGirlHasSignature)
            Director.Enqueue(Dialogue2.ScriptPlay("Dropsy Is Awesome", gameObject));
        else if (Flags.StoopGirlAskedForSignature)
            Director.Enqueue(Dialogue2.ScriptPlay("Get Bassist Signature", gameObject));
        else
            Director.Enqueue(
                Dialogue2.ScriptPlay("Scary Clown", gameObject),
                Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight, () =>
                {
                    Player.Dropsy.manager.PlayCustom("Sad Sigh");
                    Dropsy.SoundSad();
                })
            );
    }

    private void Hug()
    {
        // Hug falls back to the same request line and the same brush-off as Talk when no signature
        // has been given.
        if (Flags.StoopGirlHasSignature)
        {
            Director.Enqueue(
                ScriptEvent.Do(() =>
                {
                    // The hug plays where Dropsy stands, and the 3d entry keeps the queue from
                    // moving on straight away.
                    Player.Dropsy.manager.PlayCustom("Hug Success Side");
                    manager.PlayCustom("Hug");
                }),
                3d
            );
        }
        else if (Flags.StoopGirlAskedForSignature)
        {
            Director.Enqueue(Dialogue2.ScriptPlay("Get Bassist Signature", gameObject));
        }
        else
        {
            Director.Enqueue(
                Dialogue2.ScriptPlay("Scary Clown", gameObject),
                Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight, () =>
                {
                    Player.Dropsy.manager.PlayCustom("Sad Sigh");
                    Dropsy.SoundSad();
                })
            );
        }
    }
}
