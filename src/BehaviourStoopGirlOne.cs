/*
 * Controls the first stoop girl, whose mood follows Flags.GaveStoopGirlFlower. Until she gets the
 * Flower, she insults Dropsy when clicked and refuses hugs. Afterwards she talks kindly and
 * accepts them. Giving the Flower plays a short scene that ends in a hug, removes the item and
 * sets the flag. From then on, Update reapplies "Idle Happy" every frame, including in later
 * scenes.
 */
using UnityEngine;

public class BehaviourStoopGirlOne : MonoBehaviour, IHandleEvents {
    private Walker walker;
    private AnimationManager manager;

    public Sprite GiveFlower;

    void Start() {
        walker = gameObject.GetComponent<Walker>();
        manager = gameObject.GetComponent<AnimationManager>();
    }

    void Update() {
        if (Flags.GaveStoopGirlFlower) {
            manager.IdleAnimation = "Idle Happy";
        }
    }

    public EventResponse HandleEvent(string type, string action) {
        if (type == "Arrive") {
            if (action == "Flower") {
                Flower();
            } else if (action == "Click") {
                Talk();
            } else if (action == "Hug") {
                Hug();
            } else return EventResponse.Unhandled;
            
            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }

    void Flower() {
        // Set before the queue runs and never reset here, so her later lines in this scene also
        // use "Surprised".
        manager.TalkingAnimation = "Surprised";

        Director.Enqueue(
            ScriptEvent.Do(Player.Dropsy.GiveItem, "Flower").Until(Player.Dropsy.manager.NotPlayingCustom),
            0.5f,
            Dialogue2.ScriptPlay("Receive Flower", gameObject),
            ScriptEvent.Do(() => {
                manager.IdleAnimation = "Idle Happy";
            }),
            1.0,
            ScriptEvent.Do(() => {
                // HuggedStoopGirl1 is set only when Dropsy's hug animation completes. The Flower
                // is removed and the gift flag set 2.5 seconds after the hugs start.
                Player.Dropsy.manager.PlayCustom("Hug Success Side", () => {
                    Flags.HuggedStoopGirl1 = true;
                });
                manager.PlayCustom("Hug");
            }),
            2.5f,
            ScriptEvent.Do(() => {
                Inventory.Remove("Flower");
                SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
                Flags.GaveStoopGirlFlower = true;
            })
        );
    }

    void Talk() {
        if (Flags.GaveStoopGirlFlower) {
            Director.Enqueue(
                Dialogue2.ScriptPlay("Like Clown", gameObject)
            );
        } else {
            Director.Enqueue(
                Dialogue2.ScriptPlay("Gross Clown", gameObject),
                Player.Dropsy.walker.ScriptTurnTo(Directions.DownLeft, () => {
                    Player.Dropsy.manager.PlayCustom("Sad Sigh");
                    Dropsy.SoundSad();
                })
            );
        }
    }

    void Hug() {
        if (Flags.GaveStoopGirlFlower) {
            Director.Enqueue(
                ScriptEvent.Do(() => {
                    Player.Dropsy.manager.PlayCustom("Hug Success Side");
                    manager.PlayCustom("Hug");
                })
            );
        } else {
            // "Hug Refuse" is used only for the refusal line. The last queued step puts "Talk"
            // back.
            manager.TalkingAnimation = "Hug Refuse";
            Director.Enqueue(
                Dialogue2.ScriptPlay("Hate Clowns", gameObject),
                Player.Dropsy.walker.ScriptTurnTo(Directions.DownLeft, () => {
                    Player.Dropsy.manager.PlayCustom("Sad Sigh");
                    Dropsy.SoundSad();
                }),
                ScriptEvent.Do(() => {
                    manager.TalkingAnimation = "Talk";
                })
            );
        }
    }
}
