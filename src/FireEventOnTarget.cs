/*
 * Relays a matching event to another object's handlers through Clickable.FireEventOn, sent as
 * eventToSend with actionToSend. The target's result is ignored, and a match returns Handled.
 */
using System;
using UnityEngine;

public class FireEventOnTarget : MonoBehaviour, IHandleEvents
{
    public GameObject targetObject;
    public string eventToSend;
    public string actionToSend;

    public string onEvent;
    public string withAction;

    public EventResponse HandleEvent(string type, string action)
    {
        // With no targetObject, nothing matches and the event passes on as Unhandled.
        if (this.targetObject != null)
        {
            if (this.onEvent == "Any" || this.onEvent == type)
            {
                if (String.IsNullOrEmpty(this.withAction) || this.withAction == action)
                {
                    Clickable.FireEventOn(this.targetObject, this.eventToSend, this.actionToSend);

                    return EventResponse.Handled;
                }
            }
        }

        return EventResponse.Unhandled;
    }
}
