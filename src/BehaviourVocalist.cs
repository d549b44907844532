/*
 * Lets the band's vocalist talk, hug and take the business card. The line spoken depends on the
 * band flags. The card goes to BehaviourDrummer.BandGetsGig only while the band has no job, and
 * hugs succeed only once it has one.
 */
using UnityEngine;

public class BehaviourVocalist : MonoBehaviour, IHandleEvents
{
    private AnimationManager manager;

    private void Start()
    {
        manager = gameObject.GetComponent<AnimationManager>();
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if(type == "Arrive")
        {
            // Once BandHasJob is set, the business card falls through to Unhandled.
            if(action == "Click")
                Talk();
            else if(action == "Hug")
                Hug();
            else if(action == "Business Card" && !Flags.BandHasJob)
                BehaviourDrummer.BandGetsGig(gameObject);
            else
                return EventResponse.Unhandled;

            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }

    private void Talk()
    {
        // Example: with the job held the line is "Rock On"; with no job, the engine checked and
        // the drummer not yet spoken to, it is "See Drummer"; any other case gives "Help Get Job".
        Director.Enqueue(
          Dialogue2.ScriptPlay(Flags.BandHasJob ? "Rock On" : (Flags.DropsyCheckedEngine && !Flags.DropsyTalkedToDrummer) ? "See Drummer" : "Help Get Job", gameObject)
        );
    }

    private void TalkToDrummerAboutGig()
    {

    }

    private void Hug()
    {
        if(Flags.BandHasJob)
        {
            Director.Enqueue(
                ScriptEvent.Do(() =>
                {
                    // HuggedVocalist is set in the completion callback of Dropsy's hug animation,
                    // not when the step starts.
                    Player.Dropsy.manager.PlayCustom("Hug Success Side", () =>
                    {
                        Flags.HuggedVocalist = true;
                    });

                    manager.PlayCustom("Hug");
                })
            );
        }
        else
        {
            Director.Enqueue(
                ScriptEvent.Do(() =>
                {
                    // Before the gig, Dropsy stumbles while the vocalist plays the refusal, and no
                    // flag is set.
                    Player.Dropsy.manager.PlayCustom("Hug Stumble");
                    manager.PlayCustom("Hug Refuse");
                })
            );
        }
    }
}
