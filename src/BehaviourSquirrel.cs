/*
 * Handles a squirrel that can be talked to or hugged once she has stopped moving. Start turns her
 * clickable off, and Update turns it back on after her walker stops. A hug hides her sprite while
 * the player's hug animation plays and shows it again afterwards.
 */
using System;
using UnityEngine;

//func: squirrel

public class BehaviourSquirrel: MonoBehaviour, IHandleEvents
{
    
    private Walker walker;
    private AnimationManager manager;

    private void Start ()
    {
        walker = base.gameObject.GetComponent<Walker>();
        manager = base.gameObject.GetComponent<AnimationManager>();
		// disable the clickable until she's fully dropped, to fix the super-early click sound
		GetComponent<Clickable>().enabled = false;

    }

	private void Update ()
	{
          // Nothing turns the clickable off again, so once she has stopped she stays clickable.
          if (walker.IsStopped()){
			GetComponent<Clickable>().enabled = true;
		}
	}

	public EventResponse HandleEvent (string type, string action)
	{
		if (type == "Arrive") {
			if (action == "Click") {
				Talk();
			} else if (action == "Hug") {
				Hug();
			} else return EventResponse.Unhandled;
			return EventResponse.Handled;
		} else return EventResponse.Unhandled;
	}

	private void Talk()
	{

		Director.Enqueue(
			ScriptEvent.Do( () => {
				Dialogue2.Find("Work Hard Play Hard",gameObject).Play();
			})
		

		);
	}

	private void Hug()
	{

		Director.Enqueue(
			ScriptEvent.Do( () => { //hugged squirrel animation
				// The hug flag is set in the animation callback, not when the hug starts.
				Player.Dropsy.manager.PlayCustom("Hug Squirrel",delegate {
				Flags.HuggedSquirrel = true;
				});
				GetComponentInChildren<SpriteRenderer>().enabled = false;

			}),
			2.30f,
			ScriptEvent.Do( () => {
				GetComponentInChildren<SpriteRenderer>().enabled = true;

			})

		);
	}



}
