/*
 * Clicking this object on arrival sets RobotsOff; every other action or event type returns
 * Unhandled.
 */
using System;
using UnityEngine;

public class BehaviourRobotsComp : MonoBehaviour, IHandleEvents
{
    void Start()
    {

    }

    public EventResponse HandleEvent(string type, string action)
    {
        if (type == "Arrive")
        {
            if (action == "Click")
            {
                Flags.RobotsOff = true;
            }
            else
            {
                return EventResponse.Unhandled;
            }
            return EventResponse.Handled;
        }

        return EventResponse.Unhandled;
    }
}
