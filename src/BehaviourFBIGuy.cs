/*
 * Handles clicks and hugs on the FBI character by queueing a shout line or a two-sided hug
 * animation. Any other event type or action is reported as Unhandled.
 */
using UnityEngine;

public class BehaviourFBIGuy : MonoBehaviour, IHandleEvents
{
    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive")
        {
            if (action == "Click") Talk();
            else if (action == "Hug") Hug();
            else return EventResponse.Unhandled;
            return EventResponse.Handled;
        }
        return EventResponse.Unhandled;
    }

    private void Talk()
    {
        Director.Enqueue(
            Dialogue2.ScriptPlay("Yell", gameObject)
        );
    }
    
    private void Hug()
    {
        Director.Enqueue(
            ScriptEvent.Do(() =>
            {
                Player.Dropsy.manager.PlayCustom("Hug Success Side", () => {
                    // The flag is set in Dropsy's animation callback rather than straight away, so
                    // it is recorded only when that callback runs.
                    Flags.HuggedFBIGuy = true;
                });
                GetComponent<AnimationManager>().PlayCustom("Hug");
            }),
            0.1
        );
    }
}
