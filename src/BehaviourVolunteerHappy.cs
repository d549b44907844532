/*
 * Gives the volunteer a fixed friendly line on click and a hug on hug, with no conditions. Start
 * caches the character's Walker and AnimationManager; only the manager is used, by Hug.
 */
using UnityEngine;

public class BehaviourVolunteerHappy : MonoBehaviour, IHandleEvents
{
    private Walker walker;
    private AnimationManager manager;

    private void Start()
    {
        walker = gameObject.GetComponent<Walker>();
        manager = gameObject.GetComponent<AnimationManager>();
    }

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

    /// <summary>
    /// The line does not change with any flag, so every click plays the same dialogue.
    /// </summary>
    private void Talk()
    {
        Director.Enqueue(
            Dialogue2.ScriptPlay("Dropsy Is Cool", gameObject)
        );
    }
    
    private void Hug()
    {
        Director.Enqueue(
            ScriptEvent.Do(() => 
            {
                Player.Dropsy.manager.PlayCustom("Hug Success Side", () => {
                    // HuggedVolunteer is set in Dropsy's animation callback, not when the hug
                    // starts, so it is recorded only when that callback runs.
                    Flags.HuggedVolunteer = true;
                });
                manager.PlayCustom("Hug");
            })
        );
    }
}
