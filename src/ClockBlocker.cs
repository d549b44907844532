/*
 * Blocks matching events on its object during the times of day that are ticked. It returns Blocked
 * so FireEventOn stops there, and passes every other case on as Unhandled.
 */
using System.Linq;
using UnityEngine;

public class ClockBlocker : MonoBehaviour, IHandleEvents
{
    public bool blockDuringDawn;
    public bool blockDuringDay;
    public bool blockDuringDusk;
    public bool blockDuringNight;

    public string[] blockedEvents;
    public string[] blockedActions;

    public string[] allowedEvents;
    public string[] allowedActions;

    public EventResponse HandleEvent(string type, string action)
    {
        // The allow list wins: an event type in allowedEvents passes untouched when allowedActions
        // is empty or contains the action.
        if (this.allowedEvents.Any(e => e == type) && (this.allowedActions.Length == 0 || this.allowedActions.Any(a => a == action)))
        {
            return EventResponse.Unhandled;
        }

        // An empty blockedEvents matches every event, and an empty blockedActions matches every
        // action of a listed event.
        if (
                this.blockedEvents.Length == 0
                || (this.blockedEvents.Any(e => e == type)
                    && (this.blockedActions.Length == 0 || this.blockedActions.Any(a => a == action))
                )
            )
        {
            if (
                (Clock.CurrentTime == TimeOfDay.Dawn && this.blockDuringDawn)
                || (Clock.CurrentTime == TimeOfDay.Day && this.blockDuringDay)
                || (Clock.CurrentTime == TimeOfDay.Dusk && this.blockDuringDusk)
                || (Clock.CurrentTime == TimeOfDay.Night && this.blockDuringNight)
            )
            {
                return EventResponse.Blocked;
            }
        }

        return EventResponse.Unhandled;
    }
}
