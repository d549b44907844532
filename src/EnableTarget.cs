/*
 * Activates the target object on a matching event, using the same Any and empty-withAction
 * matching as DisableTarget. A match returns Handled even when no target is set.
 */
using System;
using UnityEngine;

public class EnableTarget : MonoBehaviour, IHandleEvents
{
    public GameObject target;
    public string onEvent;
    public string withAction;

    public EventResponse HandleEvent(string type, string action)
    {
        if (this.onEvent == "Any" || this.onEvent == type)
        {
            if (String.IsNullOrEmpty(this.withAction) || this.withAction == action)
            {
                if (target != null)
                {
                    this.target.SetActive(true);
                }

                return EventResponse.Handled;
            }
        }

        return EventResponse.Unhandled;
    }
}
