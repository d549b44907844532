/*
 * Blocks matching events on its object while the controlled character is one whose flag is ticked.
 * It uses the same rules as the time-of-day blocker: the allow list is checked first, and an empty
 * list matches everything.
 */
using System.Linq;
using UnityEngine;

public class CompanionBlocker : MonoBehaviour, IHandleEvents
{
    public bool dropsyIsBlocked;
    public bool eughhIsBlocked;
    public bool birdyIsBlocked;
    public bool mousyIsBlocked;

    public string[] blockedEvents;
    public string[] blockedActions;

    public string[] allowedEvents;
    public string[] allowedActions;

    public EventResponse HandleEvent(string type, string action)
    {
        if (this.allowedEvents.Any(e => e == type) && (this.allowedActions.Length == 0 || this.allowedActions.Any(a => a == action)))
        {
            return EventResponse.Unhandled;
        }

        if (
                this.blockedEvents.Length == 0
                || (this.blockedEvents.Any(e => e == type)
                    && (this.blockedActions.Length == 0 || this.blockedActions.Any(a => a == action))
                )
            )
        {
            // Player.Current is compared with each companion instance. With only dropsyIsBlocked
            // set, a matching event returns Blocked while Dropsy is controlled and Unhandled while
            // Mousy is.
            if (
                (Player.Current == Player.Dropsy && this.dropsyIsBlocked)
                || (Player.Current == Player.Eughh && this.eughhIsBlocked)
                || (Player.Current == Player.Birdy && this.birdyIsBlocked)
                || (Player.Current == Player.Mousy && this.mousyIsBlocked)
            )
            {
                return EventResponse.Blocked;
            }
        }

        return EventResponse.Unhandled;
    }
}
