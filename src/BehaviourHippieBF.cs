/*
 * Drives the hippie boyfriend through two states selected by flags: sitting on the toilet, and
 * standing once toilet paper is mounted. Awake caches components so that Start can pick the idle
 * and talking animations from Flags.ToiletPaperMounted. Exchange queues the whole trade, from the
 * hand-over to the faded scene change and the dance. Talk and Hug check
 * Flags.GaveHippieBFToiletPaper, which Exchange sets early in the script.
 */
using UnityEngine;

public class BehaviourHippieBF : MonoBehaviour, IHandleEvents
{
    private AnimationController animController;
    private Walker walker;
    private AnimationManager manager;
    public Sprite GiveToiletPaper;
    private Transform hugPoint;

    private void Awake()
    {
        walker = gameObject.GetComponent<Walker>();
        manager = gameObject.GetComponent<AnimationManager>();
        // transform.Find searches only direct children, so the hug point must be a child named
        // "HugPoint".
        hugPoint = transform.Find("HugPoint");
    }

    private void Start()
    {
        // This gives a reloaded scene the same look that Exchange leaves behind when it completes.
        if (Flags.ToiletPaperMounted)
        {
            manager.IdleAnimation = "Idle Stand Happy";
            manager.TalkingAnimation = "Talk Stand Happy";
        }
        else
        {
            manager.IdleAnimation = "Idle Toilet";
            manager.TalkingAnimation = "Talk Toilet";
        }
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive")
        {
            if (action == "Toilet Paper") Exchange();
            else if (action == "Click") Talk();
            else if (action == "Hug") Hug();
            else return EventResponse.Unhandled;
            return EventResponse.Handled;
        }
        return EventResponse.Unhandled;
    }
    
    private void Exchange()
    {
        // The first step holds the queue until Dropsy's give animation ends.
        // GaveHippieBFToiletPaper is set in the second step, so talking and hugging already count
        // as rewarded while the rest of this script is still playing.
        Director.Enqueue(
            ScriptEvent.Do(Player.Dropsy.GiveItem, "Toilet Paper").Until(Player.Dropsy.manager.NotPlayingCustom),
            0.1f,
            ScriptEvent.Do(() =>
            {
                manager.TalkingAnimation = "Talk Toilet Happy";
                manager.IdleAnimation = "IdleToilet Happy";
                Flags.GaveHippieBFToiletPaper = true;
            }),
            0.1f,
            Dialogue2.ScriptPlay("Thanks For Toilet Paper", gameObject),
            1f,
            ScreenFader.ScriptFadeOut(),
            3f,
            ScriptEvent.Do(() =>
            {
                // Mounting and the switch to standing animations come between the fade-out and the
                // fade-in, so the pose change happens while the screen is faded.
                Flags.ToiletPaperMounted = true;
                manager.IdleAnimation = "Idle Stand Happy";
                manager.TalkingAnimation = "Talk Stand Happy";
            }),
            ScreenFader.ScriptFadeIn(),
            1f,
            Dialogue2.ScriptPlay("Dropsy Cool", gameObject),
            1f,
            ScriptEvent.Do(() =>
            {
                // The toilet paper leaves the inventory only near the end of the script, after
                // both dialogue lines.
                Inventory.Remove("Toilet Paper");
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
            Dialogue2.ScriptPlay(Flags.GaveHippieBFToiletPaper
                ? "Dropsy Cool"
                : "Stinky Boy", gameObject)
        );
    }

    private void Hug()
    {
        // With no toilet paper given, the hug is refused with the same line Talk uses in that
        // state.
        if (Flags.GaveHippieBFToiletPaper)
        {
            Director.Enqueue(
                Player.Dropsy.walker.ScriptWalkTo(hugPoint.transform, Directions.UpLeft),
                ScriptEvent.Do(() =>
                {
                    Player.Dropsy.manager.PlayCustom("Hug Success Side");
                    manager.PlayCustom("Hugged");
                    Flags.HuggedHippieBF = true;
                })
            );
        }
        else
        {
            Director.Enqueue(Dialogue2.ScriptPlay("Stinky Boy", gameObject));
        }
    }
}
