/*
 * On a matching event, passes firedEventName and withValue to Player.FireEvent and reports
 * Handled. Player.FireEvent acts on the controlled character or on Dropsy depending on the name.
 */
using System;
using UnityEngine;

public class FirePlayerEvent : MonoBehaviour, IHandleEvents
{
    public string firedEventName;
    public string withValue;
    public string onEvent;
    public string withAction;

    public EventResponse HandleEvent(string type, string action)
    {
        if (this.onEvent == "Any" || this.onEvent == type)
        {
            if (String.IsNullOrEmpty(this.withAction) || this.withAction == action)
            {
                Player.FireEvent(this.firedEventName, this.withValue);

                return EventResponse.Handled;
            }
        }

        return EventResponse.Unhandled;
    }
}
