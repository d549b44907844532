/*
 * Guards the snack complex entrance. When the Director is not blocking control, Update halts the
 * current player once they are within 30 units left of the guard or past it. Halt then queues the
 * warning and walks the player back. Talk and Hug are friendly only after DropsyHasTakenJob.
 */
using System;
using UnityEngine;

public class BehaviourSnackGuard : MonoBehaviour, IHandleEvents
{
    private AnimationController animController;
    private AnimationManager manager;

    private void Start()
    {
        animController = GetComponentInChildren<AnimationController>();
        manager = GetComponent<AnimationManager>();
    }

    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive")
        {
            if (action == "Click")
            {
                Talk();
            }
            else if (action == "Hug")
            {
                Hug();
            }
            else
            {
                return EventResponse.Unhandled;
            }
            return EventResponse.Handled;
        }
        return EventResponse.Unhandled;
    }

    private void Update()
    {
        if (!Director.BlockControl)
        {
            // Example: with the guard at x 100, any player x above 70 triggers the halt. A player
            // at x 75 is then walked back to x 25, 30 units lower.
            if (Player.Current.transform.position.x > this.transform.position.x - 30.0f)
            {
                Halt(true);
            }
        }
    }

    private void Talk()
    {
        if (Flags.DropsyHasTakenJob)
        {
            manager.TalkingAnimation = "Talk Happy";
            Director.Enqueue(Dialogue2.ScriptPlay("Dropsy Is Good", gameObject));
        }
        else
        {
            manager.TalkingAnimation = "Talk";
            Director.Enqueue(Dialogue2.ScriptPlay("Halt", gameObject));
        }
    }

    private void Hug()
    {
        if (Flags.DropsyHasTakenJob)
        {
            // Only Dropsy's hug animation plays, and HuggedSnackGuard is set from its callback.
            Director.Enqueue(Player.Dropsy.manager.ScriptedPlayCustom("Hug Success Side", () =>
            {
                Flags.HuggedSnackGuard = true;
            }));
        }
        else
        {
            Director.Enqueue(Dialogue2.ScriptPlay("Halt", gameObject));
        }
    }

    private void Halt(bool tooClose)
    {
        // Player.Current is the one stopped and walked back, while the scared animation always
        // plays on Dropsy.
        Player player = Player.Current;

        player.walker.Stop();

        manager.TalkingAnimation = "Talk";
        animController.PlayAsInterrupt("Talk");

        Director.Enqueue(
              ScriptEvent.Do(() =>
              {
                  Dialogue2.Play("Halt", gameObject);
                  SoundPlayer.Play("Audio/Sounds/Dropsy/scared-1");
                  Player.Dropsy.manager.PlayCustom("Scared");
              }),
              3f,
              tooClose ? player.walker.ScriptWalkTo(player.transform.position.x - 50.0f, player.transform.position.y - 30.0f, Directions.UpRight) : null
            );
    }
}
