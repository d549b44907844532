/*
 * Runs a fish whose second fish appears only once the player has handed over a live fish. Update
 * mirrors Flags.HuggedFishies onto the second fish's sprite every frame. HandleEvent routes
 * arrival actions to GiveFish, a dialogue line or Hug, and those pick their outcome from the same
 * flag.
 */
using System;
using UnityEngine;

//func: mutant fish faces

public class BehaviourFishies: MonoBehaviour, IHandleEvents
{
    private Walker walker;
    private AnimationManager manager;
	private GameObject fishtwo;

    private void Awake ()
    {
        walker = base.gameObject.GetComponent<Walker>();
        manager = base.gameObject.GetComponent<AnimationManager>();
 		fishtwo = GameObject.Find("Fish Two");
    }

 
	private void Update ()
	{
            
     	// This runs every frame, so outside the GiveFish steps the flag alone decides whether the
     	// second fish is visible.
     	if(Flags.HuggedFishies){
			fishtwo.GetComponent<SpriteRenderer>().enabled = true;
		}else{
			fishtwo.GetComponent<SpriteRenderer>().enabled = false;
		}

	}

	public EventResponse HandleEvent (string type, string action)
	{
		if (type == "Arrive") {
			if (action == "Live Fish") {
				GiveFish();
			} else if (action == "Click") {
				// Before the fish has been given, a click plays the lonely line; afterwards it
				// plays the clown line.
				Director.Enqueue(Dialogue2.ScriptPlay(Flags.HuggedFishies ? "Like Clown" : "So Lonely",gameObject));
			} else if (action == "Hug") {
				Hug();
			} else return EventResponse.Unhandled;
			return EventResponse.Handled;
		} else return EventResponse.Unhandled;
	}

	private void GiveFish()
	{
		
		// The fish leaves the inventory at once, before the queued put-down animation runs.
		Inventory.Remove("Live Fish"); 
		Director.Enqueue( //give fish
			Player.Dropsy.manager.ScriptedPlayCustom("Put Down"),
            1f,
			ScriptEvent.Do( () => { //start talk animation
				fishtwo.GetComponent<SpriteRenderer>().enabled = true;
                // Set as the second fish appears, so Update keeps it shown and a click after this
                // plays "Like Clown".
                Flags.HuggedFishies = true;
				fishtwo.GetComponent<AnimationController>().Play("Talk");
				Dialogue2.Play("Like Clown",gameObject);
            }),
			3.0,
			ScriptEvent.Do (() => { //end animation, start hug animation
                fishtwo.GetComponent<AnimationController>().Play("Idle Mask");
				manager.PlayCustom("Idle Mask");
				Player.Dropsy.manager.PlayCustom("Hug Fishies");
            }),
			2.0,
			ScriptEvent.Do( () => { //end animation, play normal animation
                fishtwo.GetComponent<AnimationController>().Play("Idle");
				manager.StopCustom();
            })
		);
	}
	private void Hug()
	{
		// The masked hug plays only once the flag is set; before that, a hug just repeats the
		// lonely line.
		if (Flags.HuggedFishies) {
			Director.Enqueue(
                ScriptEvent.Do(() => {
                        
                    fishtwo.GetComponent<AnimationController>().Play("Idle Mask");
                    manager.PlayCustom("Idle Mask");
                    Player.Dropsy.manager.PlayCustom("Hug Fishies");
                }
            ));
		} else {
			Director.Enqueue(
				Dialogue2.ScriptPlay("So Lonely",gameObject) 
			);
		}
	}
}
