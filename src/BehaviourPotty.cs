/*
 * Clicking the potty turns Dropsy up-left and queues the start animation, two fart sounds and the
 * end animation. It then sets the static Used flag and runs Achievements.CheckARegularClown.
 */
using UnityEngine;

public class BehaviourPotty : MonoBehaviour, IHandleEvents
{
    public static bool Used = false;

    public EventResponse HandleEvent(string type, string action)
    {
        if(type == "Arrive" && action == "Click")
        {
            Player.Dropsy.walker.SetDirection(Directions.UpLeft);

            Director.Enqueue(
              Player.Dropsy.manager.ScriptedPlayCustom("Potty Start"), 2,
              ScriptEvent.Do(Dropsy.SoundFart), 1,
              ScriptEvent.Do(Dropsy.SoundFart), 0.5,
              Player.Dropsy.manager.ScriptedPlayCustom("Potty End")
            );

            // Used is set when the click is handled, before the queued animation has played.
            Used = true;

            Achievements.CheckARegularClown();

            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }
}
