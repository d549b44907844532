/*
 * Runs the hippie girlfriend's guitar trade and her hug responses. Start sets the guitar prop's
 * animation and her own mood from Flags.GaveHippieGFAcousticGuitar, and removes her and the guitar
 * at dusk or dawn once the trade is done. Exchange queues the trade scene: surprise, receiving the
 * guitar, the Dreamcatcher reward, then the puzzle-solve sound and Dropsy's dance. Hug has three
 * outcomes, built from the guitar flag and Flags.HuggedHippieGF.
 */
using UnityEngine;

public class BehaviourHippieGF : MonoBehaviour, IHandleEvents
{
    private Walker walker;
    private AnimationManager manager;
    private Transform hugpoint;
    private GameObject guitar;

    private void Start()
    {
        walker = gameObject.GetComponent<Walker>();
        manager = gameObject.GetComponent<AnimationManager>();
        // Both lookups by name need active scene objects with exactly these names; a missing one
        // leaves null, and the next line's GetComponent call then throws.
        hugpoint = GameObject.Find("HippieGFHugPoint").transform;
        guitar = GameObject.Find("Hippie GF Guitar");
        guitar.GetComponent<AnimationController>().Play(Flags.GaveHippieGFAcousticGuitar ? "New" : "Broken");
        if (Flags.GaveHippieGFAcousticGuitar)
        {
            manager.IdleAnimation = "Idle Happy";
            manager.TalkingAnimation = "Talk Happy";
            if (Clock.CurrentTime == TimeOfDay.Dusk || Clock.CurrentTime == TimeOfDay.Dawn)
            {
                // Destroy takes effect at the end of the frame, so the rest of Start still runs on
                // this object.
                Destroy(gameObject);
                Destroy(guitar);
            }
        }
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive")
        {
            if (action == "Acoustic Guitar") Exchange();
            else if (action == "Click") Talk();
            else if (action == "Hug") Hug();
            else return EventResponse.Unhandled;
            return EventResponse.Handled;
        }
        return EventResponse.Unhandled;
    }
    
    private void Exchange()
    {
        Director.Enqueue(
            0.1f,
            ScriptEvent.Do(() =>
            {
                // Dropsy's give animation starts here and is stopped by hand in a later step, once
                // the first dialogue line has played.
                Player.Dropsy.GetComponent<AnimationManager>().PlayCustom("Give Guitar");
            }),
            1f,
            ScriptEvent.Do(() =>
            {
                manager.TalkingAnimation = "Talk Surprised";
                manager.IdleAnimation = "Idle Surprised";
            }),
            Dialogue2.ScriptPlay("Dropsy Gives Me Guitar", gameObject),
            0.1f,
            ScriptEvent.Do(() =>
            {
                Player.Dropsy.GetComponent<AnimationManager>().StopCustom();
                Player.Dropsy.walker.TurnTo(Directions.DownRight);
                manager.TalkingAnimation = "Talk Surprised Guitar";
                manager.IdleAnimation = "Idle Surprised Guitar";
            }),
            0.5f,
            Dialogue2.ScriptPlay("Dropsy Helped Me", gameObject),
            1f,
            ScriptEvent.Do(() =>
            {
                manager.TalkingAnimation = "Talk Happy Guitar";
                manager.IdleAnimation = "Idle Happy Guitar";
            }),
            0.5f,
            manager.ScriptedPlayCustom("Give Dreamcatcher", () => Inventory.Add("Dreamcatcher")),
            0.5f,
            Dialogue2.ScriptPlay("Thanks For Guitar", gameObject),
            0.5f,
            ScriptEvent.Do(() =>
            {
                // The camera is pointed back at the current player, and only then are the guitar
                // removed and the trade flag set, near the end of the scene.
                CameraSystem.Follow(Player.Current.transform, false);
                Inventory.Remove("Acoustic Guitar");
                Flags.GaveHippieGFAcousticGuitar = true;
                SoundPlayer.Play("Audio/Sounds/UISounds/incidental-puzzlesolve");
            }),
            0.5f,
            ScriptEvent.Do(Dropsy.SoundDelighted),
            Player.Dropsy.manager.ScriptedPlayCustom("Dance")
        );
    }
    
    private void Talk()
    {
        Director.Enqueue(
            Dialogue2.ScriptPlay(Flags.GaveHippieGFAcousticGuitar
                ? "Thanks For Guitar"
                : "Working", gameObject)
        );
    }

    private void Hug()
    {
        // The first hug after the trade uses "Hug Guitar". Every later hug uses plain "Hug".
        // Without the guitar, she refuses.
        if (Flags.GaveHippieGFAcousticGuitar && !Flags.HuggedHippieGF)
        {
            Director.Enqueue(
                ScriptEvent.Do(() =>
                {
                    // The queued step only starts the walk. The hug animations and the flag are in
                    // WalkTo's arrival callback, so the queue can go on before Dropsy reaches the
                    // hug point.
                    Player.Dropsy.walker.WalkTo(hugpoint.position.x, hugpoint.position.y, Directions.Left, () =>
                    {
                        Player.Dropsy.manager.PlayCustom("Hug Success Side");
                        manager.PlayCustom("Hug Guitar");
                        Flags.HuggedHippieGF = true;
                    });
                })
            );
        }
        else if (Flags.GaveHippieGFAcousticGuitar && Flags.HuggedHippieGF)
        {
            Director.Enqueue(
                ScriptEvent.Do(() =>
                {
                    Player.Dropsy.walker.WalkTo(hugpoint.position.x, hugpoint.position.y, Directions.Left, () =>
                    {
                        Player.Dropsy.manager.PlayCustom("Hug Success Side");
                        manager.PlayCustom("Hug");
                        Flags.HuggedHippieGF = true;
                    });
                })
            );
        }
        else
        {
            Director.Enqueue(
                Dialogue2.ScriptPlay("No Hugs", gameObject),
                Player.Dropsy.walker.ScriptTurnTo(Directions.DownLeft, () =>
                {
                    Player.Dropsy.manager.PlayCustom("Sad Sigh");
                    Dropsy.SoundSad();
                })
            );
        }
    }
}
