/*
 * Handles Arrive events for the preacher at the playground. The Shutter Key is handed over and
 * followed by a dialogue about a husband. A click or a hug both get a silent "..." line, after
 * which Dropsy sighs. Any other action or event type returns Unhandled.
 */
using UnityEngine;

public class BehaviourPreacherPlayground : MonoBehaviour, IHandleEvents {
    private Walker walker;
    private AnimationManager manager;

    void Start() {
        walker = gameObject.GetComponent<Walker>();
        manager = gameObject.GetComponent<AnimationManager>();
    }

    public EventResponse HandleEvent(string type, string action) {
        if (type == "Arrive") {
            if (action == "Shutter Key") {
                CheckBracelet();
            } else if (action == "Click" || action == "Hug") {
                Talk();
            } else return EventResponse.Unhandled;

            return EventResponse.Handled;
        }
        
        return EventResponse.Unhandled;
    }

    void CheckBracelet() {
        Director.Enqueue(
            ScriptEvent.Do(Player.Dropsy.GiveItem, "Shutter Key").Until(Player.Dropsy.manager.NotPlayingCustom),
            0.5f,
            Dialogue2.ScriptPlay("Think About Husband", gameObject)
        );
    }

    void Talk() {
        Director.Enqueue(
            Dialogue2.ScriptPlay("...", gameObject),
            Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight, () => {
                Player.Dropsy.manager.PlayCustom("Sad Sigh");
                Dropsy.SoundSad();
            })
        );
    }
}
