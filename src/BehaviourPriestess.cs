/*
 * Lets the priestess take the six tome pages, talk, hug and react to Picture Half 2. Each Arrive
 * action goes to a helper that queues its scene on Director. A handed-over page is marked placed
 * and removed from the inventory at once. A queued check after the hand-over then picks a thanks
 * line or the repaired-tome line. A hug only succeeds once the tome is repaired.
 */
using UnityEngine;

public class BehaviourPriestess : MonoBehaviour, IHandleEvents
{
    private Walker walker;
    private AnimationManager manager;

    private void Start()
    {
        walker = gameObject.GetComponent<Walker>();
        manager = gameObject.GetComponent<AnimationManager>();

        // When no spread flag is set, the first spread becomes the default, so after Start at
        // least one of the three is set.
        if(!Flags.TomeOnSpread1 && !Flags.TomeOnSpread2 && !Flags.TomeOnSpread3)
            Flags.TomeOnSpread1 = true;
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if(type == "Arrive")
        {
            if(action == "Picture Half 2")
                TalkAboutShaman();
            else if(action == "Click")
                Talk();
            else if(action == "Hug")
                Hug();
            else if(action == "Tome Page 1")
                GivePage(1);
            else if(action == "Tome Page 2")
                GivePage(2);
            else if(action == "Tome Page 3")
                GivePage(3);
            else if(action == "Tome Page 4")
                GivePage(4);
            else if(action == "Tome Page 5")
                GivePage(5);
            else if(action == "Tome Page 6")
                GivePage(6);
            else
                return EventResponse.Unhandled;

            // Reached only by the listed actions; any other Arrive action falls to the final else
            // and is Unhandled.
            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }

    private void TalkAboutShaman()
    {
        Director.Enqueue(
            Player.Dropsy.ScriptGiveItem("Picture Half 2"),
            Dialogue2.ScriptPlay("Shaman Is Wacko", gameObject),
            ScriptEvent.Do(() =>
            {
                // The talking animation is changed inside the queued step, so the first line still
                // plays with whatever animation was set before.
                manager.TalkingAnimation = "Point";
                Dialogue2.Play("Shaman On Island", gameObject);
            })
        );
    }

    private void GivePage(int number)
    {
        manager.TalkingAnimation = "Talk";

        // Example: number 3 gives "Tome Page 3", so the flag "Tome Page 3 Placed" is set and the
        // item "Tome Page 3" is removed.
        string name = "Tome Page " + number;
        // The flag and the inventory are updated before the hand-over is queued, so the completion
        // check below already counts this page.
        Flags.Set(name + " Placed", true);
        Inventory.Remove(name);

        Director.Enqueue(
            ScriptEvent.Do(Player.Dropsy.GiveItem, name).Until(Player.Dropsy.manager.NotPlayingCustom),

            ScriptEvent.Do(() =>
            {
                // All six pages must be placed; whichever page comes last, in any order, triggers
                // the repair.
                if(Flags.TomePage1Placed && Flags.TomePage2Placed && Flags.TomePage3Placed &&
                   Flags.TomePage4Placed && Flags.TomePage5Placed && Flags.TomePage6Placed)
                {
                    Flags.TomeHasBeenRepaired = true;

                    Dialogue2.Play("Repaired Tome", gameObject);
                }
                else
                    Dialogue2.Play("Thank You", gameObject);
            })
        );
    }

    private void Talk()
    {
        manager.TalkingAnimation = "Talk";

        if(Flags.TomeHasBeenRepaired)
            Director.Enqueue(
                Dialogue2.ScriptPlay("Default", gameObject)
            );
        else
            Director.Enqueue(
                Dialogue2.ScriptPlay("Default", gameObject)
            );
    }

    private void Hug()
    {
        manager.TalkingAnimation = "Talk";

        if(Flags.TomeHasBeenRepaired)
        {
            Director.Enqueue(
                ScriptEvent.Do(() =>
                {
                    Player.Dropsy.walker.WalkTo(167f, -79f, Directions.Up, null);
                    Player.Dropsy.walker.SetDirection(Directions.Right);

                }),

                0.5f,

                ScriptEvent.Do(() =>
                {
                    // HuggedPriestess is set only in the completion callback of Dropsy's hug
                    // animation, not when the step starts.
                    Player.Dropsy.manager.PlayCustom("Hug Success Side", () => { Flags.HuggedPriestess = true; });

                    manager.PlayCustom("Hug");
                })
            );
        }
        else
        {
            // Before the repair the priestess declines; Dropsy then turns down-left and sighs,
            // with the sad sound coming from the turn's callback.
            Director.Enqueue(
                Dialogue2.ScriptPlay("No Thank You", gameObject),

                Player.Dropsy.walker.ScriptTurnTo(Directions.DownLeft, () =>
                {
                    Player.Dropsy.manager.PlayCustom("Sad Sigh");
                    Dropsy.SoundSad();
                })
            );
        }
    }
}
