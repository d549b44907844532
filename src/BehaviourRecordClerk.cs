/*
 * Controls the record store clerk. Update watches the store's tape player through Flags and
 * GameState. The first time "Cassette 1" plays there, it runs RockOut, which ends with the clerk
 * giving Dropsy a Business Card. Talk and Hug pick their lines from BandHasJob and
 * RecordClerkImpressed. A separate "Yell About Tapes" event type makes him scold Dropsy.
 */
using UnityEngine;

public class BehaviourRecordClerk : MonoBehaviour, IHandleEvents {
    private Walker walker;
    private AnimationManager manager;

    void Start() {
        walker = gameObject.GetComponent<Walker>();
        manager = gameObject.GetComponent<AnimationManager>();
    }

    void Update() {
        // Checked every frame. RockOut sets RecordClerkImpressed before queuing anything, so the
        // condition fails from the next frame on.
        if (Flags.Get("City Record Store Tape Player Playing") && GameState.GetString("City Record Store Tape Player Tape") == "Cassette 1" && !Flags.RecordClerkImpressed) {
            RockOut();
        }
    }

    public EventResponse HandleEvent(string type, string action) {
        if (type == "Arrive") {
            if (action == "Click") {
                Talk();
            } else if (action == "Hug") {
                Hug();
            } else return EventResponse.Unhandled;
        } else if (type == "Yell About Tapes") {
            YellAboutTapes();
        } else return EventResponse.Unhandled;

        return EventResponse.Handled;
    }

    void Talk() {
        Director.Enqueue(
            Dialogue2.ScriptPlay(Flags.BandHasJob ? "Happy Rocker" : (Flags.RecordClerkImpressed ? "Take Business Card To Band" : "Buy Record"), gameObject)
        );
    }

    void Hug() {
        if (Flags.BandHasJob) {
            Director.Enqueue(
                Player.Dropsy.walker.ScriptWalkTo(143, -51, Directions.UpLeft, () => {
                    Player.Dropsy.manager.PlayCustom("Hug Success Side");
                    manager.PlayCustom("Hug");
                }),
                2f,
                ScriptEvent.Do(() => { Flags.HuggedRecordStoreClerk = true; })
            );
        } else {
            Director.Enqueue(
                Dialogue2.ScriptPlay("Buy Record", gameObject),
                Player.Dropsy.walker.ScriptTurnTo(Directions.Down, () => {
                    Player.Dropsy.manager.PlayCustom("Shrug");
                    Dropsy.SoundSad();
                })
            );
        }
    }

    void YellAboutTapes() {
        Director.Enqueue(
            ScriptEvent.Do(() => { CameraSystem.Follow(transform); }),
            Dialogue2.ScriptPlay("No Touching!", gameObject),
            ScriptEvent.Do(() => { CameraSystem.Follow(Player.Dropsy.transform); }),
            Player.Dropsy.walker.ScriptTurnTo(Directions.DownRight, () => {
                Player.Dropsy.manager.PlayCustom("Sad Sigh");
                Dropsy.SoundSad();
            })
        );
    }

    /// <summary>
    /// Dropsy is walked aside at once. The clerk ponders after 10 seconds, drums 12 seconds later,
    /// and stops 6 seconds after that. Only then come the "Rockin Band" line and the card, about 28
    /// seconds after the song is noticed.
    /// </summary>
    void RockOut() {
        if (Flags.RecordClerkImpressed) {
            return;
        }

        Flags.RecordClerkImpressed = true;

        CloseupWindow.Close();

        Player.Dropsy.walker.WalkTo(40, -50, Directions.Right);

        Director.Enqueue(
            10f,
            ScriptEvent.Do(() => {
                manager.PlayCustom("Ponder");
                SoundPlayer.Play("Audio/Sounds/Characters/People Speech/man-2");
            }),
            12f,
            ScriptEvent.Do(() => {
                manager.PlayCustom("Drum");
            }),
            6f,
            ScriptEvent.Do(() => {
                manager.StopCustom();
            }),
            Dialogue2.ScriptPlay("Rockin Band", gameObject),
            ScriptEvent.Do(() => {
                Inventory.Add("Business Card", true, null);
                SoundPlayer.Play("Audio/Sounds/UISounds/incidental-inventory");
            }),
            0.5f
        );
    }
}
