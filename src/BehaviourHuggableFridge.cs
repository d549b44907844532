/*
 * Lets Dropsy hug the fridge: on a Hug arrival he turns right and plays his side hug, whose
 * callback records HuggedFridge.
 */
using UnityEngine;
using System;

public class BehaviourHuggableFridge : MonoBehaviour, IHandleEvents
{
	public EventResponse HandleEvent (string type, string action)
	{
		if (type == "Arrive" && action == "Hug")
		{
			Director.Enqueue(
				Player.Dropsy.walker.ScriptTurnTo(Directions.Right),
				Player.Dropsy.manager.ScriptedPlayCustom("Hug Success Side", () => {
					Flags.HuggedFridge = true;
				})
			);
            return EventResponse.Handled;
	    }
        return EventResponse.Unhandled;
	}
}
