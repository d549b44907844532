/*
 * Lets the nurse answer arrivals: a click queues her Cure Your Dad line, and a hug plays both hug
 * animations at once, with HuggedNurse set by Dropsy's animation callback.
 */
using UnityEngine;
using System;

public class BehaviourNurseBigTop : MonoBehaviour, IHandleEvents
{
	private AnimationManager manager;

	void Start ()
	{
		manager = gameObject.GetComponent<AnimationManager>();
	}

	public EventResponse HandleEvent (string type, string action)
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
	
	void Talk ()
	{
		Director.Enqueue(Dialogue2.ScriptPlay("Cure Your Dad", gameObject));
	}
	
	void Hug ()
	{
		Director.Enqueue(
            ScriptEvent.Do(() => {
					Player.Dropsy.manager.PlayCustom("Hug Success Side", () => 
						{
							Flags.HuggedNurse = true;
						});
                    // The nurse's hug starts in the same step as Dropsy's, not after it.
                    manager.PlayCustom("Hug");
				})
		);
	}
}
