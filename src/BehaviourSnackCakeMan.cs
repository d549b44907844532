/*
 * Gives the snack cake man a queued dialogue line on a click and a mutual hug on a hug; every
 * other action, and any non-Arrive event, is left unhandled.
 */
using UnityEngine;

public class BehaviourSnackCakeMan : MonoBehaviour, IHandleEvents
{
    private Walker walker;
    private AnimationManager manager;

    private void Start()
    {
        walker = gameObject.GetComponent<Walker>();
        // Fetched in Start, before any event can arrive; Hug needs this manager for the man's side
        // of the hug.
        manager = gameObject.GetComponent<AnimationManager>();
    }

    private void Update()
    {

    }

    public EventResponse HandleEvent(string type, string action)
    {
        if(type == "Arrive")
        {
            if(action == "Click")
                Talk();
            else if(action == "Hug")
                Hug();
            else
                return EventResponse.Unhandled;

            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }

    private void Talk()
    {
        Director.Enqueue(
            Dialogue2.ScriptPlay("Miracle Cakes Coming Soon", gameObject)
        );
    }

    private void Hug()
    {
        Director.Enqueue(
            ScriptEvent.Do(() =>
            {
                // Both hug animations start together in one queued step, and this hug sets no
                // flag.
                Player.Dropsy.manager.PlayCustom("Hug Success Side");
                manager.PlayCustom("Hug");
            })
        );
    }
}
